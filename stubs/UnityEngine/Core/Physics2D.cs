// Stand-in for the Unity engine: 2D colliders and bodies, only as far as trigger messages go (no forces,
// no gravity, no collision response).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Rigidbody2D : Component
    {
        [SerializeField] float m_GravityScale = 1;

        public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }
    }

    public partial class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        static readonly HashSet<(Collider2D, Collider2D)> touching = new(new PairComparer());

        /// <summary>
        /// The frame's trigger pass: two enabled colliders on active objects whose world boxes overlap,
        /// at least one a trigger and one on an object with a Rigidbody2D, touch. Every MonoBehaviour of
        /// each object gets OnTriggerEnter2D(the other collider) when they start to touch and
        /// OnTriggerExit2D when they stop (also when one is disabled or destroyed).
        /// </summary>
        internal static void CheckTriggers()
        {
            BoxCollider2D[] boxes = Behaviour.awake.OfType<BoxCollider2D>().Where(b => b.isOn).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (a.GetComponent<Rigidbody2D>() is null && b.GetComponent<Rigidbody2D>() is null) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray()) Send(pair, "OnTriggerExit2D");
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Send(pair, "OnTriggerEnter2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            if (self.gameObject.destroyed) return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) mb.CallMessage(message, other);
        }

        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) =>
                ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            public int GetHashCode((Collider2D, Collider2D) p) =>
                System.HashCode.Combine(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item1),
                                        System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item2));
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size { get => m_Size; set => m_Size = value; }

        /// <summary>The world box: centre at the position, size times the lossy scale.</summary>
        (float x, float y, float halfWidth, float halfHeight) WorldBox()
        {
            Vector3 scale = transform.lossyScale, p = transform.position;
            return (p.x, p.y,
                    System.Math.Abs(m_Size.x * scale.x) / 2, System.Math.Abs(m_Size.y * scale.y) / 2);
        }

        internal bool Overlaps(BoxCollider2D box)
        {
            var a = WorldBox();
            var b = box.WorldBox();
            return System.Math.Abs(a.x - b.x) < a.halfWidth + b.halfWidth && System.Math.Abs(a.y - b.y) < a.halfHeight + b.halfHeight;
        }
    }
}
