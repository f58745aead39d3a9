// Stand-in for the Unity engine's 2D physics (UnityEngine): box colliders, circle overlap tests and trigger
// messages, with no bodies, forces or contacts. A plain stand-in that lets the game's scripts run.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>The nearest Rigidbody2D on this object or up its parents.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r;
                return null;
            }
        }

        /// <summary>The world box: offset and size turn with the object's z angle.</summary>
        internal void Box(out Vector2 min, out Vector2 max)
        {
            float a = transform.eulerAngles.z * Mathf.Deg2Rad, c = MathF.Cos(a), s = MathF.Sin(a);
            Vector2 centre = (Vector2)transform.position + new Vector2(offset.x * c - offset.y * s, offset.x * s + offset.y * c);
            // Scale is not used. In Unity the box grows with the object's scale, but here
            // localScale leaves it unchanged.
            var half = new Vector2(MathF.Abs(c) * Size.x + MathF.Abs(s) * Size.y, MathF.Abs(s) * Size.x + MathF.Abs(c) * Size.y) / 2;
            min = centre - half;
            max = centre + half;
        }

        public bool OverlapPoint(Vector2 point)
        {
            Box(out Vector2 min, out Vector2 max);
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Active() =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out Vector2 min, out Vector2 max);
                float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
                float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        /// <summary>The fixed step: tells OnTriggerEnter2D / OnTriggerExit2D for pairs that start or stop overlapping.</summary>
        internal static void Step()
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            List<Collider2D> all = Active();
            foreach (Collider2D a in all)
                foreach (Collider2D b in all)
                {
                    if (a.GetInstanceID() >= b.GetInstanceID() || !(a.isTrigger || b.isTrigger)) continue;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    a.Box(out Vector2 amin, out Vector2 amax);
                    b.Box(out Vector2 bmin, out Vector2 bmax);
                    if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y) now.Add((a, b));
                }
            foreach (var (a, b) in now.Except(touching))
            {
                // A collider that an earlier message of this step turned off gets no more.
                if (Live(a) && Live(b)) Tell(a, b, "OnTriggerEnter2D");
                if (Live(a) && Live(b)) Tell(b, a, "OnTriggerEnter2D");
            }
            foreach (var (a, b) in touching.Except(now)) { Tell(a, b, "OnTriggerExit2D"); Tell(b, a, "OnTriggerExit2D"); }
            touching = now;
        }

        static bool Live(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject g in targets)
                if (g && g.activeInHierarchy)
                    foreach (MonoBehaviour m in Host.Scripts(g)) Host.Send(m, message, other);
        }
    }
}
