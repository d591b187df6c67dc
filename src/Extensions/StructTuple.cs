using System;

namespace Clarity.Framework.Extensions;

/// <summary>
/// 提供二元结构的构造功能
/// </summary>
/// <typeparam name="TFirst">第一个类型</typeparam>
/// <typeparam name="TSecond">第二个类型</typeparam>
internal struct StructTuple<TFirst, TSecond> : IEquatable<StructTuple<TFirst, TSecond>>
{
	/// <summary>
	/// 获取或设置第一个值
	/// </summary>
	public TFirst First { get; private set; }

	/// <summary>
	/// 获取或设置第二个值
	/// </summary>
	public TSecond Second { get; private set; }

	/// <summary>
	/// 构造1个实例
	/// </summary>
	/// <param name="first">第一个值</param>
	/// <param name="second">第二个值</param>
	public StructTuple(TFirst first, TSecond second)
	{
		// The setters are private, so only this constructor assigns the values.
		// default(StructTuple) holds the default of both types.
		First = first;
		Second = second;
	}

	/// <summary>
	/// 返回一个值判断当前对象是否和指定<see cref="StructTuple{TFirst,TSecond}"/>相等
	/// </summary>
	/// <param name="obj">要比较的对象</param>
	/// <returns>若两个<see cref="StructTuple{TFirst,TSecond}"/>相等则为true， 否则为false</returns>
	public bool Equals(StructTuple<TFirst, TSecond> obj) =>
		Equals(First, obj.First) &&
		Equals(Second, obj.Second);

	/// <summary>
	/// 重写
	/// </summary>
	/// <param name="obj">要比较的对象</param>
	/// <returns>若两个<see cref="StructTuple{TFirst, TSecond}"/>相等则为true， 否则为false</returns>
	public override bool Equals(object obj) => obj is StructTuple<TFirst, TSecond> other && Equals(other);

	/// <summary>
	/// 获取当前对象的Hash
	/// </summary>
	/// <returns>Hash值</returns>
	public override int GetHashCode()
	{
		var h1 = First?.GetHashCode() ?? 0;
		var h2 = Second?.GetHashCode() ?? 0;
		// (h1 << 5) + h1 is h1 * 33 and wraps on overflow. With h1 = 1 and h2 = 2 the hash is 33 ^
		// 2 = 35. Swapped values hash differently, and a null part counts as 0.
		return ((h1 << 5) + h1) ^ h2;
	}
}
