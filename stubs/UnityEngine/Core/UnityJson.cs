// Stand-in for the Unity engine: Newtonsoft settings that read/write fields the way Unity's serializer sees them (fields only).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class UnityJson
    {
        sealed class FieldsOnlyResolver : DefaultContractResolver
        {
            // Under an Odin-serialized asset the plain objects it holds are read by Odin's rules too.
            readonly bool odinGraph;

            public FieldsOnlyResolver(bool odinGraph = false) => this.odinGraph = odinGraph;

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                if (SerializedFields.IsEngineType(objectType) && objectType.IsValueType)
                {
                    foreach (FieldInfo f in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        members.Add(f);
                    }
                    return members;
                }
                members.AddRange(SerializedFields.Of(objectType, odinGraph));
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                if (member is FieldInfo f)
                {
                    Type element = f.FieldType.IsArray ? f.FieldType.GetElementType()
                        : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
                    if (typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        p.Converter = new ObjectReferenceConverter();
                    }
                    else if (element != null && typeof(Object).IsAssignableFrom(element))
                    {
                        p.ItemConverter = new ObjectReferenceConverter();
                    }
                }
                return p;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                JsonContract contract = base.CreateContract(objectType);
                if (contract is JsonObjectContract oc && oc.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                {
                    oc.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                }
                return contract;
            }
        }

        // An engine object field holds a Resources path in the JSON (loaded on read); written as null.
        sealed class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String)
                {
                    return Resources.Load((string)reader.Value, objectType);
                }
                // A sub-asset written inside its asset (a graph's nodes); "$type" names it where the field's type is abstract.
                if (reader.TokenType == JsonToken.StartObject && typeof(ScriptableObject).IsAssignableFrom(objectType))
                {
                    JObject json = JObject.Load(reader);
                    JToken typeName = json["$type"];
                    json.Remove("$type");
                    ScriptableObject so = ScriptableObject.CreateUnawakened(typeName == null ? objectType : Type.GetType((string)typeName, true));
                    serializer.Populate(json.CreateReader(), so);
                    so.SendCreated();
                    return so;
                }
                reader.Skip();
                return null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Writes every engine object reference as null, unlike Unity's JsonUtility, which
                // writes the object's instance ID.
                writer.WriteNull();
            }
        }

        public static readonly JsonSerializerSettings Settings = Create(false);
        public static readonly JsonSerializerSettings OdinSettings = Create(true);

        /// <summary>
        /// Both settings use TypeNameHandling.Auto, so ToJson can write a "$type" member where a
        /// field's runtime type differs from its declared type, which Unity's JsonUtility never
        /// writes.
        /// </summary>
        static JsonSerializerSettings Create(bool odinGraph) => new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnlyResolver(odinGraph),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            // Odin-serialized assets keep the runtime type of an abstract field in "$type".
            TypeNameHandling = TypeNameHandling.Auto
        };
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, UnityJson.Settings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            return JsonConvert.DeserializeObject(json, type, UnityJson.Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
            {
                return;
            }
            JsonConvert.PopulateObject(json, objectToOverwrite, UnityJson.Settings);
        }
    }
}
