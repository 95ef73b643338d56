// Stand-in for the engine's saved data, input, camera, physics, sound and animation. Input holds
// what the host sets for the current frame; the camera and physics are plain boxes and rays; sound
// plays nothing, and animation only fires its clips' events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Kept in the file that PLAYERPREFS_FILE names (playerprefs.prefs in the working folder by
    // default), read at first use and written by Save, which the host calls at quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.prefs";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(loadedFrom))
                    {
                        foreach (string[] f in File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        {
                            values[f[1]] = f[0] == "i" ? int.Parse(f[2]) : f[0] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                        }
                    }
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p =>
            (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public enum KeyCode
    {
        None,
        Tab,
        Space,
        LeftShift,
        Alpha1,
        Alpha2,
        LeftBracket,
        RightBracket
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly bool[] mouseHeld = new bool[3], mousePressed = new bool[3];
        internal static Vector3 mouse;
        internal static Touch[] touchList = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// An axis name with no value set gives 0 in this stub; Unity throws an ArgumentException
        /// for an axis that is not set up in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetMouseButton(int button) => mouseHeld[button];
        public static bool GetMouseButtonDown(int button) => mousePressed[button];
        public static Vector3 mousePosition => mouse;
        public static int touchCount => touchList.Length;
        public static Touch[] touches => touchList;
        public static Touch GetTouch(int index) => touchList[index];
    }

    // One screen in portrait; the orthographic mapping serves every camera.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        public static Camera main => Engine.Components<Camera>()
            .FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        float Unit => orthographicSize / (Screen.height / 2f);

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * Unit, (p.y - Screen.height / 2f) * Unit, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / Unit + Screen.width / 2f, local.y / Unit + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public class Collider : Behaviour
    {
    }

    // Its box is its transform: centred on the position, as large as the scale.
    public class BoxCollider : Collider
    {
        internal Vector3 Min => transform.position - Half;
        internal Vector3 Max => transform.position + Half;
        Vector3 Half => new Vector3(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)) / 2;

        internal bool Touches(BoxCollider o) =>
            Min.x <= o.Max.x && Max.x >= o.Min.x && Min.y <= o.Max.y && Max.y >= o.Min.y && Min.z <= o.Max.z && Max.z >= o.Min.z;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 velocity;
        internal bool landed;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static IEnumerable<BoxCollider> Boxes => Engine.Components<BoxCollider>().Where(b => b.enabled && b.gameObject.activeInHierarchy);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (BoxCollider box in Boxes)
            {
                // Because near starts at 0, a ray whose origin lies inside a box hits that box at
                // distance 0 here; Unity's Physics.Raycast does not detect a collider that
                // contains the ray's origin.
                float near = 0, far = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { box.Min.x, box.Min.y, box.Min.z }, hi = { box.Max.x, box.Max.y, box.Max.z };
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    if (Math.Abs(d[a]) < 1e-6f)
                    {
                        far = o[a] < lo[a] || o[a] > hi[a] ? -1 : far;
                        continue;
                    }
                    // Distances here are measured in lengths of the direction vector, which is not
                    // normalized, so distance and maxDistance are in world units only for a unit
                    // direction; Unity normalizes the direction and reports world distances.
                    float t1 = (lo[a] - o[a]) / d[a], t2 = (hi[a] - o[a]) / d[a];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { transform = box.transform, distance = near };
                }
            }
            return hit.transform != null;
        }

        // A body under gravity falls; when its box meets another, both objects get
        // OnCollisionEnter and the body stops.
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.Components<Rigidbody>())
            {
                if (!body.useGravity || body.isKinematic || body.landed || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                body.velocity += new Vector3(0, -9.81f, 0) * deltaTime;
                body.transform.position += body.velocity * deltaTime;
                BoxCollider own = body.GetComponent<BoxCollider>();
                BoxCollider other = own == null ? null : Boxes.FirstOrDefault(b => b.gameObject != body.gameObject && own.Touches(b));
                if (other != null)
                {
                    body.landed = true;
                    body.velocity = Vector3.zero;
                    foreach (Component c in body.gameObject.components.ToArray())
                    {
                        Engine.Call(c, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                    }
                    foreach (Component c in other.gameObject.components.ToArray())
                    {
                        Engine.Call(c, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                    }
                }
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Always false in this stub, since nothing plays; Unity reports true while the source is
        /// playing a clip.
        /// </summary>
        public bool isPlaying => false;

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Pause()
        {
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // Plays no picture, but fires the animation events that the scene gives its clips: a clip starts
    // when the animator is enabled (a clip with no bool) or when SetBool turns its bool on, and when
    // it ends its event's method is sent to the object. The bools reset when the animator is disabled.
    public class Animator : Behaviour
    {
        internal class Clip
        {
            internal string startBool;
            internal float length;
            internal string eventMethod;
        }

        public bool applyRootMotion;
        internal List<Clip> clips = new List<Clip>();
        List<string> bools = new List<string>();
        List<(Clip clip, float end)> playing = new List<(Clip, float)>();

        internal void AddClip(string startBool, float length, string eventMethod) =>
            clips.Add(new Clip { startBool = startBool, length = length, eventMethod = eventMethod });

        public void SetBool(string name, bool value)
        {
            if (value && !bools.Contains(name))
            {
                bools.Add(name);
                Play(name);
            }
            else if (!value)
            {
                bools.Remove(name);
            }
        }

        void Play(string startBool) => playing.AddRange(clips.Where(c => c.startBool == startBool).Select(c => (c, Time.time + c.length)));

        void OnEnable() => Play(null);

        void OnDisable()
        {
            bools.Clear();
            playing.Clear();
        }

        // Called by the engine each frame while the animator is enabled on an active object. An
        // event's method is called on each script of the object that has it, or started as a
        // coroutine where it is one.
        internal void Advance()
        {
            foreach (Clip clip in playing.Where(p => p.end <= Time.time).Select(p => p.clip).ToList())
            {
                foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (Engine.Method(b.GetType(), clip.eventMethod)?.ReturnType == typeof(System.Collections.IEnumerator))
                    {
                        b.StartCoroutine(clip.eventMethod);
                    }
                    else
                    {
                        Engine.Call(b, clip.eventMethod);
                    }
                }
            }
            playing.RemoveAll(p => p.end <= Time.time);
        }
    }

    public class Animation : Behaviour
    {
    }
}
