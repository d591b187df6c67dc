using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Clarity.Framework.Helper; 

public static class UnicodeHelper {
    /// <summary>  
    /// 字符转JavaScriptunicode编码  
    /// </summary>  
    /// <param name="value"></param>  
    /// <returns></returns>  
    public static string StringToJsUnicode(string? value) {
        // A null input returns null; the other methods here do the same.
        if (value == null) {
            return null;
        }

        StringBuilder builder = new StringBuilder();
        foreach (char c in value) {
            builder.Append($"\\u{(int)c:x4}");
        }

        return builder.ToString();
    }

    /// <summary>  
    /// JavaScriptunicode编码转字符  
    /// </summary>  
    /// <param name="unicode"></param>  
    /// <returns></returns>  
    public static string JsUnicodeToString(string? unicode) {
        if (unicode == null) {
            return null;
        }

        // Matches exactly four hex digits in either case; any other text stays as it is.
        const string pattern = @"\\u([0-9A-F]{4})";
        Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        return regex.Replace(unicode, match => {
            int code = int.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber);
            return ((char)code).ToString();
        });
    }

    /// <summary>  
    /// Html编码转Unicode  
    /// </summary>  
    /// <param name="value"></param>  
    /// <returns></returns>  
    public static string StringToHtmlUnicode(string? value) {
        if (value == null) {
            return null;
        }

        StringBuilder builder = new StringBuilder();
        foreach (char c in value) {
            // Decimal code units: "A" becomes &#65;. A surrogate pair becomes two entities.
            builder.Append($"&#{(int)c};");
        }

        return builder.ToString();
    }

    /// <summary>  
    /// Unicode转Html编码  
    /// </summary>  
    /// <param name="unicode"></param>  
    /// <returns></returns>  
    public static string HtmlUnicodeToString(string unicode) {
        if (unicode == null) {
            return null;
        }

        const string PATTERN = @"&#(\d+);";
        Regex regex = new Regex(PATTERN, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        return regex.Replace(unicode, match => {
            int code = int.Parse(match.Groups[1].Value);
            // ConvertFromUtf32 throws for surrogate values, so those are cast singly, which lets
            // paired entities rebuild the pair. Values above 0x10FFFF throw
            // ArgumentOutOfRangeException, too many digits throw OverflowException, and hex forms
            // like &#x41; are not matched.
            return code is >= 0xD800 and <= 0xDFFF ? ((char)code).ToString() : char.ConvertFromUtf32(code);
        });
    }
}
