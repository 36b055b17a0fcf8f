// Stand-in for the engine's 2D physics (not the engine itself): gravity, velocity and trigger
// messages, with boxes for every collider. Only the members that src/ and example/ call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public bool freezeRotation { get; set; }

        public Vector2 position => transform.position;

        /// <summary>
        /// Mass is ignored here, so forces act as on a body of mass 1. Unity divides by mass in
        /// both modes and applies Force over the fixed physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>The collider's box, before the object's scale.</summary>
        internal abstract Vector2 Extent { get; }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            return Mathf.Abs(a.x - b.x) * 2 < Extent.x * Mathf.Abs(sa.x) + other.Extent.x * Mathf.Abs(sb.x)
                && Mathf.Abs(a.y - b.y) * 2 < Extent.y * Mathf.Abs(sa.y) + other.Extent.y * Mathf.Abs(sb.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override Vector2 Extent => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 Extent => new Vector2(radius * 2, radius * 2);
    }

    internal static class Physics2D
    {
        /// <summary>The pairs of colliders that overlapped at the last step.</summary>
        internal static readonly HashSet<(Collider2D, Collider2D)> Contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            foreach (var body in Engine.Components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList())
            {
                body.velocity += new Vector2(0, -9.81f) * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }

            var colliders = Engine.Components.OfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Every overlapping pair gets OnTriggerEnter2D, with no isTrigger check, and
                    // nothing pushes the bodies apart. In Unity, a pair where neither collider is
                    // a trigger collides and gets OnCollisionEnter2D instead.
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)
                        || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null))
                        continue;
                    now.Add((a, b));
                    if (Contacts.Contains((a, b)))
                        continue;
                    foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        script.Send("OnTriggerEnter2D", b);
                    foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        script.Send("OnTriggerEnter2D", a);
                }
            Contacts.Clear();
            Contacts.UnionWith(now);
        }
    }
}
