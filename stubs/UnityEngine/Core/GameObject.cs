// Stand-in for the Unity engine: GameObject (name, tag, active state, components, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        /// <summary>Every object in the live scene (and kept by DontDestroyOnLoad), in creation order.</summary>
        internal static readonly List<GameObject> liveObjects = new();

        internal readonly List<Component> components = new();
        internal bool activeField = true;
        /// <summary>In the live scene (a prefab asset never is: it is never awoken or updated).</summary>
        internal bool live;
        internal bool keepOnLoad;
        bool dying;
        string m_Tag = "Untagged";

        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        /// <summary>A new object is live at once.</summary>
        public GameObject(string name) : this(name, false)
        {
            GoLive();
        }

        /// <summary>An object that is not live yet (the view loader's and Instantiate's, while they assemble it).</summary>
        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            transform = rectTransform ? new RectTransform() : new Transform();
            Attach(transform);
        }

        public string tag { get => m_Tag; set => m_Tag = value; }

        public bool CompareTag(string tag) => m_Tag == tag;

        public bool activeInHierarchy =>
            activeField && !dying && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Runs OnEnable/OnDisable (and Awake on first activation) through the hierarchy.</summary>
        public void SetActive(bool value)
        {
            if (activeField == value) return;
            activeField = value;
            RefreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>On a live active object the new component is awoken (Awake, OnEnable) at once.</summary>
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (live) c.Refresh();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Depth first, this object first; only active objects unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (includeInactive || activeInHierarchy)
            {
                T own = GetComponent<T>();
                if (own != null) return own;
            }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
                foreach (Component c in components)
                    if (c is T t) found.Add(t);
            foreach (Transform child in transform.children) child.gameObject.CollectInChildren(found, includeInactive);
        }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object, enabled or not.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.CallMessage(methodName, value)) received = true;
            if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        /// <summary>An active live object by name, or by path ("A/B", or "/A/B" from a root) when the name has a '/'.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in liveObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (!name.Contains('/') ? go.name == name
                    : name.StartsWith('/') ? go.Path() == name : go.Path().EndsWith("/" + name))
                    return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in liveObjects)
                if (go.activeInHierarchy && go.m_Tag == tag) return go;
            return null;
        }

        internal string Path() => (transform.parent is null ? "" : transform.parent.gameObject.Path()) + "/" + name;

        // ---- engine side ----

        /// <summary>Joins the live scene with all its children; its active objects are awoken.</summary>
        internal void GoLive()
        {
            Register(this);
            RefreshTree();
        }

        static void Register(GameObject go)
        {
            go.live = true;
            liveObjects.Add(go);
            foreach (Transform child in go.transform.children) Register(child.gameObject);
        }

        /// <summary>Brings every component of the hierarchy in line with its active state.</summary>
        internal void RefreshTree()
        {
            if (!live) return;
            foreach (Component c in components.ToArray()) c.Refresh();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.RefreshTree();
        }

        /// <summary>OnDisable through the hierarchy, then OnDestroy, then the objects are gone.</summary>
        internal void DestroyHierarchy()
        {
            MarkDying(this);
            RefreshTree();
            DestroyTree(this);
            transform.parent?.children.Remove(transform);
        }

        static void MarkDying(GameObject go)
        {
            go.dying = true;
            foreach (Transform child in go.transform.children) MarkDying(child.gameObject);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Transform t) t.destroyed = true;
                else c.DestroyComponent();
            go.destroyed = true;
            if (go.live) liveObjects.Remove(go);
            go.live = false;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }
    }
}
