/*
 * Wraps System.Text.Json as string and object extension methods that turn JSON text into objects,
 * dictionaries or typed values and back. The deserializing calls use the library defaults and
 * return null, default or an empty dictionary for blank input. The serializing calls use one of
 * two shared option sets, compact or indented; both skip null properties and handle reference
 * cycles instead of failing. FormatJsonString chains the two sides, parsing text into an object
 * and writing it back indented.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Clarity.Framework.Helper;

/// <summary>
/// json格式化
/// </summary>
public static class JsonHelper {

    /// <summary>
    /// Shared by every JsonSerializer call; IgnoreCycles writes null where an object would repeat
    /// inside its own graph rather than throwing.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerDefaultOption = new() {
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = false
    };

    /// <summary>
    /// Same rules as the default set but indented, used by JsonSerializerFormat.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerFormatOption = new() {
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true
    };

    /// <summary>
    /// 判断该字符串是不是Json对象
    /// </summary>
    /// <param name="this"></param>
    /// <returns></returns>
    public static bool IsJsonString(this string @this) {
        var flag = true;
        // Blank or whitespace-only text is rejected before parsing, so the serializer never sees
        // it.
        if(string.IsNullOrWhiteSpace(@this)) {
            flag = false;
        } else {
            try {
                // Deserialize<object> accepts any JSON value, not only objects, so "42" or "[1]"
                // also return true; the literal "null" deserializes to null and returns false, and
                // malformed text throws and is caught below.
                var o = System.Text.Json.JsonSerializer.Deserialize<object>(@this);
                if(o == null) {
                    return false;
                }
            } catch {
                flag = false;
            }
        }
        return flag;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="jsonString"></param>
    /// <returns></returns>
    public static object? JsonDeserializer(this string jsonString) {
        if(string.IsNullOrWhiteSpace(jsonString)) {
            return null;
        }

        // Deserializing to object yields a JsonElement rather than a typed model.
        return System.Text.Json.JsonSerializer.Deserialize<object>(jsonString);
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="jsonString"></param>
    /// <returns></returns>
    public static object? JsonDeserializer(this string jsonString, Type type) {
        if(string.IsNullOrWhiteSpace(jsonString)) {
            return null;
        }

        return System.Text.Json.JsonSerializer.Deserialize(jsonString, type);
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="jsonString"></param>
    /// <returns></returns>
    public static T? JsonDeserializer<T>(this string jsonString) {
        // Only blank text is screened; malformed JSON throws out of here, which IPAddressHelper
        // absorbs in its own try blocks.
        if(string.IsNullOrWhiteSpace(jsonString)) {
            return default;
        }

        return System.Text.Json.JsonSerializer.Deserialize<T>(jsonString);
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="jsonString"></param>
    /// <returns></returns>
    public static Dictionary<string, object> JsonToDictionary(this string jsonString) {
        if(string.IsNullOrWhiteSpace(jsonString)) {
            return [];
        }
        // The literal "null" deserializes to null, which becomes an empty dictionary just like
        // blank text; values come back as JsonElement.
        return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(jsonString) ?? [];
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="jsonString"></param>
    /// <returns></returns>
    public static Dictionary<T, V> JsonToDictionary<T, V>(this string jsonString) {
        if(string.IsNullOrWhiteSpace(jsonString)) {
            return [];
        }

        return System.Text.Json.JsonSerializer.Deserialize<Dictionary<T, V>>(jsonString) ?? [];
    }

    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static string JsonSerializer(this object model) {
        // Null properties are left out, so an object with Name null and Id 1 serializes as
        // {"Id":1}.
        return System.Text.Json.JsonSerializer.Serialize(model, JsonSerializerDefaultOption);
    }

    public static string JsonSerializerFormat(this object model) {
        return System.Text.Json.JsonSerializer.Serialize(model, JsonSerializerFormatOption);
    }

    public static string FormatJsonString(this string jsonString) {
        var result = "";
        if(string.IsNullOrWhiteSpace(jsonString)) {
            result = "";
        } else {
            try {
                // Text that fails to parse is returned unchanged by the catch, so non-blank input
                // never makes this method throw.
                result = JsonSerializerFormat(JsonDeserializer<object>(jsonString));
            } catch {
                result = jsonString;
            }
        }
        return result;
    }
}
