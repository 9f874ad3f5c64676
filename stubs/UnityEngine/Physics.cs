// Stand-in for the engine's 2D physics: a plain step, no physics engine. Bodies fall and move by
// their velocity, a body falling onto a collider with no body rests on its top, and overlapping or
// touching colliders get the contact messages. Colliders are world boxes; rotation is ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal Vector2 force;

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;

        /// <summary>
        /// Does nothing in this stub, while Unity puts the body to sleep until something wakes it.
        /// </summary>
        public void Sleep()
        {
        }

        /// <summary>Adds force / mass * dt to the velocity at the next step.</summary>
        public void AddForce(Vector2 f)
        {
            force = new Vector2(force.x + f.x, force.y + f.y);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 center { get; set; }

        internal abstract Vector2 HalfSize(Vector3 scale);

        internal Box WorldBox()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 middle = transform.position + Vector3.Scale(scale, center);
            Vector2 half = HalfSize(scale);
            return new Box { minX = middle.x - half.x, maxX = middle.x + half.x, minY = middle.y - half.y, maxY = middle.y + half.y };
        }

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.gameObject.rigidbody2D;
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override Vector2 HalfSize(Vector3 scale)
        {
            return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 HalfSize(Vector3 scale)
        {
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            return new Vector2(r, r);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Collider2D collider { get; private set; }

        internal Collision2D(Collider2D other)
        {
            collider = other;
            gameObject = other.gameObject;
        }
    }

    internal struct Box
    {
        public float minX, maxX, minY, maxY;

        public float OverlapX(Box o)
        {
            return Math.Min(maxX, o.maxX) - Math.Max(minX, o.minX);
        }

        public float OverlapY(Box o)
        {
            return Math.Min(maxY, o.maxY) - Math.Max(minY, o.minY);
        }
    }

    public static class Physics2D
    {
        const float Touch = 0.001f;
        /// <summary>How far a body may have sunk into a top and still be lifted onto it.</summary>
        const float Sink = 0.05f;

        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]>();

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Collider2D collider = c as Collider2D;
                    if (collider != null && collider.enabled && !collider.destroyed)
                    {
                        colliders.Add(collider);
                    }
                    if (c is Rigidbody2D && !c.destroyed)
                    {
                        bodies.Add((Rigidbody2D)c);
                    }
                }
            }
            Dictionary<Collider2D, Rigidbody2D> owner = new Dictionary<Collider2D, Rigidbody2D>();
            List<Box> ground = new List<Box>();
            foreach (Collider2D c in colliders)
            {
                owner[c] = c.Body();
                if (owner[c] == null && !c.isTrigger)
                {
                    // Colliders with no body never move in this step, so their boxes are taken once.
                    ground.Add(c.WorldBox());
                }
            }
            foreach (Rigidbody2D body in bodies)
            {
                Move(body, colliders.FindAll(c => owner[c] == body && !c.isTrigger), ground, dt);
            }
            SendContacts(colliders, owner);
        }

        static void Move(Rigidbody2D body, List<Collider2D> own, List<Box> ground, float dt)
        {
            Vector2 v = body.velocity;
            v.x += (body.force.x / body.mass + gravity.x * body.gravityScale) * dt;
            v.y += (body.force.y / body.mass + gravity.y * body.gravityScale) * dt;
            body.force = Vector2.zero;
            List<float> bottoms = own.ConvertAll(c => c.WorldBox().minY);
            body.transform.position = body.transform.position + new Vector3(v.x * dt, v.y * dt, 0);
            if (v.y <= 0)
            {
                for (int i = 0; i < own.Count; i++)
                {
                    Box box = own[i].WorldBox();
                    foreach (Box top in ground)
                    {
                        if (box.OverlapX(top) > Touch && box.minY < top.maxY && bottoms[i] >= top.maxY - Sink)
                        {
                            // Rests on the top.
                            body.transform.position = body.transform.position + new Vector3(0, top.maxY - box.minY, 0);
                            v.y = 0;
                            box = own[i].WorldBox();
                        }
                    }
                }
            }
            body.velocity = v;
        }

        static void SendContacts(List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> owner)
        {
            Dictionary<Collider2D, Box> boxes = new Dictionary<Collider2D, Box>();
            foreach (Collider2D c in colliders)
            {
                boxes[c] = c.WorldBox();
            }
            Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            foreach (Collider2D a in colliders)
            {
                if (owner[a] == null)
                {
                    continue;
                }
                foreach (Collider2D b in colliders)
                {
                    if (owner[b] == owner[a] || (owner[b] != null && b.id < a.id))
                    {
                        continue;
                    }
                    if (boxes[a].OverlapX(boxes[b]) >= -Touch && boxes[a].OverlapY(boxes[b]) >= -Touch)
                    {
                        long key = Math.Min(a.id, b.id) * (1L << 32) + Math.Max(a.id, b.id);
                        now[key] = new Collider2D[] { a, b };
                        if (!contacts.ContainsKey(key))
                        {
                            entered.Add(now[key]);
                        }
                    }
                }
            }
            Dictionary<long, Collider2D[]> before = contacts;
            contacts = now;
            foreach (Collider2D[] pair in entered)
            {
                if (pair[0].isTrigger || pair[1].isTrigger)
                {
                    Message(pair[0], "OnTriggerEnter2D", pair[1]);
                    Message(pair[1], "OnTriggerEnter2D", pair[0]);
                }
                else
                {
                    Message(pair[0], "OnCollisionEnter2D", new Collision2D(pair[1]));
                    Message(pair[1], "OnCollisionEnter2D", new Collision2D(pair[0]));
                }
            }
            // Only collision exits are sent. A pair with a trigger that stops overlapping gets no
            // OnTriggerExit2D, and no Stay messages are sent at all, unlike Unity.
            foreach (KeyValuePair<long, Collider2D[]> pair in before)
            {
                Collider2D a = pair.Value[0];
                Collider2D b = pair.Value[1];
                if (!now.ContainsKey(pair.Key) && !a.isTrigger && !b.isTrigger && a && b)
                {
                    Message(a, "OnCollisionExit2D", new Collision2D(b));
                    Message(b, "OnCollisionExit2D", new Collision2D(a));
                }
            }
        }

        /// <summary>To the collider's object and, where different, to its body's object.</summary>
        static void Message(Collider2D to, string message, object argument)
        {
            if (!to)
            {
                return;
            }
            Rigidbody2D body = to.Body();
            Deliver(to.gameObject, message, argument);
            if (body != null && body.gameObject != to.gameObject)
            {
                Deliver(body.gameObject, message, argument);
            }
        }

        static void Deliver(GameObject go, string message, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                Host.Send(c, message, argument);
            }
        }
    }
}
