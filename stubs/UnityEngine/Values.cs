// Stand-in for the engine's value types and small static services: vectors, colours, rects,
// Mathf, Random, Debug, Time, Input, Screen, their enums and the editor attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plain-field vector, colour and rect structs plus static services fed by Host. Time advances
    /// by a fixed FrameTime per frame, where Unity's follows real frame durations. Input changes
    /// only when NextFrame turns the host's pending press, lift and keys into that frame's touches
    /// and key flags.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(x * x + y * y + z * z);
            this = length > 1e-5f ? this / length : zero;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1 at startup, so runs repeat, whereas Unity seeds its generator
        /// unpredictably.
        /// </summary>
        static System.Random random = new System.Random(1);

        internal static void Seed(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>The maximum is exclusive; an empty range gives min.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log(message == null ? "Null" : message.ToString());
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return Host.frame * Host.FrameTime; }
        }

        public static float deltaTime
        {
            get { return Host.FrameTime; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480, while Unity reports the real display size.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>Touches and keys the host gives for the current frame.</summary>
    public static class Input
    {
        static Touch[] current = new Touch[0];
        static Touch? held;
        static bool lifted;
        internal static KeyCode keyDown;
        internal static KeyCode keyUp;
        static KeyCode frameDown;
        static KeyCode frameUp;

        public static Touch[] touches
        {
            get { return current; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return frameDown == key;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return frameUp == key;
        }

        /// <summary>
        /// A press always lands at half of Screen.height and at most one touch is held, unlike
        /// Unity, which reports every finger where it is.
        /// </summary>
        internal static void Press(float x)
        {
            Touch t = new Touch();
            t.phase = TouchPhase.Began;
            t.position = new Vector2(x, Screen.height / 2);
            held = t;
        }

        internal static void Lift()
        {
            lifted = true;
        }

        internal static void NextFrame()
        {
            List<Touch> list = new List<Touch>();
            if (held.HasValue)
            {
                Touch t = held.Value;
                if (lifted)
                {
                    t.phase = TouchPhase.Ended;
                    held = null;
                }
                else
                {
                    held = new Touch { phase = TouchPhase.Stationary, position = t.position };
                }
                list.Add(t);
            }
            lifted = false;
            current = list.ToArray();
            frameDown = keyDown;
            frameUp = keyUp;
            keyDown = KeyCode.None;
            keyUp = KeyCode.None;
        }

        internal static void Clear()
        {
            held = null;
            lifted = false;
            current = new Touch[0];
            keyDown = keyUp = frameDown = frameUp = KeyCode.None;
        }
    }

    public enum TextAnchor
    {
        LowerCenter
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is ignored here; Unity's attribute keeps it.
        /// </summary>
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
