/*
 * Static helpers and string extensions for text encoding. They fetch legacy code-page encodings,
 * escape or unescape strings for URLs, HTML and URIs, and convert between Base64 text, bytes and
 * streams. Most string extensions treat a null input as an empty string instead of throwing. The
 * case-forcing URL encoders build on the single-argument UrlEncode and compare each encoded
 * character with the original to decide whether its case should change.
 */
using System.IO;
using System.Text;
using System.Web;
using System;

namespace Clarity.Framework.Helper
{
    public static class EncodingHelper
    {
        /// <summary>
        /// GBK编码
        /// </summary>
        public static Encoding GetGBK()
        {
            // Code-page encodings such as GBK are not built into .NET Core, so the provider is
            // registered to make Encoding lookups find them too; the encoding returned here is
            // read straight from the provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return CodePagesEncodingProvider.Instance.GetEncoding("GBK");
        }
        /// <summary>
        /// GB2312编码
        /// </summary>
        public static Encoding GetGB2312()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return CodePagesEncodingProvider.Instance.GetEncoding("GB2312");
        }
        /// <summary>
        /// Windows-1252编码
        /// </summary>
        public static Encoding GetWindows1252()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return CodePagesEncodingProvider.Instance.GetEncoding("Windows-1252");
        }
        /// <summary>
        /// 日本编码
        /// </summary>
        public static Encoding GetShiftJIS()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return CodePagesEncodingProvider.Instance.GetEncoding("Shift-JIS");
        }
        /// <summary>
        /// UrlDecode编码解码
        /// </summary>
        public static string UrlDecode(this string @this)
        {
            // Null decodes to an empty string, and without an encoding HttpUtility reads escaped
            // bytes as UTF-8.
            return HttpUtility.UrlDecode(@this ?? "");
        }

        /// <summary>
        /// UrlDecode编码解码
        /// </summary>
        public static string UrlDecode(this string @this, Encoding e)
        {
            return HttpUtility.UrlDecode(@this ?? "", e);
        }

        /// <summary>
        /// UrlEncode编码
        /// </summary>
        public static string UrlEncode(this string @this)
        {
            // HttpUtility writes lowercase hex escapes and a plus sign for a space, so "a b/"
            // gives "a+b%2f".
            return HttpUtility.UrlEncode(@this ?? "");
        }

        /// <summary>
        /// UrlEncode编码
        /// </summary>
        public static string UrlEncode(this string @this, Encoding e)
        {
            return HttpUtility.UrlEncode(@this ?? "", e);
        }

        /// <summary>
        /// UrlEncode大写
        /// </summary>
        public static string UrlEncodeUpper(this string @this)
        {
            StringBuilder regStr = new StringBuilder();
            if (!string.IsNullOrEmpty(@this))
            {
                // Runes keep a character outside the basic plane whole, so its surrogate pair is
                // encoded as one UTF-8 sequence.
                foreach (Rune chr in @this.EnumerateRunes())
                {
                    // A safe character encodes to itself, so only escaped characters change
                    // case.
                    if (UrlEncode(chr.ToString()) != chr.ToString())
                    {
                        // For "é" the escape "%c3%a9" becomes "%C3%A9"; a space encodes to "+",
                        // which differs from the input, and ToUpper leaves it unchanged.
                        regStr.Append(UrlEncode(chr.ToString()).ToUpper());
                    }
                    else
                    {
                        regStr.Append(chr.ToString());
                    }
                }
            }
            // Null or empty input gives an empty string.
            return regStr.ToString();
        }

        /// <summary>
        /// UrlEncode小写
        /// </summary>
        public static string UrlEncodeLower(this string @this)
        {
            StringBuilder regStr = new StringBuilder();
            if (!string.IsNullOrEmpty(@this))
            {
                // Runes keep a character outside the basic plane whole, so its surrogate pair is
                // encoded as one UTF-8 sequence.
                foreach (Rune chr in @this.EnumerateRunes())
                {
                    if (UrlEncode(chr.ToString()) != chr.ToString())
                    {
                        // For example, "%C3%A9"-style output is forced to "%c3%a9"; safe
                        // characters skip this branch, so their letters keep their case.
                        regStr.Append(UrlEncode(chr.ToString()).ToLower());
                    }
                    else
                    {
                        regStr.Append(chr.ToString());
                    }
                }
            }
            return regStr.ToString();
        }

        /// <summary>
        /// Html解码
        /// </summary>
        public static string HtmlDecode(this string @this)
        {
            if (!string.IsNullOrEmpty(@this))
            {
                // Empty input skips the HttpUtility call, and null comes back as an empty string.
                @this = HttpUtility.HtmlDecode(@this);
            }
            return @this ?? "";
        }

        /// <summary>
        /// Html编码
        /// </summary>
        public static string HtmlEncode(this string @this)
        {
            if (!string.IsNullOrEmpty(@this))
            {
                // For example, "<a>" becomes "&lt;a&gt;".
                @this = HttpUtility.HtmlEncode(@this);
            }
            return @this ?? "";
        }

        /// <summary>
        /// Uri编码
        /// </summary>
        public static string UriEscape(this string @this)
        {
            // Uri.EscapeDataString uses uppercase hex and turns a space into %20 rather than a
            // plus sign, so "a b" gives "a%20b".
            return Uri.EscapeDataString(@this ?? "");
        }

        /// <summary>
        /// Uri解码
        /// </summary>
        public static string UriUnEscape(this string @this)
        {
            return Uri.UnescapeDataString(@this ?? "");
        }

        /// <summary>
        /// Js编码
        /// </summary>
        public static string JsEscape(this string @this)
        {
            // This is the same call as UriEscape, so the two give identical output.
            return Uri.EscapeDataString(@this ?? "");
        }

        /// <summary>
        /// Js解码
        /// </summary>
        public static string JsUnEscape(this string @this)
        {
            return Uri.UnescapeDataString(@this ?? "");
        }

        /// <summary>
        /// 将Base64转换为Image图片
        /// </summary>
        /// <param name="this">Base64</param>
        public static Stream Base64StringToImageStream(this string @this)
        {
            @this = (@this ?? "").Trim();
            // Everything up to and including the first comma is dropped, so a data URL such as
            // "data:image/png;base64,AAAA" keeps only "AAAA". With no comma, IndexOf returns -1,
            // so i + 1 is 0 and the whole string is kept.
            int i = @this.ToLower().IndexOf(',');
            if (i + 1 < @this.Length)
            {
                @this = @this.Substring(i + 1);
            }
            else
            {
                // A trailing comma or empty input leaves no payload, and the empty string decodes
                // to zero bytes.
                @this = "";
            }
            // Convert.FromBase64String throws FormatException on text that is not valid Base64.
            byte[] outputb = Convert.FromBase64String(@this);
            // The stream starts at position zero over the decoded bytes, and the caller owns it.
            return new MemoryStream(outputb);
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        public static string EncodeBase64Byte(this byte[] @this)
        {
            // A null array is not replaced here, and Convert.ToBase64String throws
            // ArgumentNullException for it.
            return Convert.ToBase64String(@this);
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        public static string EncodeBase64(this string @this, Encoding encoding)
        {
            return Convert.ToBase64String(encoding.GetBytes(@this ?? ""));
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        public static string EncodeBase64(this string @this)
        {
            // Defaults to UTF-8, so "hi" gives "aGk=".
            return @this.EncodeBase64(Encoding.UTF8);
        }

        /// <summary>
        /// Base64解码
        /// </summary>
        public static byte[] DecodeByteBase64(this string @this)
        {
            return Convert.FromBase64String(@this ?? "");
        }

        /// <summary>
        /// Base64解码
        /// </summary>
        public static string DecodeBase64(this string @this, Encoding encoding)
        {
            byte[] bytes = Convert.FromBase64String(@this ?? "");
            // The bytes are read back with the caller's encoding, which must match the one used
            // for encoding or the text comes out garbled.
            return encoding.GetString(bytes);
        }

        /// <summary>
        /// Base64解码
        /// </summary>
        public static string DecodeBase64(this string @this)
        {
            return @this.DecodeBase64(Encoding.UTF8);
        }
    }
}
