/*
 * Extensions for XML: turning objects into XML text and back with XmlSerializer, reading attribute
 * values from nodes, walking child nodes, and wrapping text in a CDATA section. Both deserializers
 * feed text through a StringReader and return null on failure instead of throwing.
 */
using System.Xml;

namespace Clarity.Framework.Extensions
{
    public static class XmlExtension
    {
        #region 序列化与反序列化
        /// <summary>
        /// XML序列化
        /// </summary>
        public static string XmlSerialize<T>(this T obj)
        {
            using (var sw = new System.IO.StringWriter())
            {
                // The serializer is built for the static type T, not the runtime type of obj.
                var ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
                ser.Serialize(sw, obj);
                // Closing the StringWriter keeps its buffered text, so ToString still returns the
                // serialized document.
                sw.Close();
                return sw.ToString();
            }
        }

        /// <summary>
        /// XML反序列化
        /// </summary>
        public static T XmlDeserializer<T>(this string xmlString) where T : class
        {
            // Any exception, such as malformed XML or a root element that does not fit T, is
            // swallowed and null is returned.
            try
            {
                using (System.IO.StringReader sr = new System.IO.StringReader(xmlString))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                    return serializer.Deserialize(sr) as T;
                }
            }
            catch
            {
            }
            return default(T);
        }

        /// <summary>
        /// XML反序列化
        /// </summary>
        public static T XmlDeserializer<T>(this System.Xml.XmlNode xml) where T : class
        {
            try
            {
                // OuterXml includes the node's own tag, so the node itself becomes the root
                // element that is deserialized.
                using (System.IO.StringReader sr = new System.IO.StringReader(xml.OuterXml))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                    return serializer.Deserialize(sr) as T;
                }
            }
            catch
            { }
            return default(T);
        }

        /// <summary>
        /// 获取属性
        /// </summary>
        public static T GetAttributeValue<T>(this XmlNode node, string name, T defaultValue) where T : class
        {

            // A node without attributes leaves defaultValue untouched.
            if(node.Attributes!=null)
            foreach (XmlAttribute attribute in node.Attributes)
            {
                // Only the attribute called name is copied onto the property of that name on
                // defaultValue; the passed object is changed in place and returned.
                if (attribute.Name == name) defaultValue.SetProperty(attribute.Name, attribute.Value);
            }

            return defaultValue;
        }
        /// <summary>
        /// 获取属性
        /// </summary>
        public static string GetAttributeValue(this XmlNode node, string name)
        {
            if (node.Attributes == null) return string.Empty;
            // A missing attribute yields an empty string, never null.
            return node.Attributes?[name]?.Value??string.Empty;
        }
        /// <summary>
        /// 遍历子节点
        /// </summary>
        public static void EachChildren(this XmlNode node, string path, Action<XmlNode> action)
        {
            if (action == null) return;
            // An empty path visits the direct children; otherwise path is an XPath expression
            // evaluated relative to node.
            XmlNodeList xmlNodes =string.IsNullOrEmpty(path)? node.ChildNodes : node.SelectNodes(path);
            if(xmlNodes == null) return;    
            foreach (XmlNode xmlNode in xmlNodes)
            {
                action(xmlNode);
            }
        }
        #endregion

        /// <summary>
        /// CDATA格式
        /// </summary>
        public static string ToCDATA(this string value)
        {
            // Null or empty input is returned unchanged instead of producing an empty CDATA
            // section.
            if(string.IsNullOrEmpty(value)) return value;
            return "<![CDATA["+value+"]]>";
        }
    }
}
