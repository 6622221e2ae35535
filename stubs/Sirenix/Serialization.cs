// Working replacement of Odin Serializer (Sirenix.Serialization), written from the calls in src/: JSON through Newtonsoft.Json, engine objects kept in a side list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Sirenix.Serialization
{
    public enum DataFormat
    {
        Binary,
        JSON,
        Nodes
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute
    {
    }

    /// <summary>
    /// Both formats write the UTF-8 bytes of a JSON document. Runtime types are kept ($type where the
    /// declared type differs), shared references and cycles are kept ($id/$ref), and engine objects
    /// are written as an index into the reference list (null when no list is given).
    /// </summary>
    public static class SerializationUtility
    {
        private static readonly FieldContractResolver Resolver = new FieldContractResolver();

        public static byte[] SerializeValue<T>(T value, DataFormat format) =>
            Serialize(value, typeof(T), null);

        public static byte[] SerializeValue<T>(T value, DataFormat format, out List<UnityEngine.Object> unityObjects)
        {
            unityObjects = new List<UnityEngine.Object>();
            return Serialize(value, typeof(T), unityObjects);
        }

        /// <summary>
        /// Reads only the JSON form written here; bytes produced by Odin itself in its binary
        /// format will not parse.
        /// </summary>
        public static T DeserializeValue<T>(byte[] bytes, DataFormat format, List<UnityEngine.Object> referencedUnityObjects = null)
        {
            if (bytes == null || bytes.Length == 0)
                return default;

            JsonSerializer serializer = CreateSerializer(referencedUnityObjects);
            using (var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(bytes))))
                return serializer.Deserialize<T>(reader);
        }

        private static byte[] Serialize(object value, Type declaredType, List<UnityEngine.Object> unityObjects)
        {
            JsonSerializer serializer = CreateSerializer(unityObjects);
            var text = new StringWriter();
            using (var writer = new JsonTextWriter(text))
                serializer.Serialize(writer, value, declaredType);
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private static JsonSerializer CreateSerializer(List<UnityEngine.Object> unityObjects)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = Resolver,
                TypeNameHandling = TypeNameHandling.Auto,
                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                FloatParseHandling = FloatParseHandling.Double,
                MaxDepth = null
            };
            settings.Converters.Add(new UnityObjectConverter(unityObjects));
            settings.Converters.Add(new ComplexKeyDictionaryConverter(Resolver));
            return JsonSerializer.Create(settings);
        }
    }

    /// <summary>
    /// Odin's rule: instance fields (readonly too) that are public or marked [SerializeField] or
    /// [OdinSerialize], minus [NonSerialized] ones unless they are [OdinSerialize]; no properties,
    /// no delegates. Types without a parameterless constructor are created uninitialised.
    /// </summary>
    internal class FieldContractResolver : DefaultContractResolver
    {
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(objectType);

            if (!objectType.IsValueType && !objectType.IsAbstract && !objectType.IsInterface &&
                objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
            }

            if (typeof(UnityEngine.ISerializationCallbackReceiver).IsAssignableFrom(objectType))
            {
                contract.OnSerializingCallbacks.Add((o, context) => ((UnityEngine.ISerializationCallbackReceiver)o).OnBeforeSerialize());
                contract.OnDeserializedCallbacks.Add((o, context) => ((UnityEngine.ISerializationCallbackReceiver)o).OnAfterDeserialize());
            }

            return contract;
        }

        /// <summary>
        /// Properties are never looked at, so an auto-property marked [OdinSerialize] is left out
        /// here, while Odin would save it.
        /// </summary>
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var properties = new List<JsonProperty>();
            var names = new HashSet<string>();

            // Most derived first, so a hidden base field gets the qualified name.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field))
                        continue;

                    JsonProperty property = CreateProperty(field, memberSerialization);
                    property.PropertyName = names.Add(field.Name) ? field.Name : t.Name + "." + field.Name;
                    names.Add(property.PropertyName);
                    property.Readable = true;
                    property.Writable = true;
                    property.Ignored = false;
                    property.ValueProvider = new ReflectionValueProvider(field);
                    properties.Add(property);
                }
            }

            return properties;
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                return false;

            bool odin = field.IsDefined(typeof(OdinSerializeAttribute), true);
            if (field.IsDefined(typeof(NonSerializedAttribute), false) && !odin)
                return false;

            return field.IsPublic || odin || field.IsDefined(typeof(UnityEngine.SerializeField), true);
        }
    }

    /// <summary>
    /// Writes an engine object as its index in the reference list, or null when there is no list.
    /// </summary>
    internal class UnityObjectConverter : JsonConverter
    {
        private readonly List<UnityEngine.Object> _references;

        public UnityObjectConverter(List<UnityEngine.Object> references)
        {
            _references = references;
        }

        public override bool CanConvert(Type objectType) =>
            typeof(UnityEngine.Object).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null || _references == null)
            {
                writer.WriteNull();
                return;
            }

            int index = _references.FindIndex(x => ReferenceEquals(x, value));
            if (index < 0)
            {
                index = _references.Count;
                _references.Add((UnityEngine.Object)value);
            }

            writer.WriteValue(index);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType != JsonToken.Integer || _references == null)
                return null;

            int index = Convert.ToInt32(reader.Value);
            UnityEngine.Object found = index < _references.Count ? _references[index] : null;
            return objectType.IsInstanceOfType(found) ? found : null;
        }
    }

    /// <summary>
    /// Dictionaries whose keys are not written as plain strings (classes, structs) become a list of
    /// [key, value] pairs.
    /// </summary>
    internal class ComplexKeyDictionaryConverter : JsonConverter
    {
        private readonly IContractResolver _resolver;

        public ComplexKeyDictionaryConverter(IContractResolver resolver)
        {
            _resolver = resolver;
        }

        public override bool CanConvert(Type objectType)
        {
            Type[] args = DictionaryArguments(objectType);
            if (args == null)
                return false;

            JsonContract keyContract = _resolver.ResolveContract(args[0]);
            return !(keyContract is JsonPrimitiveContract) && !(keyContract is JsonStringContract);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Type[] args = DictionaryArguments(value.GetType());
            writer.WriteStartArray();
            foreach (object pair in (System.Collections.IEnumerable)value)
            {
                Type pairType = pair.GetType();
                writer.WriteStartArray();
                serializer.Serialize(writer, pairType.GetProperty("Key").GetValue(pair), args[0]);
                serializer.Serialize(writer, pairType.GetProperty("Value").GetValue(pair), args[1]);
                writer.WriteEndArray();
            }
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            Type[] args = DictionaryArguments(objectType);
            Type concrete = objectType.IsInterface || objectType.IsAbstract
                ? typeof(Dictionary<,>).MakeGenericType(args)
                : objectType;
            object dictionary = Activator.CreateInstance(concrete, true);
            MethodInfo add = typeof(IDictionary<,>).MakeGenericType(args).GetMethod("Add");

            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                reader.Read();
                object key = serializer.Deserialize(reader, args[0]);
                reader.Read();
                object entry = serializer.Deserialize(reader, args[1]);
                reader.Read();
                add.Invoke(dictionary, new[] { key, entry });
            }

            return dictionary;
        }

        private static Type[] DictionaryArguments(Type type)
        {
            Type dictionary = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            return dictionary?.GetGenericArguments();
        }
    }
}
