// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages found by name,
// public or private; coroutines; Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        /// <summary>
        /// Any string is accepted and compared here, in this setter and in CompareTag, unlike
        /// Unity, which reports an error for a tag that is not defined in its tag manager.
        /// </summary>
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        /// <summary>Brings the component in line with its object's active state (Behaviours: Awake, OnEnable, OnDisable).</summary>
        internal virtual void Refresh() { }

        internal virtual void DestroyComponent()
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public partial class Behaviour : Component
    {
        /// <summary>Every awoken, not destroyed Behaviour of the live scene, in waking order.</summary>
        internal static readonly List<Behaviour> awake = new();

        internal bool enabledField = true;
        internal bool awoken;
        /// <summary>Enabled on an active live object, and told so by OnEnable.</summary>
        internal bool isOn;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                Refresh();
            }
        }

        public bool isActiveAndEnabled => isOn;

        internal override void Refresh()
        {
            if (destroyed || !gameObject.live) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                awake.Add(this);
                OnAwake();
            }
            bool on = active && enabledField && !destroyed;
            if (on != isOn)
            {
                isOn = on;
                OnSwitch(on);
            }
            if (!active) OnObjectInactive();
        }

        internal override void DestroyComponent()
        {
            if (isOn)
            {
                isOn = false;
                OnSwitch(false);
            }
            if (awoken) OnDestroyed();
            awake.Remove(this);
            base.DestroyComponent();
        }

        internal virtual void OnAwake() { }
        internal virtual void OnSwitch(bool on) { }
        internal virtual void OnObjectInactive() { }
        internal virtual void OnDestroyed() { }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void OnAwake() => CallMessage("Awake");
        internal override void OnSwitch(bool on) => CallMessage(on ? "OnEnable" : "OnDisable");
        internal override void OnObjectInactive() => StopAllCoroutines();
        internal override void OnDestroyed() => CallMessage("OnDestroy");

        internal override void DestroyComponent()
        {
            base.DestroyComponent();
            StopAllCoroutines();
            invokes.RemoveAll(i => i.owner == this);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        /// <summary>The method of that name declared by the script's class or a base class below MonoBehaviour.</summary>
        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the message if the script has it; an exception is logged, as Unity does, and the frame goes on.</summary>
        internal bool CallMessage(string name, object arg = null) => TryCall(name, arg, out _);

        internal bool TryCall(string name, object arg, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return false;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return true;
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            if (!TryCall(methodName, null, out object routine) || routine is not IEnumerator enumerator)
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            return Coroutine.Start(this, enumerator, methodName);
        }

        public void StopCoroutine(Coroutine routine) => routine.Stop();
        public void StopCoroutine(IEnumerator routine) => Coroutine.StopWhere(c => c.owner == this && c.root == routine);
        public void StopCoroutine(string methodName) => Coroutine.StopWhere(c => c.owner == this && c.method == methodName);
        public void StopAllCoroutines() => Coroutine.StopWhere(c => c.owner == this);

        // ---- Invoke ----

        static readonly List<(MonoBehaviour owner, string method, double due, int frame)> invokes = new();

        /// <summary>Calls the method after <paramref name="time"/> scaled seconds (on a later frame).</summary>
        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.timeD + time, Time.frameCount));

        public void CancelInvoke() => invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        internal static void RunInvokes()
        {
            foreach (var entry in invokes.FindAll(i => i.due <= Time.timeD && i.frame < Time.frameCount))
            {
                if (!invokes.Remove(entry)) continue;
                if (!entry.owner.CallMessage(entry.method))
                    Debug.LogError($"Trying to Invoke method: {entry.owner.GetType().Name}.{entry.method} couldn't be called.");
            }
        }
    }
}
