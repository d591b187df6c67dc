using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Clarity.Framework.Extensions;

/// <summary>
/// MethodInfo的扩展方法。
/// </summary>
public static class MethodInfoExtensions
{
	/// <summary>
	/// 获得当前MethodInfo的全名，即：类型全名.方法名。
	/// </summary>
	/// <returns>当前MethodInfo的全名。</returns>
	public static string GetMethodFullName(this MethodInfo @this)
	{
		var sb = new StringBuilder();

		// DeclaringType is null for methods defined directly on a module, so ReflectedType is
		// tried next. If both are null, nothing is appended and the result starts with the dot,
		// e.g. ".Main". Generic arguments are not included.
		sb.Append(@this.DeclaringType?.FullName ?? @this.ReflectedType?.FullName).Append('.').Append(@this.Name);

		return sb.ToString();
	}

	/// <summary>
	/// 获得当前类型的所有<typeparamref name="T"/>类型的自定义特性列表。
	/// </summary>
	/// <param name="this"><see cref="ICustomAttributeProvider"/>。</param>
	/// <param name="inherit">若为true，则也搜索从基类中继承的特性。</param>
	/// <typeparam name="T">要获取的特性的类型。</typeparam>
	/// <returns>指定类型<typeparamref name="T"/>的所有享有的自定义特性。</returns>
	public static IEnumerable<T> GetCustomAttributes<T>(this ICustomAttributeProvider @this, bool inherit = false)
		where T : Attribute => @this.GetCustomAttributes(typeof(T), inherit).Cast<T>();

	/// <summary>
	/// 返回一个值判断是否定义了指定类型的<typeparamref name="T"/>类型的自定义特性实例。
	/// </summary>
	/// <param name="this"><see cref="ICustomAttributeProvider"/>。</param>
	/// <param name="inherit">若为true，则也搜索从基类中继承的特性。</param>
	/// <typeparam name="T">要判断的特性的类型。</typeparam>
	/// <returns>若当前对象享有指定类型<typeparamref name="T"/>的特性，则为true，否则为false。</returns>
	public static bool IsDefined<T>(this ICustomAttributeProvider @this, bool inherit = false)
		where T : Attribute => @this.IsDefined(typeof(T), inherit);
}
