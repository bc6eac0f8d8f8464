// Stand-in for the Unity engine: 2D physics (Collider2D, BoxCollider2D, Rigidbody2D) and the trigger check
// that sends OnTriggerEnter2D when two boxes start to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    // A box of the given size around transform.position + offset (rotation and scale are ignored).
    public sealed class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 size { get; set; } = Vector2.one;
        [field: SerializeField] public Vector2 offset { get; set; }

        // Unity 4's name for offset
        public Vector2 center
        {
            get { return offset; }
            set { offset = value; }
        }
    }

    public sealed class Rigidbody2D : Component
    {
        [field: SerializeField] public bool isKinematic { get; set; }
    }

    static class Triggers
    {
        // pairs of colliders (lower instance id first) that overlapped at the previous check
        static HashSet<long> overlapping = new HashSet<long>();

        internal static void Clear()
        {
            overlapping.Clear();
        }

        // Runs once a frame: OnTriggerEnter2D(other) for each pair whose overlap starts now, when at least one
        // side has a Rigidbody2D on its object or a parent; sent to the collider's object and to the object
        // holding its Rigidbody2D when that is another one.
        internal static void Check()
        {
            var boxes = new List<BoxCollider2D>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
                {
                    if (box.enabled)
                        boxes.Add(box);
                }
            }

            var now = new HashSet<long>();
            var entered = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i];
                    BoxCollider2D b = boxes[j];
                    if (!Overlap(a, b))
                        continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (!overlapping.Contains(key) && (Body(a) != null || Body(b) != null))
                        entered.Add(new KeyValuePair<BoxCollider2D, BoxCollider2D>(a, b));
                }
            }
            overlapping = now;

            foreach (var pair in entered)
            {
                Send(pair.Key, pair.Value);
                Send(pair.Value, pair.Key);
            }
        }

        static void Send(Collider2D self, Collider2D other)
        {
            if (self.destroyed || other.destroyed)
                return;
            EngineLoop.SendPhysicsMessage(self.gameObject, "OnTriggerEnter2D", other);
            Rigidbody2D body = Body(self);
            if (body != null && body.gameObject != self.gameObject)
                EngineLoop.SendPhysicsMessage(body.gameObject, "OnTriggerEnter2D", other);
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parentField)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                    return body;
            }
            return null;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            float dx = (pa.x + a.offset.x) - (pb.x + b.offset.x);
            float dy = (pa.y + a.offset.y) - (pb.y + b.offset.y);
            return Mathf.Abs(dx) < (Mathf.Abs(a.size.x) + Mathf.Abs(b.size.x)) / 2f
                && Mathf.Abs(dy) < (Mathf.Abs(a.size.y) + Mathf.Abs(b.size.y)) / 2f;
        }

        static long Key(Object a, Object b)
        {
            long x = a.instanceId;
            long y = b.instanceId;
            return x < y ? (x << 32) | y : (y << 32) | x;
        }
    }
}
