// Stand-in for the Unity engine (not Unity itself): objects, game objects, components, transforms
// and the life cycle calls that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equal to null here, unlike
        /// Unity, where Equals follows the same destroyed-is-null rule as ==.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go is null)
            {
                // Instantiating a component only copies that component, sharing its gameObject and
                // left off that object's component list, unlike Unity, which clones the whole
                // GameObject the component sits on and returns the copy's component.
                return (Object)original.MemberwiseClone();
            }
            var map = new Dictionary<Object, Object>();
            // The copy keeps the original's name, unlike Unity, which appends (Clone) to the name
            // of the instantiated root.
            GameObject clone = go.Clone(map, null);
            // References to objects inside the original tree are pointed at their clones.
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            f.SetValue(c, Remap(f.GetValue(c), map));
                        }
                    }
                }
            }
            foreach (GameObject g in clone.Tree())
            {
                g.inScene = true;
                Player.objects.Add(g);
            }
            if (clone.activeSelf)
            {
                foreach (MonoBehaviour b in clone.Live())
                {
                    b.Enable();
                }
            }
            return clone;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o && map.TryGetValue(o, out mapped))
            {
                return mapped;
            }
            if (value is Object[] array)
            {
                array = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    if (!(array[i] is null) && map.TryGetValue(array[i], out mapped))
                    {
                        array[i] = mapped;
                    }
                }
                return array;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            Player.destroying.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            this.inScene = inScene;
            if (inScene)
            {
                Player.objects.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, unlike Unity, where GameObject.Find
            // treats it as a path through the hierarchy.
            return Player.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy && c is MonoBehaviour b)
            {
                b.Enable();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (GameObject g in Live(true))
            {
                found.AddRange(g.components.OfType<T>());
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (inScene && was != activeInHierarchy)
            {
                foreach (MonoBehaviour b in Live())
                {
                    if (value) b.Enable(); else b.Call("OnDisable");
                }
            }
        }

        // This object and all below it.
        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        // This object and those below it that are active as far up as this one.
        internal IEnumerable<GameObject> Live(bool checkSelf)
        {
            if (checkSelf && !activeSelf)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Live(true)));
        }

        internal IEnumerable<MonoBehaviour> Live()
        {
            return Live(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
        {
            var clone = new GameObject(name, false) { tag = tag, activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.angle = transform.angle;
            clone.transform.SetParent(parent, false);
            map[this] = clone;
            map[transform] = clone.transform;
            foreach (Component c in components.Skip(1))
            {
                var copy = (Component)Instantiate(c);
                copy.gameObject = clone;
                if (copy is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(map, clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;
        public Transform parent { get; private set; }

        private float worldAngle
        {
            get { return angle + (parent is null ? 0 : parent.worldAngle); }
        }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + Turn(localPosition, parent.worldAngle); }
            set { localPosition = parent is null ? value : parent.InverseTransformPoint(value); }
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            return Turn(point - position, -worldAngle);
        }

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad), sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }

        // Only the z angle turns positions here.
        public void Rotate(Vector3 eulers)
        {
            angle += eulers.z;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            float a = worldAngle;
            if (!(parent is null))
            {
                parent.children.Remove(this);
            }
            parent = p;
            if (!(p is null))
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                angle = a - (p is null ? 0 : p.worldAngle);
            }
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Calls a message such as Start or Update when the script declares it.
        internal void Call(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Resume(this, routine);
        }
    }

    public class ScriptableObject : Object { }

    public class HideInInspector : Attribute { }
}
