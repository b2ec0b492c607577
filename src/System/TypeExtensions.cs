  /*
   * Provides extension helpers: a test for value types that are neither primitive nor enum, and
   * XML node lookups that return a caller-given fallback when the node, its attribute collection
   * or the attribute is absent.
   */
  using System;
  namespace System
  {
  public static class TypeExtensions
  {
  public static bool IsStruct(this Type type)
    {
  if (type == null) return false;
  // Primitives like int and enums are value types too, so both are excluded; decimal or a user
  // struct still returns true.
  return type.IsValueType && !type.IsPrimitive && !type.IsEnum;
    }
    } // end of class TypeExtensions
  }
  namespace System.Xml
  {
  public static class XmlNodeExtensions
  {
    public static string AttributeValue(this XmlNode source, string name, string fallbackValue)
    {
      if (source == null || source.Attributes == null) return fallbackValue;
      return source.Attributes[name] != null ? source.Attributes[name].Value : fallbackValue;
    }
    public static string AttributeValueLocal(this XmlNode source, string localName, string fallbackValue)
    {
      if (source == null || source.Attributes == null) return (fallbackValue);
      foreach(System.Xml.XmlAttribute attribute in source.Attributes)
      {
        // LocalName ignores any namespace prefix, and the first matching attribute wins.
        if (attribute.LocalName == localName) return(attribute.Value);
      }
      return(fallbackValue);
    }
    public static System.Xml.XmlNode FirstChildOfTypeName(this System.Xml.XmlNode source, string typeName)
    {
      // Compares the full Name, prefix included, and checks direct children only.
      foreach(System.Xml.XmlNode childNode in source.ChildNodes)
        if (childNode.Name == typeName) return(childNode);
      return null;
    }
  }
  } // end of XmlNodeExtensions
