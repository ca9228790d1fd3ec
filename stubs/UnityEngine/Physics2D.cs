// Stand-in for the Unity engine, which is not rebuilt: a plain 2D physics with gravity, forces,
// bodies resting on polygon outlines and touching each other, and no rotation, friction or bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity = velocity + force;
            else this.force = this.force + force;
        }
    }

    /// <summary>An outline in the object's local units, placed at the object's position.</summary>
    public class PolygonCollider2D : Component
    {
        public Vector2[] points;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    static class Physics
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const float skin = 0.05f;
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        /// <summary>
        /// Moves each body, lifts its lowest point (0.5 below its position) out of any outline it
        /// sank into, and sends OnCollisionEnter2D, Stay2D and Exit2D for the pairs that touch.
        /// </summary>
        internal static void Step(float dt)
        {
            var bodies = Engine.Active<Rigidbody2D>();
            var outlines = Engine.Active<PolygonCollider2D>().FindAll(p => p.points != null);
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Count; i++)
            {
                Rigidbody2D b = bodies[i];
                b.velocity = b.velocity + (gravity + b.force) * dt;
                b.force = Vector2.zero;
                Transform t = b.transform;
                t.position = t.position + new Vector3(b.velocity.x * dt, b.velocity.y * dt, 0);
                foreach (PolygonCollider2D p in outlines)
                {
                    Vector2 low = Lowest(t, p, 0);
                    if (Inside(p.points, low))
                    {
                        t.position = t.position + new Vector3(0, Above(p.points, low) - low.y, 0);
                        if (b.velocity.y < 0) b.velocity = new Vector2(b.velocity.x, 0);
                    }
                }
                foreach (PolygonCollider2D p in outlines)
                    if (Inside(p.points, Lowest(t, p, skin))) now.Add((b.gameObject, p.gameObject));
                for (int j = i + 1; j < bodies.Count; j++)
                    if (((Vector2)(t.position - bodies[j].transform.position)).magnitude < 1) now.Add((b.gameObject, bodies[j].gameObject));
            }
            foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair)) Tell(pair, "OnCollisionExit2D");
            touching = now;
        }

        internal static void Clear() { touching.Clear(); }

        static void Tell((GameObject a, GameObject b) pair, string message)
        {
            Engine.Send(pair.a, message, new Collision2D { gameObject = pair.b });
            Engine.Send(pair.b, message, new Collision2D { gameObject = pair.a });
        }

        // The body's lowest point, less the skin, in the outline's local units.
        static Vector2 Lowest(Transform body, PolygonCollider2D p, float below)
        {
            return body.position - p.transform.position - new Vector3(0, 0.5f + below, 0);
        }

        static bool Inside(Vector2[] points, Vector2 q)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > q.y) != (points[j].y > q.y)
                    && q.x < points[j].x + (q.y - points[j].y) * (points[i].x - points[j].x) / (points[i].y - points[j].y))
                    inside = !inside;
            return inside;
        }

        // The height of the nearest edge above q.
        static float Above(Vector2[] points, Vector2 q)
        {
            float best = float.MaxValue;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[j], c = points[i];
                if (a.x == c.x || q.x < Math.Min(a.x, c.x) || q.x >= Math.Max(a.x, c.x)) continue;
                float y = a.y + (q.x - a.x) * (c.y - a.y) / (c.x - a.x);
                if (y >= q.y && y < best) best = y;
            }
            return best == float.MaxValue ? q.y : best;
        }
    }
}
