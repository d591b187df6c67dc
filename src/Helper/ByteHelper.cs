/*
 * Converts objects to and from byte arrays in two independent formats. The ToJsonByte and
 * GetModelFromJsonByte pair goes through JsonHelper's JSON text and a text encoding. The ToBytes
 * and FromByte pair writes and reads DataContract XML. Data written by one method of a pair can
 * only be read back by the other method of that same pair.
 */
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Byte系列函数
    /// </summary>
    public static class ByteHelper
    {
        /// <summary>
        /// 将对字符串编码为Default格式的字节数组
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static byte[] ToJsonByte(this object v)
        {
            // Encoding.Default depends on the runtime: it is UTF-8 on .NET Core and later, but the
            // system ANSI code page on .NET Framework. Bytes must therefore be decoded with the
            // same encoding.
            return v.ToJsonByte(Encoding.Default);
        }

        /// <summary>
        /// 将对字符串编码为指定格式的字节数组
        /// </summary>
        /// <param name="v"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static byte[] ToJsonByte(this object v, Encoding e)
        {
            string result = JsonHelper.JsonSerializer(v);
            return e.GetBytes(result);
        }

        /// <summary>
        /// 将Default格式的字节数组解码为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Bytes"></param>
        /// <returns></returns>
        public static T GetModelFromJsonByte<T>(this byte[] Bytes)
        {
            return Bytes.GetModelFromJsonByte<T>(Encoding.Default);
        }

        /// <summary>
        /// 将指定格式的字节数组解码为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Bytes"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static T GetModelFromJsonByte<T>(this byte[] Bytes, Encoding e)
        {
            string v = e.GetString(Bytes);
            return JsonHelper.JsonDeserializer<T>(v);
        }

        /// <summary>
        /// 将对象转换为byte数组
        /// </summary>
        /// <param name="obj">被转换对象</param>
        /// <returns>转换后byte数组</returns>
        public static byte[] ToBytes(this object obj)
        {
            using var stream = new MemoryStream();
            // The serializer is built from the runtime type, so a null obj throws before anything
            // is written.
            DataContractSerializer formatter = new DataContractSerializer(obj.GetType());
            formatter.WriteObject(stream, obj);
            return stream.ToArray();
        }

        /// <summary>
        /// 将byte数组转换成指定对象
        /// </summary>
        /// <param name="Bytes">被转换Byte数组</param>
        /// <returns>转换完成后的对象</returns>
        public static T FromByte<T>(this byte[] Bytes)
        {
            using var stream = new MemoryStream(Bytes);
            // Uses default reader quotas, which limit things such as string length and nesting
            // depth for the XML being read.
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
            DataContractSerializer ds = new DataContractSerializer(typeof(T));
            // Passing true makes ReadObject check that the root element matches T's data contract.
            // As a result, T should be the same runtime type that ToBytes serialized.
            return (T)ds.ReadObject(reader, true);
        }
    }
}
