/*
 * Persistence helpers in two families. The binary methods run BinaryFormatter against files,
 * Resources TextAssets or byte arrays. The XML methods use XmlSerializer, reading through
 * SafeReaderSettings. Failures are handled differently: SaveToFile logs and rethrows, LoadFromFile
 * and LoadFromAsset log and return null, and the rest let exceptions propagate. A dictionary is
 * stored as an Items array of key/value attribute pairs, each holding a nested XML document
 * string.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.CodeBase.Common.Serialization
{
  public static class Serializer
  {
    public static void SaveToFile<T>(T toSave, string fileName) where T: class
    {
      Stream stream = null;
      try
      {
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        // FileMode.Create truncates an existing file; FileShare.None stops other handles opening
        // it during the write.
        stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
        formatter.Serialize(stream, toSave);
      }
      catch (System.Exception e)
      {
        Debug.Log(e.Message);
        throw;
      }
      finally
      {
        if (stream != null) 
          stream.Close();
      }
    }

    public static T LoadFromFile<T>(string fileName) where T: class
    {
      // A missing file returns null without logging, the same result as a failed deserialization.
      if (string.IsNullOrEmpty(fileName) || File.Exists(fileName) == false)
        return null;

      Stream stream = null;
      T result = null;
      try
      {
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
        // A failed cast to T is also caught here, logged, and leaves result null.
        result = (T) formatter.Deserialize(stream);
      }
      catch (System.Exception e)
      {
        Debug.Log(e.Message);
      }
      finally
      {
        if (stream != null) 
          stream.Close();
      }

      return result;
    }
    
    public static T LoadFromAsset<T>(string assetName) where T: class
    {
      if (string.IsNullOrEmpty(assetName))
        return null;

      Stream stream = null;
      T result = null;
      try
      {
        // If the asset is missing or not a TextAsset, file is null and reading bytes throws; the
        // catch logs it and null is returned.
        var file = Resources.Load(assetName) as TextAsset;
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        stream = new MemoryStream(file.bytes);
        result = (T) formatter.Deserialize(stream);
      }
      catch (System.Exception e)
      {
        Debug.Log(e.Message);
      }
      finally
      {
        if (stream != null) 
          stream.Close();
      }

      return result;
    }

    /// <summary>
    /// An extension method, so any reference object can call obj.SerializeToBinary().
    /// </summary>
    public static byte[] SerializeToBinary<T>(this T toSerialize) where T: class
    {
      var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ();
      using (var ms = new MemoryStream ())
      {
        bf.Serialize (ms, toSerialize);
        return ms.ToArray ();
      }
    }

    public static T Deserialize<T>(this byte[] bytes) where T: class
    {
      if (bytes == null)
        return null;

      var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ();
      using (var ms = new MemoryStream (bytes))
        return bf.Deserialize (ms) as T;
    }

    public static void SerializeToXml<T>(T toSerialize, string filePath)
    {
      var serializer = new XmlSerializer(typeof(T));
      // FileMode.Create overwrites any existing file at filePath.
      using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
        serializer.Serialize(fs, toSerialize);
    }

    public static string SerializeToXmlString<T>(T toSerialize)
    {
      var serializer = new XmlSerializer(typeof(T));
      using (var sw = new StringWriter())
      {
        serializer.Serialize(sw, toSerialize);
        return sw.ToString();
      }
    }
    public static T DeserializeXml<T>(string filePath)
    {
      var serializer = new XmlSerializer(typeof(T));
      using (var fs = new FileStream(filePath, FileMode.Open))
      using (var reader = XmlReader.Create(fs, SafeReaderSettings()))
        return (T) serializer.Deserialize(reader);
    }

    public static T DeserializeXmlFromText<T>(string text)
    {
      var serializer = new XmlSerializer(typeof(T));
      using (var sr = new StringReader(text))
      using (var reader = XmlReader.Create(sr, SafeReaderSettings()))
        return (T) serializer.Deserialize(reader);
    }

    public static T DeserializeXmlFromAsset<T>(string assetName)
    {
      // A missing or non-text asset returns default(T) rather than throwing.
      var textAsset = Resources.Load(assetName) as TextAsset;
      if (textAsset != null)
        return DeserializeXmlFromText<T>(textAsset.text);

      return default(T);
    }

    public static string SerializeDictToXML<TKey, TValue>(IDictionary<TKey, TValue> dict)
    {
      XmlSerializer xmlSer = new XmlSerializer(typeof(DictXMLItem[]), new XmlRootAttribute() {ElementName = "Items"});
      using (var sw = new StringWriter())
      {
        // Each key and value is serialized separately into a complete XML string and stored as an
        // attribute, which the outer serializer escapes.
        xmlSer.Serialize(sw, dict.Select(kv => new DictXMLItem() { key = Serializer.SerializeToXmlString(kv.Key), value = Serializer.SerializeToXmlString(kv.Value) }).ToArray());
        return sw.ToString();
      }
    }

    public static Dictionary<TKey, TValue> DeserializeDictFromXML<TKey, TValue>(string xml)
    {
      XmlSerializer xmlSer = new XmlSerializer(typeof(DictXMLItem[]), new XmlRootAttribute() {ElementName = "Items"});
    
      using (StringReader reader = new StringReader(xml))
      using (var xmlReader = XmlReader.Create(reader, SafeReaderSettings()))
      {
        // ToDictionary throws if two items deserialize to equal keys.
        return ((DictXMLItem[]) xmlSer.Deserialize(xmlReader)).ToDictionary(i => DeserializeXmlFromText<TKey>(i.key),
          i => DeserializeXmlFromText<TValue>(i.value));
      }
    }

    /// <summary>
    /// DTDs are prohibited, so a document containing one raises an XmlException, and with no
    /// resolver external resources are not fetched.
    /// </summary>
    private static XmlReaderSettings SafeReaderSettings() =>
      new XmlReaderSettings {DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null};
  }

  /// <summary>
  /// One entry of the dictionary XML form; both fields are written as attributes.
  /// </summary>
  public class DictXMLItem
  {
    [XmlAttribute]
    public string key;
    [XmlAttribute]
    public string value;
  }
}
