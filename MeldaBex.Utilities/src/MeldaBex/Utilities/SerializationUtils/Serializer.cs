using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MeldaBex.Utilities.SerializationUtils
{
  public static class Serializer
  {
    public static void SerializeXml(object obj, string filePath)
    {
      SerializeXMLToFile(obj, filePath, new XmlSerializer(obj.GetType()));
    }

    public static void SerializeXMLToFile(object obj, string filePath, XmlSerializer serializer)
    {
      using (StreamWriter writer = new StreamWriter(filePath))
      {
        serializer.Serialize(writer, obj);
      }
    }

    public static string SerializeXmlToString(object obj, XmlSerializer serializer)
    {
      using (StringWriter writer = new StringWriter())
      {
        serializer.Serialize(writer, obj);
        return writer.ToString();
      }
    }

    public static object DeserializeXml(string xml, Type type)
    {
      using (StringReader reader = new StringReader(xml))
      {
        return new XmlSerializer(type).Deserialize(reader);
      }
    }

    /// <summary>
    /// Null when the file is missing or does not hold the type, unless throwOnError is set.
    /// </summary>
    public static object DeserializeXml(Type type, string filePath, bool throwOnError)
    {
      return DeserializeXml(type, filePath, throwOnError, false);
    }

    /// <summary>
    /// With useCanDeserializeToCheck the root element is checked first and a file of another type
    /// gives null.
    /// </summary>
    public static object DeserializeXml(Type type, string filePath, bool throwOnError, bool useCanDeserializeToCheck)
    {
      try
      {
        if (!InputOutputUtilities.FileExists(filePath))
        {
          return null;
        }
        XmlSerializer serializer = new XmlSerializer(type);
        using (XmlReader reader = XmlReader.Create(filePath))
        {
          if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
          {
            return null;
          }
          return serializer.Deserialize(reader);
        }
      }
      catch
      {
        if (throwOnError)
        {
          throw;
        }
        return null;
      }
    }

    /// <summary>The object as an XML string.</summary>
    public static string SerializeXml(object obj)
    {
      return SerializeXmlToString(obj, new XmlSerializer(obj.GetType()));
    }
  }
}
