// Stand-in for the Unity engine: JsonUtility with Unity's rules, over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    /// <summary>
    /// Public and [SerializeField] instance fields (never properties) of the top object and of nested
    /// [Serializable] classes and structs; arrays and List&lt;T&gt;; enums as numbers. Dictionaries and
    /// other types are left out. Reading keeps the defaults of fields the JSON does not name.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var stream = new MemoryStream();
            var options = new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var writer = new Utf8JsonWriter(stream, options))
                WriteObject(writer, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => FromJson(json, typeof(T)) is T value ? value : default;

        public static object FromJson(string json, Type type)
        {
            // Unity's FromJson refuses a type derived from MonoBehaviour or ScriptableObject and
            // points to FromJsonOverwrite; this stub has no such check and no FromJsonOverwrite.
            if (string.IsNullOrEmpty(json)) return null;
            JsonNode node = JsonNode.Parse(json);
            if (node is not JsonObject jsonObject) throw new ArgumentException("JSON parse error: the top level is not an object.");
            return ReadObject(jsonObject, type);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Push(t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            Type element = ElementType(t);
            if (element != null) return ElementType(element) == null && IsSerializable(element);
            // Fields holding a UnityEngine.Object are left out here, while Unity's JsonUtility
            // writes them as an object holding the instanceID.
            return (t.IsClass || t.IsValueType) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                   && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>The element type of an array or List&lt;T&gt;, else null.</summary>
        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static object NewInstance(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);

        static void WriteObject(Utf8JsonWriter writer, object obj)
        {
            if (obj is ISerializationCallbackReceiver receiver) receiver.OnBeforeSerialize();
            writer.WriteStartObject();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                writer.WritePropertyName(f.Name);
                WriteValue(writer, f.GetValue(obj), f.FieldType);
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, Type t)
        {
            if (t == typeof(string)) writer.WriteStringValue((string)value ?? "");
            else if (t == typeof(bool)) writer.WriteBooleanValue((bool)value);
            else if (t.IsEnum) writer.WriteNumberValue(Convert.ToInt64(value));
            else if (t == typeof(float)) writer.WriteNumberValue((float)value);
            else if (t == typeof(double)) writer.WriteNumberValue((double)value);
            else if (t == typeof(ulong)) writer.WriteNumberValue((ulong)value);
            else if (t == typeof(char)) writer.WriteNumberValue((char)value);
            else if (t.IsPrimitive) writer.WriteNumberValue(Convert.ToInt64(value));
            else if (ElementType(t) is Type element)
            {
                writer.WriteStartArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value) WriteValue(writer, item, element);
                writer.WriteEndArray();
            }
            else WriteObject(writer, value ?? NewInstance(t)); // Unity has no null for nested classes
        }

        static object ReadObject(JsonObject json, Type type)
        {
            object obj = NewInstance(type);
            foreach (FieldInfo f in SerializedFields(type))
                if (json.TryGetPropertyValue(f.Name, out JsonNode node))
                    f.SetValue(obj, ReadValue(node, f.FieldType, f.GetValue(obj)));
            if (obj is ISerializationCallbackReceiver receiver) receiver.OnAfterDeserialize();
            return obj;
        }

        /// <summary>The value of a JSON node as type t; a null or mismatched node keeps the current value.</summary>
        static object ReadValue(JsonNode node, Type t, object current)
        {
            if (node == null) return current;
            JsonValueKind kind = node.GetValueKind();
            if (t == typeof(string)) return kind == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
            if (t == typeof(bool)) return kind == JsonValueKind.True || kind == JsonValueKind.False ? node.GetValue<bool>() : current;
            if (t.IsEnum) return kind == JsonValueKind.Number ? Enum.ToObject(t, node.GetValue<long>()) : current;
            if (t.IsPrimitive)
            {
                if (kind != JsonValueKind.Number) return current;
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(node.GetValue<double>(), t, CultureInfo.InvariantCulture);
                if (t == typeof(char)) return (char)node.GetValue<int>();
                return Convert.ChangeType(node.GetValue<decimal>(), t, CultureInfo.InvariantCulture);
            }
            if (ElementType(t) is Type element)
            {
                if (node is not JsonArray array) return current;
                IList list = t.IsArray ? Array.CreateInstance(element, array.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < array.Count; i++)
                {
                    object item = ReadValue(array[i], element, element.IsValueType ? Activator.CreateInstance(element) : null);
                    if (t.IsArray) list[i] = item; else list.Add(item);
                }
                return list;
            }
            return node is JsonObject obj ? ReadObject(obj, t) : current;
        }
    }
}
