/*
 * Wraps Odin's SerializationUtility in extension methods, always using the binary format. The
 * overloads with a reference list keep UnityEngine.Object references out of the bytes, and the
 * same list must be supplied when deserializing. OdinClone round-trips a value through both to
 * produce a deep copy, feeding the captured references back in.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

namespace Common.Serialization
{
    public static class OdinSerializer
    {
        public static byte[] OdinSerialize(this object obj, out List<UnityEngine.Object> unityReferences) =>
            SerializationUtility.SerializeValue(obj, DataFormat.Binary, out unityReferences);

        public static byte[] OdinSerialize(this object obj) =>
            SerializationUtility.SerializeValue(obj, DataFormat.Binary);


        public static T OdinDeserialize<T>(this byte[] bytes, List<UnityEngine.Object> unityReferences) =>
            SerializationUtility.DeserializeValue<T>(bytes, DataFormat.Binary, unityReferences);

        public static T OdinDeserialize<T>(this byte[] bytes) =>
            SerializationUtility.DeserializeValue<T>(bytes, DataFormat.Binary);

        public static T OdinClone<T>(this T obj) => OdinDeserialize<T>(OdinSerialize(obj, out var unityReferences), unityReferences);
    }
}
