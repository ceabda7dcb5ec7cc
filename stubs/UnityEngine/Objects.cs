// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool destroyed => false;

        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Gone(Object o) => o is null || o.destroyed;

        // Clones the object with its children and components; fields that pointed into the original point into the clone.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = source.Clone(map, null);
            foreach (var copy in map.Values)
                if (copy is Component c && !(c is Transform)) Remap(c, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.roots.Add(clone);
            Engine.Awaken(clone);
            return (Object)map[original];
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is ICollection)
                        f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
                    else if (v != null && map.TryGetValue(v, out var mapped))
                        f.SetValue(c, mapped);
                }
        }

        /// <summary>
        /// A component passed here throws InvalidCastException, unlike Unity, which destroys just
        /// that component.
        /// </summary>
        public static void Destroy(Object o) => Engine.doomed.Add((GameObject)o);

        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept, dead;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal override bool destroyed => dead;

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.roots.Add(this);
        }

        internal GameObject Clone(Dictionary<object, object> map, Transform parent)
        {
            var c = new GameObject(name, false) { tag = tag, activeSelf = activeSelf };
            map[this] = c;
            map[transform] = c.transform;
            c.transform.parent = parent;
            c.transform.localPosition = transform.localPosition;
            c.transform.localScale = transform.localScale;
            c.transform.rotation = transform.rotation;
            foreach (var comp in components)
                if (!(comp is Transform))
                {
                    var copy = comp.Copy();
                    copy.gameObject = c;
                    copy.awoken = copy.started = false;
                    c.components.Add(copy);
                    map[comp] = copy;
                }
            foreach (var child in transform.children)
                c.transform.children.Add(child.gameObject.Clone(map, c.transform).transform);
            return c;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Awaken(this);
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        /// <summary>
        /// Also searches inactive children, unlike Unity's default, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
                if (child.gameObject.GetComponentInChildren<T>() is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent here, unlike Unity, which sends Awake at once when the object is
            // active.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Finds an active object in the scene by name, or by a path ending "A/B".
        public static GameObject Find(string name) => FindAll(name).FirstOrDefault();

        // Every active object in the scene that Find would accept, in scene order.
        public static IEnumerable<GameObject> FindAll(string name) =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy && ("/" + g.Path()).EndsWith("/" + name));

        public string Path() => transform.parent is null ? name : transform.parent.gameObject.Path() + "/" + name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool destroyed => gameObject is null || gameObject.dead;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
    }

    // Position is the parent's position plus localPosition; rotation is kept as Euler angles and not composed.
    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string n) => children.Find(c => c.name == n);

        public void SetParent(Transform p)
        {
            var world = position;
            if (parent is null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = p;
            if (p is null) Engine.roots.Add(gameObject); else p.children.Add(this);
            position = world;
        }

        public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
        public void Rotate(Vector3 euler) => rotation.eulerAngles += euler;
        public void Translate(Vector3 v) => localPosition += v;
    }
}
