// A small working replacement for DOTween (DG.Tweening), with only the members that the game calls. Tweens
// interpolate in a straight line, each from the value its target has when it starts, on the engine stand-in's
// clock, ticked by the script of a hidden GameObject that outlives scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        internal UnityEngine.Object target;
        Action<float> apply;
        bool done;

        internal bool Dead => target is not null && target == null;

        /// <summary>Moves the tween to <paramref name="time"/> seconds after its start.</summary>
        internal virtual void Goto(float time)
        {
            if (done || Dead) return;
            apply ??= begin();
            apply(duration > 0 ? Mathf.Clamp01(time / duration) : 1);
            done = time >= duration;
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        /// <summary>Runs the tween after all that is queued.</summary>
        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Join(t);
        }

        /// <summary>Runs the tween alongside the last appended one. A sequence that has started takes no more: the tween plays alone.</summary>
        public Sequence Join(Tween t)
        {
            if (elapsed > 0) return this;
            DOTween.active.Remove(t);
            items.Add((lastStart, t));
            duration = Math.Max(duration, lastStart + t.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var (at, tween) in items) if (time >= at) tween.Goto(time - at);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static GameObject ticker;

        class Ticker : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in active.ToList())
                {
                    t.elapsed += Time.deltaTime;
                    t.Goto(t.elapsed);
                    if (t.elapsed >= t.duration || t.Dead) active.Remove(t);
                }
            }
        }

        internal static T Play<T>(T t) where T : Tween
        {
            if (!ticker)
            {
                ticker = new GameObject("[DOTween]") { keep = true };
                ticker.AddComponent<Ticker>();
            }
            active.Add(t);
            return t;
        }

        internal static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> begin) =>
            Play(new Tweener { target = target, duration = duration, begin = begin });

        public static Sequence Sequence() => Play(new Sequence());

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Make(null, duration, () => k => setter(startValue + (endValue - startValue) * k));
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, duration, () => { Vector3 s = t.localScale; return k => t.localScale = s + (endValue - s) * k; });

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.Make(t, duration, () => { Vector2 s = t.anchoredPosition; return k => t.anchoredPosition = s + (endValue - s) * k; });

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            DOTween.Make(t, duration, () => { float s = t.anchoredPosition.x; return k => t.anchoredPosition = new Vector2(s + (endValue - s) * k, t.anchoredPosition.y); });

        public static Tweener DOColor(this Image i, Color endValue, float duration) =>
            DOTween.Make(i, duration, () =>
            {
                Color s = i.color;
                return k => i.color = new Color(s.r + (endValue.r - s.r) * k, s.g + (endValue.g - s.g) * k, s.b + (endValue.b - s.b) * k, s.a + (endValue.a - s.a) * k);
            });
    }
}
