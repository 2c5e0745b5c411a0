// Stand-in for Unity's 2D physics, plain: each fixed step moves the bodies, then sends
// OnTriggerEnter2D/Stay2D/Exit2D to both objects of each pair of a trigger and another collider
// that overlap, when one of them has a Rigidbody2D; Raycast tests collider boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static Collider2D[] Live()
        {
            return Host.objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
        }

        internal static void Step(float deltaTime)
        {
            foreach (var body in Host.objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody2D>()))
            {
                body.Step(deltaTime);
            }
            Collider2D[] colliders = Live();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody != null || b.attachedRigidbody != null)
                        && a.attachedRigidbody != b.attachedRigidbody && a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in contacts.ToArray())
            {
                if (!now.Contains(pair))
                {
                    contacts.Remove(pair);
                    Tell(pair, "OnTriggerExit2D");
                }
            }
            foreach (var pair in now)
            {
                Tell(pair, contacts.Add(pair) ? "OnTriggerEnter2D" : "OnTriggerStay2D");
            }
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var c in pair.a.gameObject.GetComponents<MonoBehaviour>())
            {
                Host.Send(c, message, pair.b);
            }
            foreach (var c in pair.b.gameObject.GetComponents<MonoBehaviour>())
            {
                Host.Send(c, message, pair.a);
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds b = c.bounds;
                // Samples the ray every 0.01 units, so a hit distance is always a multiple of 0.01
                // and a box thinner than one step can be missed; Unity computes the exact crossing
                // instead.
                for (float d = 0; d <= distance; d += 0.01f)
                {
                    Vector2 p = origin + dir * d;
                    if (b.Contains(p))
                    {
                        if (!hit || d < hit.distance)
                        {
                            hit = new RaycastHit2D { collider = c, distance = d };
                        }
                        break;
                    }
                }
            }
            return hit;
        }
    }
}
