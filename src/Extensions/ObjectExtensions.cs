/*
 * General object helpers: null and DBNull tests, method lookup, casting with callbacks, null-aware
 * equality, tolerant conversion and reflective deep cloning. ConvertOrDefault is the conversion
 * core, and IDictionaryExtensions.GetEnumValue reaches it. It returns a value unchanged when it is
 * already assignable, handles enums in both directions, and otherwise uses Convert.ChangeType,
 * falling back to the caller's default on any failure. CloneByReflect recurses through arrays and
 * instance fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Clarity.Framework.Extensions;
public static class ObjectExtensions
{
    public static bool IsNull(this object @this)
    {
        // A reference comparison with the DBNull singleton, so database nulls count as null.
        return @this == null || @this == DBNull.Value;
    }


    public static IList<MethodInfo> GetAllMethod(this object @this)
    {
        var type = @this.GetType();
        // 获取对象类型的所有公共方法信息。
        return type.GetMethods(BindingFlags.Instance /*只搜索实例成员*/
            | BindingFlags.Public /*只搜索公共成员*/
            | BindingFlags.InvokeMethod);
    }


    /// <summary>
    /// 在转换错误时返回空
    /// </summary>
    public static T? As<T>(this object @this) where T : class
    {
        try
        {
            // The as operator gives null for null input or an incompatible type, e.g. a string
            // requested as List<int>.
            return @this as T;
        }
        catch
        {
            return null;
        }
    }

    public static T? As<T>(this object @this, Action<T>? action, Action? other = null) where T : class
    {
        // On success the action runs with the cast value, otherwise other runs; a null delegate is
        // skipped. Returns the cast value or null.
        var result = @this as T;
        if (result != null)
        {
            action?.Invoke(result);
            return result;
        }
        else
        {
            other?.Invoke();
        }
        return null;
    }

    public static V? As<T, V>(this object @this, Func<T, V?> func) where T : class
    {
        var result = @this as T;
        // A null func gives default(V), the same result as a failed cast.
        if (result != null && func != null)
        {
            return func.Invoke(result);
        }
        return default;
    }

    public static bool EqualsSupportsNull(this object @this, object target)
    {
        if (@this == null)
        {
            if (target == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (target == null)
            {
                return false;
            }
            else
            {
                // The same instance short-cuts Equals. Otherwise the left value's Equals decides,
                // so a boxed 1 and 1L are not equal.
                if (@this == target)
                {
                    return true;
                }
                return @this.Equals(target);
            }
        }
    }

    /// <summary>
    /// 转换类型,出错时返回默认值
    /// </summary>
    public static T? ConvertOrDefault<T>(this object? @this, T defaultValue = default)
    {
        try
        {
            // Any exception from the cast back to T also yields defaultValue.
            return (T)@this.ConvertOrDefault(typeof(T), defaultValue);
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// 转换类型,出错时返回默认值
    /// </summary>
    public static object? ConvertOrDefault(this object? @this, Type type, object? defaultValue)
    {
        // Null never converts; the default comes back as given.
        if (@this == null) return defaultValue;

        var sourceType = @this.GetType();
        // Assignable values, such as a subclass instance for a base-typed target, are returned as
        // the same object.
        if (type.IsAssignableFrom(sourceType))
        {
            return @this;
        }
        try
        {
            // Enum to int returns the member's numeric value; other numeric targets reach
            // ChangeType at the end.
            if (sourceType.IsEnum && type == typeof(int))
            {
                return Convert.ToInt32(@this);
            }
            else if (type.IsEnum)
            {
                try
                {
                    if (@this.GetType() == type)
                    {
                        return Convert.ChangeType(@this, type);
                    }
                    else if (@this.GetType() == typeof(string))
                    {
                        // A string is tried as a number first, so "2" gives the member with value
                        // 2 even if none is defined. Failing that, it is parsed as a name ignoring
                        // case, so "red" matches a member Red.
                        try
                        {
                            return Enum.ToObject(type, Convert.ToInt32(@this));
                        }
                        catch
                        {
                            return Enum.Parse(type, @this?.ToString() ?? "", ignoreCase: true);
                        }
                    }
                    // Integer sources go through Enum.ToObject; a source it rejects, such as a
                    // double, throws and gives defaultValue.
                    return Enum.ToObject(type, @this);
                }
                catch
                {
                    return defaultValue;
                }

            }
            else
            {
                // ChangeType needs an IConvertible source and uses the current culture: "12" to
                // int works, while "abc" throws and gives defaultValue. A Nullable<> target throws
                // InvalidCastException unless it was assignable above.
                return Convert.ChangeType(@this, type);
            }
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// 克隆
    /// </summary>
    public static T? CloneByReflect<T>(this object @this)
    {
        // A deep copy field by field; the copy is made without running a constructor, and every
        // instance field is then copied into it. Cyclic references recurse without end.
        if (@this != null)
        {
            // Strings and value types are returned as they are; reference-type fields inside a
            // struct are not cloned.
            if (@this is string || @this.GetType().IsValueType)
            {
                return (T?)@this;
            }
            else if (@this is Array array)
            {
                // An array is copied, and then each element of a one-dimensional array is cloned.
                var copy = (Array)array.Clone();
                // Arrays with more than one dimension get only the shallow Clone, so their
                // elements are shared.
                if (array.Rank == 1)
                    for (var i = 0; i < array.Length; i++)
                        copy.SetValue(array.GetValue(i).CloneByReflect<object>(), i);
                return (T?)(object)copy;
            }
            else
            {
                var t = RuntimeHelpers.GetUninitializedObject(@this.GetType());
                // Static fields are left alone, since they belong to the type and not to the copy.
                var fs = @this.GetType().GetFields(BindingFlags.Instance
                    | BindingFlags.Public | BindingFlags.NonPublic);
                // Only fields the runtime type lists are copied; private fields declared on base
                // classes are not returned by GetFields and stay at their defaults in the copy.
                foreach (var field in fs)
                {
                    try
                    {
                        // A null field value clones to null. An exception on one field leaves it
                        // at its default, and the loop moves on.
                        field.SetValue(t, field.GetValue(@this).CloneByReflect<object>());
                    }
                    catch { }
                }
                return (T?)t;
            }
        }
        return default(T);
    }
}
