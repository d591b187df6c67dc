/*
 * Extension methods read custom attributes from reflection members through a shared thread-safe
 * cache, and derive display text from DescriptionAttribute. The typed lookups all go through
 * FastGetCustomAttributes, so each member, attribute type and inherit flag is queried from
 * reflection once and the stored array is returned on later calls. The description helpers return
 * the attribute's text when one is present and otherwise fall back to a name. The enum variant
 * takes that name from Enum.GetName only for static fields declared on an enum type.
 */
namespace Clarity.Framework.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// MemberInfo的扩展方法。
    /// </summary>
    public static class MemberInfoExtensions
    {
        /// <summary>
        /// Keyed by member, attribute type and inherit flag, so a lookup with inherit true is
        /// cached apart from the same lookup with inherit false; entries are never removed here, so
        /// the cache grows by one entry per distinct combination.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<(MemberInfo, Type, bool), Attribute[]> AttributeCache = new();

        /// <summary>
        /// 获得当前成员指定类型的自定义属性（按成员、类型与 inherit 缓存），未找到则为空数组。
        /// </summary>
        public static Attribute[] FastGetCustomAttributes(this MemberInfo @this, Type attributeType, bool inherit = false)
            => AttributeCache.GetOrAdd((@this, attributeType, inherit), key => Attribute.GetCustomAttributes(key.Item1, key.Item2, key.Item3));

        /// <summary>
        /// 获得当前成员指定<typeparamref name="TAttribute"/>类型的自定义属性。
        /// </summary>
        /// <typeparam name="TAttribute">要获取的属性的类型。</typeparam>
        /// <param name="this">成员。</param>
        /// <param name="inherit">若为true，则寻找从基类中继承而来的特性。</param>
        /// <returns>指定类型的属性实例，未找到则为NULL。</returns>
        public static TAttribute GetMemberInfoAttribute<TAttribute>(this MemberInfo @this, bool inherit = false)
            where TAttribute : Attribute => @this.GetMemberInfoAttributes<TAttribute>(inherit).FirstOrDefault();

        /// <summary>
        /// 获得当前成员的指定<typeparamref name="TAttribute"/>类型的所有自定义属性列表。
        /// </summary>
        /// <typeparam name="TAttribute">要获取的属性的类型。</typeparam>
        /// <param name="this">成员。</param>
        /// <returns>指定类型的所有属性实例，未找到则返回空列表。</returns>
        public static IEnumerable<TAttribute> GetMemberInfoAttributes<TAttribute>(this MemberInfo @this)
            where TAttribute : Attribute => @this.FastGetCustomAttributes(typeof(TAttribute)).OfType<TAttribute>();

        /// <summary>
        /// 获得当前成员的指定<typeparamref name="TAttribute"/>类型的所有自定义属性列表。
        /// </summary>
        /// <typeparam name="TAttribute">要获取的属性的类型。</typeparam>
        /// <param name="this">成员。</param>
        /// <param name="inherit">若为true，则寻找从基类中继承而来的特性。</param>
        /// <returns>指定类型的所有属性实例，未找到则返回空列表。</returns>
        public static IEnumerable<TAttribute> GetMemberInfoAttributes<TAttribute>(this MemberInfo @this, bool inherit)
            where TAttribute : Attribute => @this.FastGetCustomAttributes(typeof(TAttribute), inherit).OfType<TAttribute>();

        /// <summary>
        /// 获得当前枚举成员的描述信息。
        /// </summary>
        /// <param name="this"><see cref="MemberInfo"/>实例。</param>
        /// <returns>当前成员的描述信息，未标记则返回枚举名。</returns>
        public static string GetMemberInfoEnumDescription(this MemberInfo @this)
        {
            // ReSharper disable PossibleNullReferenceException
            var enumType = @this.DeclaringType;
            // Holds a name only when the declaring type is an enum and the member is a static
            // field, meaning an enum value; an instance field or a property of a class leaves it
            // null.
            var name = enumType is { IsEnum: true } && @this is FieldInfo { IsStatic: true } field ? Enum.GetName(enumType, field.GetValue(null)) : null;

            // Members that are not enum values return their plain Name without any attribute
            // lookup.
            if (name == null)
                return @this.Name;

            // Reads the first DescriptionAttribute on the field itself, since inherit defaults to
            // false here.
            var desc = @this.GetMemberInfoAttribute<DescriptionAttribute>();

            // With no DescriptionAttribute, the name comes from Enum.GetName on the field's value
            // rather than from the member's Name.
            return desc != null ? desc.Description : name;
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// 获得当前成员的描述信息。
        /// </summary>
        /// <param name="this"><see cref="MemberInfo"/>实例。</param>
        /// <returns>当前成员的描述信息，未标记则返回成员名。</returns>
        public static string GetMemberInfoDescription(this MemberInfo @this)
        {
            // No enum check is made here, so any member kind, such as a property, method or type,
            // is handled the same way.
            var desc = @this.GetMemberInfoAttribute<DescriptionAttribute>();
            // The attribute's Description text is returned as it stands, and Name is used only
            // when no attribute is found.
            return desc != null ? desc.Description : @this.Name;
        }
    }
}
