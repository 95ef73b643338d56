// Stand-in for the engine's player loop: it keeps the scene's objects, sends the scripts their
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), runs Invokes and
// coroutines in game time, copies objects for Instantiate and loads the scenes that the host
// registers. It is not an engine: nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static bool building;
        internal static string sceneToLoad;
        static int frame;
        static double clock;

        internal static void Reset()
        {
            all.Clear();
            components.Clear();
            doomed.Clear();
            invokes.Clear();
            coroutines.Clear();
            scenes.Clear();
            exceptions.Clear();
            sceneToLoad = null;
            clock = 0;
            Time.time = 0;
        }

        internal static void Register(GameObject g) => all.Add(g);
        internal static void Register(Component c) => components.Add(c);
        internal static IEnumerable<GameObject> Objects() => all.Where(g => !g.destroyed);
        internal static IEnumerable<T> Components<T>() => components.Where(c => !c.destroyed).OfType<T>().ToList();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls the named method of the target if it has one; an exception is logged and the caller
        // goes on, as in the engine.
        internal static bool Call(Object target, string name, object value = null)
        {
            MethodInfo m = target == null ? null : Method(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void Wake(Component c)
        {
            if (building || !(c is Behaviour b) || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject g)
        {
            if (building)
            {
                return;
            }
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy)
                {
                    return;
                }
                Wake(c);
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject g)
        {
            coroutines.RemoveAll(c => c.owner.gameObject == g);
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
            {
                if (b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        /// <summary>
        /// Only a GameObject is queued for destruction here, so destroying a component on its own
        /// does nothing; Unity removes the component at the end of the frame.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o is GameObject g && !doomed.Contains(g))
            {
                doomed.Add(g);
            }
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            Deactivate(g);
            foreach (Behaviour b in g.components.OfType<MonoBehaviour>())
            {
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.parent?.children.Remove(g.transform);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        f.SetValue(c, Remap(f.GetValue(c), map));
                    }
                }
            }
            // With a parent, any position and rotation passed along are ignored, and the copy
            // keeps its local transform under the parent; Unity's overload that takes a position,
            // a rotation and a parent places the copy at that world position and rotation.
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            else
            {
                copy.transform.position = position ?? source.transform.position;
                copy.transform.rotation = rotation ?? source.transform.rotation;
            }
            if (copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return original is Component ? (T)map[original] : (T)(Object)copy;
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = c.Copy();
                if (clone is Behaviour b)
                {
                    b.awoken = b.live = b.started = false;
                }
                map[c] = copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, map).transform.Adopt(copy.transform);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return array;
                case UnityEventBase e:
                    return e.Copy(x => Remap(x, map));
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        copy.Add(Remap(item, map));
                    }
                    return copy;
                default:
                    return value;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = clock + time, rate = rate });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                LogException(e);
                return;
            }
            // Only WaitForEndOfFrame is treated specially here. Any other yielded value, including
            // a wait instruction or a nested coroutine, resumes the coroutine after the next
            // frame's Update. Unity instead holds the coroutine until such an instruction
            // completes.
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.frame = frame;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && c.atEndOfFrame == endOfFrame && (endOfFrame || c.frame < frame))
                {
                    Step(c);
                }
            }
        }

        // Start goes to the behaviours not yet started; the other messages to those started.
        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.live && b.started != (message == "Start"))
                {
                    b.started = true;
                    Call(b, message);
                }
            }
        }

        // Sends a message to every active behaviour, as the engine does for focus and quit.
        internal static void SendToAll(string message, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.live).ToArray())
            {
                Call(b, message, value);
            }
        }

        internal static void Frame(float deltaTime)
        {
            frame++;
            clock += deltaTime;
            Time.time = (float)clock;
            Time.deltaTime = deltaTime;
            Broadcast("Start");
            if (Input.GetMouseButtonDown(0) && Camera.main != null)
            {
                Camera cam = Camera.main;
                if (Physics.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), cam.transform.forward, out RaycastHit hit, Mathf.Infinity))
                {
                    foreach (MonoBehaviour b in hit.transform.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        Call(b, "OnMouseDown");
                    }
                }
            }
            Broadcast("Update");
            Resume(false);
            foreach (Invocation i in invokes.OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > clock + 1e-4)
                {
                    continue;
                }
                if (i.rate < 0)
                {
                    invokes.Remove(i);
                }
                else
                {
                    i.due += Math.Max(i.rate, 1e-3);
                }
                Call(i.owner, i.method);
            }
            foreach (Animator a in Components<Animator>().Where(a => a.live))
            {
                a.Advance();
            }
            Broadcast("LateUpdate");
            // Physics steps once per frame here, after LateUpdate and with the frame's delta time;
            // Unity runs physics in fixed time steps before Update.
            Physics.Step(deltaTime);
            Resume(true);
            foreach (GameObject g in doomed.ToArray())
            {
                DestroyNow(g);
            }
            doomed.Clear();
            all.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        // Destroys what is not kept across scenes, builds the named scene through the host, then
        // wakes its active objects in the order they were made.
        internal static void LoadScene(string name)
        {
            foreach (GameObject g in Objects().Where(g => g.transform.parent is null && !g.kept).ToList())
            {
                DestroyNow(g);
            }
            all.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            int first = all.Count;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in all.Skip(first).ToList())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (g.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1080 by 1920 in this stub, whereas Unity reports the actual
        /// window or display size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static bool isPlaying => true;

        public static void OpenURL(string url) => Console.WriteLine("open url " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
