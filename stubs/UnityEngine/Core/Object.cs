// Stand-in for the Unity engine: UnityEngine.Object with Unity's null (a destroyed object equals null),
// Destroy / DestroyImmediate / DontDestroyOnLoad, and Instantiate as a deep copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        internal bool destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Alive(Object o) => o is not null && !o.destroyed;

        /// <summary>Unity's comparison: a destroyed object equals null and every other destroyed object.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = Alive(a), aliveB = Alive(b);
            if (!aliveA || !aliveB) return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>`if (obj)`: true while the object exists and is not destroyed.</summary>
        public static implicit operator bool(Object o) => Alive(o);

        public override bool Equals(object other) => (other is null || other is Object) && this == (Object)other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        // ---- Destroy ----

        static readonly List<(Object obj, double due)> pendingDestroys = new();

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroyed at the end of the frame in which <paramref name="t"/> scaled seconds have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            pendingDestroys.Add((obj, Time.timeD + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is not null) DestroyNow(obj);
        }

        /// <summary>The end of the frame: destroys every object whose time has come.</summary>
        internal static void RunPendingDestroys()
        {
            foreach (var entry in pendingDestroys.FindAll(d => d.due <= Time.timeD))
            {
                pendingDestroys.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go: go.DestroyHierarchy(); break;
                case Transform t: Debug.LogError($"Can't destroy Transform component of '{t.gameObject.name}'."); break;
                case Component c: c.DestroyComponent(); break;
                default: obj.destroyed = true; break;
            }
        }

        /// <summary>A root object (or a component on one) survives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keepOnLoad = true;
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, true, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null, null);

        /// <summary>worldPositionStays: the copy keeps the original's world position and scale; otherwise its local values.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            Clone(original, parent, worldPositionStays, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, false, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Clone(original, parent, false, position, rotation);

        static GameObject SourceObject(Object original) => original as GameObject ?? ((Component)original).gameObject;

        /// <summary>
        /// Copies the whole hierarchy: new objects and new components whose serialized fields are copied,
        /// references into the copied hierarchy pointing at the copies. The copy is named "Name(Clone)",
        /// placed under <paramref name="parent"/> (at a world <paramref name="position"/> if given), then
        /// made live: Awake/OnEnable run on its active objects.
        /// </summary>
        static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = SourceObject(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && pair.Key is not Transform)
                    CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            if (worldStays)
            {
                t.localPosition = source.transform.position;
                t.localScale = source.transform.lossyScale;
            }
            if (parent != null) t.SetParent(parent, worldStays);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.localRotation = rotation.Value;
            }
            copy.GoLive();
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            go.tag = source.tag;
            go.activeField = source.activeField;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyLocalValues(source.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component added = go.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)added).enabledField = b.enabledField;
                map[c] = added;
            }
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>Copies the fields Unity serializes: public or [SerializeField], also those declared by base classes.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType);

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
        }

        /// <summary>Objects inside the copied hierarchy map to their copies; arrays, lists and serializable classes are copied.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
                case string: return value;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            object newObject = Activator.CreateInstance(type, true);
            CopyFields(value, newObject, map);
            return newObject;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
