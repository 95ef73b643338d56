// Stand-in for the engine's object model: objects, game objects, components, behaviours and
// transforms. It does what the game's scripts rely on (shared/ENGINE.md); the player loop is in
// Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Instantiate(original, null, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Engine.Instantiate(original, parent, null, null);

        public static void Destroy(Object o) => Engine.Destroy(o);

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : (GameObject)o;
            // A child object marks its root as kept here, unlike Unity, which applies
            // DontDestroyOnLoad only to root objects and warns for others.
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.Register(this);
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Activate(this);
            }
            else if (was && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
        }

        public bool CompareTag(string t) => tag == t;

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }

        public Component AddComponent(Type t)
        {
            Component c = Attach((Component)Activator.CreateInstance(t));
            // Public strings and arrays start empty, not null, as the serializer leaves them.
            foreach (System.Reflection.FieldInfo f in t.GetFields().Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(string))
                {
                    f.SetValue(c, "");
                }
                else if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
            if (activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched as well in this stub, unlike Unity, which skips
            // inactive objects by default.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!g.activeInHierarchy)
                {
                    return;
                }
                found.AddRange(g.components.OfType<T>());
                foreach (Transform child in g.transform.children)
                {
                    Walk(child.gameObject);
                }
            }
            Walk(this);
            return found.ToArray();
        }

        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= Engine.Call(c, method, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }

        /// <summary>
        /// The name is matched whole here, unlike Unity, which reads a name containing slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public bool CompareTag(string t) => owner.CompareTag(t);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (value && !live && awoken && gameObject.activeInHierarchy)
                {
                    live = true;
                    Engine.Call(this, "OnEnable");
                }
                else if (!value && live)
                {
                    live = false;
                    Engine.Call(this, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) => Engine.AddInvoke(this, method, time, -1);
        public void InvokeRepeating(string method, float time, float rate) => Engine.AddInvoke(this, method, time, rate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string method, object value = null) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), method).Invoke(this, value == null ? null : new[] { value }), method);

        public void StopCoroutine(string method) => Engine.coroutines.RemoveAll(c => c.owner == this && c.name == method);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool atEndOfFrame;
        internal int frame;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localEuler;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            Adopt(value);
            // Only position and rotation are kept, and localScale is left as it was, unlike Unity,
            // which also keeps the world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (was != gameObject.activeInHierarchy)
            {
                (was ? (Action<GameObject>)Engine.Deactivate : Engine.Activate)(gameObject);
            }
        }

        internal void Adopt(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        internal void CopyFrom(Transform source)
        {
            localPos = source.localPos;
            localRot = source.localRot;
            localEuler = source.localEuler;
            localScale = source.localScale;
            if (this is RectTransform rect && source is RectTransform other)
            {
                rect.anchorMin = other.anchorMin;
                rect.anchorMax = other.anchorMax;
            }
        }

        public Vector3 localPosition
        {
            get => localPos;
            set => localPos = value;
        }

        public Vector3 position
        {
            // The parent's scale is ignored in both directions here, unlike Unity, which also
            // applies it.
            get => parent is null ? localPos : parent.position + parent.rotation * localPos;
            set => localPos = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion localRotation
        {
            get => localRot;
            set
            {
                localRot = value;
                localEuler = value.eulerAngles;
            }
        }

        public Quaternion rotation
        {
            get => parent is null ? localRot : parent.rotation * localRot;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        bool FlatParents => parent is null || parent.rotation.w == 1;

        // Reads back what was set, as the engine does, while the parents are not turned.
        public Vector3 eulerAngles
        {
            get => FlatParents ? localEuler : rotation.eulerAngles;
            set
            {
                rotation = Quaternion.Euler(value);
                if (FlatParents)
                {
                    localEuler = Quaternion.Normalize(value);
                }
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 lossyScale => parent is null ? localScale : new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, parent.lossyScale.z * localScale.z);
        public Transform root => parent is null ? this : parent.root;

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children with that exact name match here, unlike Unity, which reads slashes
        /// as a path.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public Vector3 TransformDirection(Vector3 v) => rotation * v;

        public void Translate(Vector3 v, Space space = Space.Self) => position += space == Space.Self ? rotation * v : v;

        public void Rotate(Vector3 euler)
        {
            // The angles are added to the stored local angles here, unlike Unity, which multiplies
            // the local rotation by Quaternion.Euler(euler), so the two can differ when more than
            // one axis turns.
            Vector3 e = localEuler + euler;
            localRot = Quaternion.Euler(e);
            localEuler = Quaternion.Normalize(e);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax = new Vector2(1, 1);
    }
}
