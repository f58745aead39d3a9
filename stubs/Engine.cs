// Stand-in for the Unity engine (UnityEngine): objects, the hierarchy, components, scripts and coroutines.
// A plain stand-in that lets the game's scripts run; Stubs.Host drives its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        int id = ++ids;
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => id;

        internal Object Dup()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++ids;
            return copy;
        }

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        /// <summary>Clones a GameObject, or a component's GameObject, with its children and scripts.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Host.Clone(source, map);
            // The rotation argument is ignored here, whereas Unity gives the copy that rotation.
            copy.transform.position = position;
            foreach (GameObject g in copy.Tree()) if (g.activeInHierarchy) Host.Wake(g);
            return (T)map[original];
        }

        public static void Destroy(Object o) => Host.doomed.Add(o);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type t in types) if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null ? !asset : transform.parent.gameObject.activeInHierarchy);

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type));
            if (c is MonoBehaviour b)
            {
                Host.InitSerialized(b);
                if (activeInHierarchy && !Host.building) Host.Wake(this, b);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        /// <summary>This object and all below it, parents first.</summary>
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in transform) list.AddRange(child.gameObject.Tree());
            return list;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            List<GameObject> tree = Tree();
            bool[] was = tree.Select(g => g.activeInHierarchy).ToArray();
            activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] == tree[i].activeInHierarchy || Host.building) continue;
                if (value) Host.Wake(tree[i]);
                else Host.Sleep(tree[i]);
            }
        }

        /// <summary>The first active object in the scene with that name.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>Position is the parent's position plus localPosition; rotation and scale stay the object's own.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag here. Unlike Unity, turning a script on or off calls no OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            routines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines) c.done = true;
            routines.Clear();
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        internal float wake;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) done = true;
                else wake = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
            }
            catch (Exception e)
            {
                done = true;
                Host.Report(e);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This needs a public parameterless constructor here, which Unity's CreateInstance does
        /// not ask for.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
