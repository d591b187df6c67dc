/*
 * Reflection over an object's public instance properties by name: a snapshot of every readable one
 * into a dictionary, and get or set of a single property. Lookups use the runtime type, not T, so
 * a derived class's properties are found through a base-typed variable. The getters catch
 * reflection and cast failures and return a default or null, while SetProperty lets its exceptions
 * through.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Clarity.Framework.Extensions;

public static class ModelsExtensions
{
    public static Dictionary<string, object?> ToDictionary<T>(this T @this) where T : class
    {
        var result = new Dictionary<string, object?>();
        // A null @this throws NullReferenceException on GetType.
        var type = @this.GetType();
        var props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public); // 获得此模型的公共属性
        if (props != null)
        {
            foreach (var item in props)
            {
                var getPropValue = item.GetGetMethod();
                // Properties without a public getter, write-only or with a private get, are left
                // out.
                if (getPropValue != null && getPropValue.IsPublic)
                {
                    // Values are stored as the getter returns them, boxed for value types, with no
                    // conversion.
                    result.Add(item.Name, getPropValue.Invoke(@this, new object[0]));
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 设置属性通过字段名
    /// </summary>
    public static void SetProperty<T>(this T @this, string columnName, object? value) where T : class
    {
        if (!string.IsNullOrWhiteSpace(columnName))
        {
            // The name match is case-sensitive, and an unknown name is ignored. A property without
            // a setter, or a value of the wrong type, makes SetValue throw.
            System.Reflection.PropertyInfo propertyInfo = @this.GetType().GetProperty(columnName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (propertyInfo != null)
            {
                propertyInfo.SetValue(@this, value, null);
            }
        }
    }

    /// <summary>
    /// 获取属性值通过字段名
    /// </summary>
    /// <typeparam name="ValueType">属性值类型</typeparam>
    /// <param name="columnName">字段名</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>属性值</returns>
    public static ValueType GetProperty<T, ValueType>(this T @this, string columnName, ValueType defaultValue) where T : class
    {
        ValueType valueType;
        try
        {
            System.Reflection.PropertyInfo propertyInfo = @this.GetType().GetProperty(columnName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (propertyInfo != null)
            {
                object o = propertyInfo.GetValue(@this, null);
                if (o != null)
                {
                    // This is an unboxing cast, not a conversion: an int property read as long
                    // throws InvalidCastException and the catch returns defaultValue.
                    valueType = (ValueType)o;
                }
                else
                {
                    // A null property value also gives defaultValue, so null and missing look the
                    // same to the caller.
                    valueType = defaultValue;
                }
            }
            else
            {
                valueType = defaultValue;
            }
        }
        catch
        {
            valueType = defaultValue;
        }
        return valueType;

    }

    /// <summary>
    /// 获取属性值通过字段名
    /// </summary>
    /// <param name="columnName">字段名</param>
    /// <returns>属性值</returns>
    public static object? GetProperty<T>(this T @this, string columnName) where T : class
    {
        object? value = null;
        try
        {
            System.Reflection.PropertyInfo propertyInfo = @this.GetType().GetProperty(columnName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (propertyInfo != null)
            {
                // Enums come back as a boxed int. A value outside the int range throws, which
                // yields null.
                if (propertyInfo.PropertyType.IsEnum)
                {
                    value = Convert.ToInt32(propertyInfo.GetValue(@this, null));
                }
                else if (propertyInfo.PropertyType == typeof(DateTime?))
                {
                    // Boxing a DateTime? stores the plain DateTime or null, so both branches yield
                    // the value itself; the getter runs twice here.
                    if (propertyInfo.GetValue(@this, null) == null)
                    {
                        value = (DateTime?)null;
                    }
                    else
                    {
                        value = (DateTime?)propertyInfo.GetValue(@this, null);
                    }
                }
                else if (propertyInfo.PropertyType == typeof(DateTime))
                {
                    value = (DateTime)propertyInfo.GetValue(@this, null);
                }
                else
                {
                    value = propertyInfo.GetValue(@this, null);
                }
            }
        }
        catch
        {
            // A getter that throws, or an ambiguous name, also ends up as null.
            value = null;
        }
        return value;
    }
}
