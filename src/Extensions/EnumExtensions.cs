/*
 * Reflection helpers for enums. They read an attribute or Description text from a member's field,
 * and build lists and dictionaries of every member of an enum type. The receiver only supplies its
 * type. Each collection method walks Enum.GetNames and parses each name back to its value, so the
 * receiver's own value does not matter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Clarity.Framework.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// A value with no member of its own, such as a combined flags value or a cast number, yields
    /// its number as text. Otherwise it yields the Description text if present, else the member
    /// name.
    /// </summary>
    public static String? GetDescriptionAttribute(this Enum @this)
    {
        Type type = @this.GetType();
        String? memberName = Enum.GetName(type, @this);
        if (memberName == null) return Convert.ToInt32(@this).ToString();
        DescriptionAttribute? attribute = @this.GetAttribute<DescriptionAttribute>();
        return attribute != null ? attribute.Description : memberName;
    }

    /// <summary>
    /// Returns null when the value is not a named member or its field cannot be found.
    /// </summary>
    public static T? GetAttribute<T>(this Enum @this) where T : Attribute
    {
        Type type = @this.GetType();
        String? memName = Enum.GetName(type, @this);

        if (!String.IsNullOrWhiteSpace(memName))
        {
            FieldInfo? field = type.GetField(memName);
            if (field is not null)
            {
                return field.GetMemberInfoAttribute<T>(false);
            }
        }

        return default;
    }

    /// <summary>
    /// Enum aliases, two names with one value, put that value in the list twice.
    /// </summary>
    public static List<T> GetAllList<T>(this T @this) where T : Enum
    {
        List<T> list = new List<T>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            list.Add((T)Enum.Parse(@this.GetType(), name, true));
        }

        return list;
    }

    /// <summary>
    /// Unboxing to Int32 requires an enum whose underlying type is Int32; other underlying types
    /// throw InvalidCastException. Keys are names, so Add never meets a duplicate.
    /// </summary>
    public static Dictionary<String, String> GetNameValueStringList(this Enum @this)
    {
        Dictionary<String, String> list = new Dictionary<String, String>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            list.Add(name, ((Int32)Enum.Parse(@this.GetType(), name, true)).ToString() ?? "");
        }

        return list;
    }

    /// <summary>
    /// Assigning by indexer lets a later alias overwrite an earlier name with the same number
    /// instead of throwing.
    /// </summary>
    public static Dictionary<String, String> GetValueStringNameList(this Enum @this)
    {
        Dictionary<String, String> list = new Dictionary<String, String>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            list[((Int32)Enum.Parse(@this.GetType(), name, true)).ToString() ?? ""] = name;
        }

        return list;
    }

    public static Dictionary<T, String> GetValueDescriptionList<T>(this T @this) where T : Enum
    {
        Dictionary<T, String> list = new Dictionary<T, String>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            T s = (T)Enum.Parse(@this.GetType(), name, true);
            list[s] = s.GetDescriptionAttribute()!;
        }

        return list;
    }

    /// <summary>
    /// Keys come from Enum.ToString on the parsed member, which yields its name, so keys are names
    /// and values are descriptions.
    /// </summary>
    public static Dictionary<String, String> GetValueStringDescriptionList(this Enum @this)
    {
        Dictionary<String, String> list = new Dictionary<String, String>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            Object s = Enum.Parse(@this.GetType(), name, true);
            list[s.ToString() ?? ""] = ((Enum)s).GetDescriptionAttribute()!;
        }

        return list;
    }

    public static Dictionary<String, T> GetNameValueList<T>(this T @this) where T : Enum
    {
        Dictionary<String, T> list = new Dictionary<String, T>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            list.Add(name, (T)Enum.Parse(@this.GetType(), name, true));
        }

        return list;
    }

    public static Dictionary<T, String> GetValueNameList<T>(this T @this) where T : Enum
    {
        Dictionary<T, String> list = new Dictionary<T, String>();
        String[] names = Enum.GetNames(@this.GetType());

        foreach (String name in names)
        {
            list[(T)Enum.Parse(@this.GetType(), name, true)] = name;
        }

        return list;
    }
}
