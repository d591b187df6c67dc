/*
 * Converts between XML text and objects and offers small XmlDocument lookups. The SerializeXml
 * overloads write through an indented XmlWriter into a MemoryStream, then read the bytes back as a
 * string in the chosen encoding. The node and node-list forms wrap copies of the nodes in a new
 * root element, while the object form runs XmlSerializer on the runtime type. Every DeserializeXml
 * overload ends in the string-and-Type form, which reuses cached serializers. The parsing and
 * lookup methods catch exceptions and return null or an empty string.
 */
using Clarity.Framework.Extensions;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Clarity.Framework.Helper
{
    public static class XmlHelper
    {
        /// <summary>
        /// Shared by all threads; the concurrent dictionary lets parallel calls read and add
        /// entries without extra locking, keeping one serializer per key.
        /// </summary>
        static readonly System.Collections.Concurrent.ConcurrentDictionary<(Type type, string root, bool isDeserializeAttribute), XmlSerializer> serializers = new();

        /// <summary>
        /// XmlDocument序列化为Xml字符串
        /// </summary>
        /// <param name="source">XmlDocument对象</param>
        /// <param name="root">根节点名</param>
        /// <param name="encoding">字符编码，默认UTF8</param>
        /// <param name="omitXmlDeclaration">不包含<?xml version="1.0" encoding="utf-8"?>，默认false</param>
        /// <returns>Xml字符串</returns>
        public static string SerializeXml(this XmlNode source, string root = "xml", Encoding encoding = null, bool omitXmlDeclaration = false)
        {
            var result = "";
            // A null encoding means UTF-8, used both for writing and for reading the result back.
            encoding = encoding ?? Encoding.UTF8;
            using (var ms = new MemoryStream())
            {
                // The declaration, unless omitted, names this encoding, and lines break with the
                // platform's newline.
                var settings = new XmlWriterSettings() { Indent = true, NewLineChars = Environment.NewLine, Encoding = encoding, OmitXmlDeclaration = omitXmlDeclaration };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    // The wrapper element has no namespace; with defaults the output looks like
                    // "<xml>...</xml>".
                    writer.WriteStartElement(root, string.Empty);
                    // A null node yields just the empty wrapper, e.g. "<xml />" after any
                    // declaration.
                    if (source != null)
                    {
                        // The node is re-read from its OuterXml text and copied into the writer
                        // together with its attributes. A document's XML declaration is skipped,
                        // since it cannot stand inside the root element.
                        using (var msi = new MemoryStream(encoding.GetBytes(source.OuterXml)))
                        {
                            using var reader = XmlReader.Create(msi);
                            reader.MoveToContent();
                            // Passing true also copies attributes that have default values.
                            writer.WriteNode(reader, true);
                        }
                    }
                    writer.WriteEndElement();
                    // Closing flushes buffered output into ms; reading before this could miss the
                    // end of the document.
                    writer.Close();
                }
                // Rewinds so the reader starts at the first written byte rather than at the end.
                ms.Position = 0;
                // The StreamReader detects a byte-order mark written by the writer and leaves it
                // out of the string.
                using (var sr = new StreamReader(ms, encoding))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }
        /// <summary>
        /// XmlNodeList序列化为Xml字符串
        /// </summary>
        /// <param name="source">XmlNodeList对象</param>
        /// <param name="root">根节点名</param>
        /// <param name="encoding">字符编码，默认UTF8</param>
        /// <param name="omitXmlDeclaration">不包含<?xml version="1.0" encoding="utf-8"?>，默认false</param>
        /// <returns>Xml字符串</returns>
        public static string SerializeXml(this XmlNodeList source, string root = "xml", Encoding encoding = null, bool omitXmlDeclaration = false)
        {
            var result = "";
            encoding = encoding ?? Encoding.UTF8;
            using (var ms = new MemoryStream())
            {
                var settings = new XmlWriterSettings() { Indent = true, NewLineChars = Environment.NewLine, Encoding = encoding, OmitXmlDeclaration = omitXmlDeclaration };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    writer.WriteStartElement(root, string.Empty);
                    if (source != null)
                    {
                        // Each node is parsed on its own from its OuterXml, and the copies are
                        // appended in list order inside the wrapper.
                        foreach (XmlNode node in source)
                        {
                            using (var msi = new MemoryStream(encoding.GetBytes(node.OuterXml)))
                            {
                                // Without MoveToContent the reader starts in its initial state,
                                // and WriteNode copies all the content parsed from the node's
                                // text.
                                writer.WriteNode(XmlReader.Create(msi), true);
                            }
                        }
                    }
                    writer.WriteEndElement();
                    writer.Close();
                }
                ms.Position = 0;
                using (var sr = new StreamReader(ms, encoding))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }
        /// <summary>
        /// Entity序列化为Xml字符串
        /// </summary>
        /// <param name="source">Entity对象</param>
        /// <param name="encoding">字符编码，默认UTF8</param>
        /// <param name="omitXmlDeclaration">不包含<?xml version="1.0" encoding="utf-8"?>，默认false</param>
        /// <param name="removeXmlns">是否移除命名空间声明，默认true</param>
        /// <returns>Xml字符串</returns>
        public static string SerializeXml(this object source, Encoding encoding = null, bool omitXmlDeclaration = false, bool removeXmlns = true)
        {
            var result = "";
            encoding = encoding ?? Encoding.UTF8;
            using (var ms = new MemoryStream())
            {
                // Uses the runtime type, so a derived object serializes with its own members; a
                // null source throws at GetType.
                var serializer = new XmlSerializer(source.GetType());
                var settings = new XmlWriterSettings() { Indent = true, NewLineChars = Environment.NewLine, Encoding = encoding, OmitXmlDeclaration = omitXmlDeclaration };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    if (removeXmlns)
                    {
                        XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace keeps the serializer
                        // from adding its default xsi and xsd declarations to the root.
                        xmlns.Add(string.Empty, string.Empty);
                        serializer.Serialize(writer, source, xmlns);
                    }
                    else
                    {
                        serializer.Serialize(writer, source);
                    }
                    writer.Close();
                }
                ms.Position = 0;
                using (var sr = new StreamReader(ms, encoding))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }
        /// <summary>
        /// 反序列化Xml
        /// </summary>
        /// <param name="xml">xml字符串</param>
        /// <param name="type">类型</param>
        /// <param name="root">根节点名，默认type名</param>
        /// <param name="isDeserializeAttribute">是否反序列化特性信息，使用XmlAttribute声明的属性</param>
        /// <returns></returns>
        public static object DeserializeXml(string xml, Type type, string root = null, bool isDeserializeAttribute = true)
        {
            try
            {
                // A null string becomes empty, which fails to deserialize and lands in the catch,
                // returning null.
                using (var sr = new StringReader(xml ?? ""))
                {
                    // The root element name defaults to the type's name, so XML whose root differs
                    // needs an explicit root. A serializer made with a root generates code that is
                    // never unloaded, so one is kept for each type, root and attribute choice.
                    var serializer = serializers.GetOrAdd((type, root ?? type.Name, isDeserializeAttribute), key =>
                    {
                        // The key's root name always becomes the expected root element, even when
                        // it equals the type name.
                        var created = new XmlSerializer(key.type, new XmlRootAttribute(key.root));
                        if (key.isDeserializeAttribute)
                        {
                            // The handler is attached once, when the cached serializer is made, so
                            // every later call with the same key shares it.
                            created.UnknownAttribute += (s, e) =>
                            {
                                // Attributes the serializer did not map are matched by exact,
                                // case-sensitive property name on the object being filled.
                                // Example: <Item Id="5"> with an int property Id that has no
                                // XmlAttribute sets Id to 5.
                                var xmlAttributeName = e.ObjectBeingDeserialized?.GetType().GetProperty(e.Attr.Name);
                                if (xmlAttributeName != null)
                                {
                                    // Convert.ChangeType parses with the current culture; a value
                                    // that cannot be converted throws inside Deserialize and the
                                    // method returns null.
                                    xmlAttributeName.SetValue(e.ObjectBeingDeserialized, Convert.ChangeType(e.Attr.Value, xmlAttributeName.PropertyType), null);
                                }
                            };
                        }
                        return created;
                    });
                    // Any failure, such as malformed XML or a root element that does not match, is
                    // caught below.
                    return serializer.Deserialize(sr);
                }
            }
            catch
            {
                // Callers cannot tell malformed XML from a wrong root name; both give null.
                return null;
            }
        }
        /// <summary>
        /// 反序列化Xml
        /// </summary>
        /// <param name="xml">xml字符串</param>
        /// <param name="root">根节点名，默认type名</param>
        /// <param name="isDeserializeAttribute">是否反序列化特性信息，使用XmlAttribute声明的属性[需要有默认构造函数，且重载为可转换类型属性的set方法]</param>
        /// <returns></returns>
        public static T DeserializeXml<T>(string xml, string root = null, bool isDeserializeAttribute = true)
        {
            // For reference types a failed parse comes back as null, and the cast passes it
            // through.
            return (T)DeserializeXml(xml, typeof(T), root, isDeserializeAttribute);
        }
        /// <summary>
        /// 反序列化Xml
        /// </summary>
        /// <param name="xml">xml字符串</param>
        /// <param name="type">类型</param>
        /// <param name="root">根节点名，默认type名</param>
        /// <param name="isDeserializeAttribute">是否反序列化特性信息，使用XmlAttribute声明的属性</param>
        /// <returns></returns>
        public static object DeserializeXml(this XmlNode xml, Type type, string root = null, bool isDeserializeAttribute = true)
        {
            try
            {
                // The node's OuterXml, including its own element, is what gets parsed, so that
                // element's name must match root or the type name.
                return DeserializeXml(xml?.OuterXml ?? "", type, root, isDeserializeAttribute);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 反序列化Xml
        /// </summary>
        /// <param name="xml">xml字符串</param>
        /// <param name="root">根节点名，默认type名</param>
        /// <param name="isDeserializeAttribute">是否反序列化特性信息，使用XmlAttribute声明的属性[需要有默认构造函数，且重载为可转换类型属性的set方法]</param>
        /// <returns></returns>
        public static T DeserializeXml<T>(this XmlNode xml, string root = null, bool isDeserializeAttribute = true)
        {
            // Goes through the XmlNode overload, so the same null-on-failure rules apply.
            return (T)DeserializeXml(xml, typeof(T), root, isDeserializeAttribute);
        }
        /// <summary>
        /// 反序列化Xml
        /// </summary>
        /// <param name="xml">xml字符串</param>
        /// <param name="type">类型</param>
        /// <param name="root">根节点名，默认type名</param>
        /// <param name="isDeserializeAttribute">是否反序列化特性信息，使用XmlAttribute声明的属性</param>
        /// <returns></returns>
        public static IList<object> DeserializeXml(this XmlNodeList xml, Type type, string root = null, bool isDeserializeAttribute = true)
        {
            try
            {
                // A null list gives null, not an empty list.
                if (xml != null)
                {
                    var list = new List<object>();
                    foreach (XmlNode node in xml)
                    {
                        // Each node is deserialized on its own with the same type and root; a node
                        // that fails yields null from DeserializeXml before being passed to
                        // AddNotNull.
                        list.AddNotNull(DeserializeXml(node, type, root, isDeserializeAttribute));
                    }
                    return list;
                }
                // Distinguishes a missing list from one whose nodes all failed.
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 反序列化Xml
        /// </summary>
        /// <param name="xml">xml字符串</param>
        /// <param name="type">类型</param>
        /// <param name="root">根节点名，默认type名</param>
        /// <param name="isDeserializeAttribute">是否反序列化特性信息，使用XmlAttribute声明的属性</param>
        /// <returns></returns>
        public static IList<T> DeserializeXml<T>(this XmlNodeList xml, string root = null, bool isDeserializeAttribute = true)
        {
            try
            {
                if (xml != null)
                {
                    var list = new List<T>();
                    foreach (XmlNode node in xml)
                    {
                        // Uses the generic node overload, so each result is cast to T before being
                        // added.
                        list.AddNotNull(DeserializeXml<T>(node, root, isDeserializeAttribute));
                    }
                    return list;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
		/// 根据xpath表达式检索xml文档,返回XmlNode
		/// </summary>
		/// <param name="xml">xml文档</param>
		/// <param name="xpath">xpath表达式</param>
		/// <returns>符合条件的XmlNode(找不到返回Null)</returns>
		public static XmlNode SelectSingleNode(string xml, string xpath)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // Malformed or null XML, and an invalid XPath expression, all end in the catch and
                // return null.
                xmldoc.LoadXml(xml);
                // XPath is evaluated relative to the root element, so "child" finds children of
                // the root while absolute paths still start at the document.
                return xmldoc.DocumentElement?.SelectSingleNode(xpath);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 根据xpath表达式检索xml文档,返回多个XmlNode
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="xpath">xpath表达式</param>
        /// <returns>符合条件的节点集(找不到返回Null)</returns>
        public static XmlNodeList SelectNodes(string xml, string xpath)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xml);
                // Relative to the root element, like SelectSingleNode; no match gives an empty
                // list rather than null.
                return xmldoc.DocumentElement?.SelectNodes(xpath);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
		/// 读取XML文本并返回XmlElement
		/// </summary>
		/// <param name="xml">xml文档</param>
		/// <returns>文档根节点</returns>
		public static XmlElement Read(string xml)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xml);
                // The returned element still belongs to its XmlDocument, so its OwnerDocument and
                // siblings remain reachable.
                return xmldoc.DocumentElement;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 去除XML标签，返回节点内嵌XML
        /// </summary>
        /// <param name="s">XML文本</param>
        /// <returns>节点内嵌XML</returns>
        public static string ReadInnerXml(string s)
        {
            string result = "";
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.LoadXml(s);
                // Returns the root's inner markup without the root tags: "<a><b>1</b></a>" gives
                // "<b>1</b>".
                result = xmldoc.DocumentElement?.InnerXml??"";
            }
            catch
            {
                // Unparsable input gives an empty string, the same as a root with no content.
                result = "";
            }
            return result;
        }
        /// <summary>
        /// 去除XML标签，返回节点内嵌文本
        /// </summary>
        /// <param name="s">XML文本</param>
        /// <returns>节点内嵌文本</returns>
        public static string ReadInnerText(string s)
        {
            string result = "";
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.LoadXml(s);
                // Concatenates all descendant text without separators: "<a><b>1</b><c>2</c></a>"
                // gives "12".
                result = xmldoc.DocumentElement?.InnerText ?? "";
            }
            catch
            {
                result = "";
            }
            return result;
        }
    }
}
