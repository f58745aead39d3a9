// Stand-in for the Unity engine's UI, media and scene modules (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, UnityEngine.Audio, UnityEngine.SceneManagement): the state that the game's scripts
// set and read, with no rendering and no sound. A plain stand-in that lets the game's scripts run.
using System;
using System.Collections.Generic;
using Stubs;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // In this stub anchoredPosition is just localPosition's x and y, ignoring anchors and
            // pivot, unlike Unity, where it is the pivot's position relative to the anchors.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Canvas : Behaviour { public float scaleFactor = 1; }
    public class CanvasGroup : Component { public bool blocksRaycasts = true; }
    public class Sprite : Object { }
    public class Rigidbody2D : Component { }
    public class ParticleSystem : Component { }
    public class Renderer : Component { public Material material; }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => values[name] = value;
        public bool GetBool(string name) => GetInteger(name) != 0;
        public int GetInteger(string name) => values.TryGetValue(name, out int v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Material material;
    }

    public class Button : Behaviour { public UnityEvent onClick = new UnityEvent(); }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        /// <summary>
        /// Setting value in this stub always calls onValueChanged and never clamps, unlike Unity's
        /// Slider, which clamps to minValue..maxValue and calls listeners only when the value
        /// changes.
        /// </summary>
        public float value { get => current; set { current = value; onValueChanged.Invoke(value); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerDrag;
        public Vector2 delta, position;
    }

    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public enum EventTriggerType { PointerEnter, PointerExit }

    /// <summary>Calls the entries set in the scene for the pointer entering and leaving this object.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }

        public List<Entry> triggers = new List<Entry>();

        void Call(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers) if (e.eventID == id) e.callback.Invoke(data); }
        public void OnPointerEnter(PointerEventData eventData) => Call(EventTriggerType.PointerEnter, eventData);
        public void OnPointerExit(PointerEventData eventData) => Call(EventTriggerType.PointerExit, eventData);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// This stub stores any name and returns true, unlike Unity, which returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    /// <summary>A load takes effect at the end of the frame, through the builder that the host registered under that name.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}
