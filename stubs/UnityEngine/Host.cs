// Stand-in for the engine's runtime: the host API that the example program and the tests drive
// (scenes, assets, the frame loop, input, reset), messages sent by reflection, coroutines and
// end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame is exactly 0.02 s and runs FixedUpdate once. In Unity, frame length varies
        /// and FixedUpdate may run zero or several times in one frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<Routine> routines = new List<Routine>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Component> pendingAwake = new List<Component>();
        internal static int deferAwake;
        internal static bool buildingTemplate;
        internal static string pendingScene;
        internal static string loadedScene = string.Empty;
        internal static int frame;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every error the engine logged since the last reset.</summary>
        public static List<string> Errors = new List<string>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int resumeFrame;
        }

        #region registration
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return scenes.ContainsKey(name);
        }

        public static void RegisterAsset(string path, Object asset)
        {
            if (!assets.ContainsKey(path))
            {
                assets[path] = new List<Object>();
            }
            assets[path].Add(asset);
        }

        /// <summary>Builds a prefab template: it stays outside the scene, never awakened, updated or found.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            bool was = buildingTemplate;
            buildingTemplate = true;
            try
            {
                GameObject prefab = build();
                RegisterAsset(path, prefab);
                return prefab;
            }
            finally
            {
                buildingTemplate = was;
            }
        }

        /// <summary>The scene's live objects, each root followed by what is below it.</summary>
        public static List<GameObject> SceneObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject go in objects)
                {
                    if (!go.destroyed && go.transform.parent == null)
                    {
                        AddTree(go, list);
                    }
                }
                return list;
            }
        }

        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                AddTree(go.transform.GetChild(i).gameObject, list);
            }
        }

        internal static Object[] Assets(string path)
        {
            List<Object> list;
            return assets.TryGetValue(path, out list) ? list.ToArray() : new Object[0];
        }
        #endregion

        #region running
        /// <summary>Loads a scene at once, as a pending load would at the start of the next frame.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            string name = pendingScene;
            pendingScene = null;
            DestroyRoots(false);
            Physics2D.contacts.Clear();
            loadedScene = name;
            deferAwake++;
            try
            {
                scenes[name]();
            }
            finally
            {
                deferAwake--;
            }
            AwakePending();
        }

        /// <summary>One frame of 0.02 s: scene load, Start, FixedUpdate, physics, Update, coroutines, destroys.</summary>
        public static void Step()
        {
            LoadPending();
            frame++;
            Input.NextFrame();
            foreach (Behaviour b in Behaviours(false))
            {
                if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
            Broadcast("FixedUpdate");
            Physics2D.Step(FrameTime);
            // Step sends no LateUpdate, so it has no equivalent of Unity's call after Update.
            Broadcast("Update");
            RunRoutines();
            DestroyPending();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        /// <summary>Taps the left or right half of the screen: a touch that begins, then ends a frame later.</summary>
        public static void Tap(bool right)
        {
            Hold(right);
            Release();
        }

        public static void Hold(bool right)
        {
            Input.Press(right ? Screen.width * 0.75f : Screen.width * 0.25f);
            Step();
        }

        public static void Release()
        {
            Input.Lift();
            Step();
        }

        public static void PressKey(KeyCode key)
        {
            Input.keyDown = key;
            Step();
            Input.keyUp = key;
            Step();
        }

        /// <summary>Destroys every object, forgets scenes and assets and clears time, input and saved prefs.</summary>
        public static void Reset()
        {
            DestroyRoots(true);
            objects.Clear();
            scenes.Clear();
            assets.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            pendingAwake.Clear();
            Physics2D.contacts.Clear();
            Errors.Clear();
            pendingScene = null;
            loadedScene = string.Empty;
            frame = 0;
            QuitRequested = false;
            Input.Clear();
            Screen.width = 800;
            Screen.height = 480;
            Random.Seed(1);
            PlayerPrefs.DeleteAll();
        }
        #endregion

        #region messages
        internal static IEnumerable<Behaviour> Behaviours(bool startedOnly)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && (!startedOnly || b.started))
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Behaviours(true))
            {
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, message, null);
                }
            }
        }

        /// <summary>Calls a public or private method of that name, as the engine sends a message.</summary>
        internal static bool Send(Component target, string message, object argument)
        {
            MethodInfo method = Find(target.GetType(), message, argument == null ? 0 : 1);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, argument == null ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                LogError(e.InnerException.ToString());
            }
            return true;
        }

        static MethodInfo Find(Type type, string name, int arguments)
        {
            (Type, string, int) key = (type, name, arguments);
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == arguments)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Awake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
        }

        internal static void AwakePending()
        {
            if (deferAwake > 0)
            {
                return;
            }
            List<Component> list = new List<Component>(pendingAwake);
            pendingAwake.Clear();
            foreach (Component c in list)
            {
                if (!c.destroyed && c.gameObject.activeInHierarchy)
                {
                    Awake(c);
                }
            }
        }

        /// <summary>Awakes what was waiting in an object that has just become active.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (go.template || deferAwake > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Awake(c);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                AwakeTree(go.transform.GetChild(i).gameObject);
            }
        }

        public static void Log(string message)
        {
            Console.WriteLine(message);
        }

        internal static void LogError(string message)
        {
            Errors.Add(message);
            Console.WriteLine("error: " + message);
        }
        #endregion

        #region coroutines
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine();
            r.owner = owner;
            r.body = body;
            if (Advance(r))
            {
                routines.Add(r);
            }
        }

        static bool Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                LogError(e.ToString());
                return false;
            }
            if (!more)
            {
                return false;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // A WaitForSeconds is rounded up to whole frames: 0.5 s gives 0.5 / 0.02 - 0.001 =
            // 24.999, which rounds up to 25 frames. The small subtraction stops float error from
            // adding a frame, and a zero wait still takes one frame. Any other yielded value,
            // including a nested coroutine, waits one frame; Unity would instead wait for a nested
            // coroutine to finish.
            int frames = wait == null ? 1 : Math.Max(1, (int)Math.Ceiling(wait.seconds / FrameTime - 0.001));
            r.resumeFrame = frame + frames;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                // A routine is dropped when its owner is destroyed, not when the owner's
                // GameObject becomes inactive. In Unity, deactivating the GameObject stops the
                // owner's coroutines, but here they go on resuming.
                if (r.owner.destroyed)
                {
                    routines.Remove(r);
                }
                else if (r.resumeFrame <= frame && !Advance(r))
                {
                    routines.Remove(r);
                }
            }
        }
        #endregion

        #region destroy
        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> list = new List<Object>(pendingDestroy);
                pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    if (!o.destroyed)
                    {
                        DestroyNow(o);
                    }
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        /// <summary>Every root and what is below it; those DontDestroyOnLoad kept too, when all.</summary>
        static void DestroyRoots(bool all)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && (all || !go.kept))
                {
                    DestroyNow(go);
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            Component component = o as Component;
            if (component != null)
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)o;
            go.transform.parent = null;
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            go.transform.destroyed = true;
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                DestroyTree(go.transform.GetChild(i).gameObject);
            }
        }

        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            if (c.awoken)
            {
                Send(c, "OnDestroy", null);
            }
        }
        #endregion
    }
}
