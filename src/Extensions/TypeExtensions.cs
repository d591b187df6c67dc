/*
 * Reflection helpers on Type: checking assignability and numeric kinds, creating instances through
 * a constructor chosen to fit the given arguments, calling a generic method whose type arguments
 * come from the arguments' runtime types, and finding a type's default value. New<T> and New both
 * go through InternalNew, which relies on IsMatchConstructor when a type has more than one public
 * constructor.
 */
using System.Collections.Concurrent;

namespace Clarity.Framework.Extensions
{
    public delegate object MethodInvoker(object instance, object[] parameters);

    public delegate object MemberGetter(object instance);

    public delegate void MemberSetter(object instance, object value);

    public static class TypeExtensions
    {
        /// <summary>
        /// 是否继承类型
        /// </summary>
        public static bool IsIncludeType(this Type current, Type baseType)
        {
            // True when current equals baseType, derives from it, or implements it as an
            // interface.
            return baseType.IsAssignableFrom(current);
        }
        /// <summary>
        /// 是否数字
        /// </summary>
        public static bool IsNumericType(this Type type)
        {
            // Enums are excluded explicitly because GetTypeCode would report the code of their
            // underlying integer type; char counts as numeric here.
            if (!type.IsNullableType() && !type.IsEnum)
            {
                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.Char:
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }
        #region 使用反射技术动态创建实例
        /// <summary>
        ///     创建实例，根据类构造函数
        /// </summary>
        /// <param name="type"> 类 </param>
        /// <param name="args">类构造参数</param>
        public static T New<T>(this Type type,params object[]args)
        {
            var instance = New(type, args);
            // A null result, or an instance that is not a T, gives default(T) instead of a cast
            // exception.
            return instance is T result ? result : default(T);
        }

        /// <summary>
        ///     创建实例，根据类构造函数
        /// </summary>
        /// <param name="type"> 类 </param>
        /// <param name="args">类构造参数</param>
        public static object New(this Type type, params object[] args)
        {
            return InternalNew(type, args);
        }

        /// <summary>
        ///     创建实例，根据类构造函数
        /// </summary>
        /// <param name="type"> 类 </param>
        /// <param name="args">类构造参数</param>
        internal static object InternalNew(this Type type, params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                // With no arguments, the parameterless constructor is used through Activator.
                return Activator.CreateInstance(type);
            }
            var cons = type.GetConstructors();
            // GetConstructors returns public instance constructors; when there is exactly one it
            // is used without checking the arguments, otherwise the first one IsMatchConstructor
            // accepts is used, and if none fits the result is null.
            var con = cons.Length == 1 ? cons[0] : cons.FirstOrDefault(c => IsMatchConstructor(c, args));
            return con == null ? null : con.Invoke(args);
        }

        private static bool IsMatchConstructor(System.Reflection.ConstructorInfo cons, object[] args)
        {
            var paras = cons.GetParameters();
            if (args.Length == paras.Length)
            {
                for (int i = 0; i < paras.Length; i++)
                {
                    // Counts must match, and a null argument is accepted for any parameter; e.g.
                    // args ("a", null) match a (string, Stream) constructor but not an (int,
                    // object) one.
                    if (args[i] != null && !paras[i].ParameterType.IsAssignableFrom(args[i].GetType()))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }


        #endregion

        #region 执行泛型方法

        /// <summary>
        ///     执行泛型方法，泛型类型参数根据传入实例类型推断
        /// </summary>
        public static object RunGenericMethod(this Type type, object obj, string methodName, params object[] args)
        {
            var argL = new List<Type>();
            if (args != null)
            {
                foreach (var ar in args)
                {
                    // Each argument must be non-null, because its runtime type becomes a type
                    // argument; args (1, "x") give the type arguments int and string.
                    argL.Add(ar.GetType());
                }
            }

            // The method is looked up by name among public and non-public, instance and static
            // members, and an unknown name makes the result null; MakeGenericMethod needs one type
            // parameter per argument.
            var generic = type
                .GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static)?
                .MakeGenericMethod(argL.ToArray());
            // obj may be null when the method is static.
            return generic?.Invoke(obj, args);
        }


        #endregion
        public static bool IsNullableType(this Type type)
        {
            // Only closed Nullable<T> types such as int? qualify.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
        /// <summary>
        /// Mirrors default(T) for a runtime type: null for reference and nullable types, and a
        /// zeroed value such as 0 for int.
        /// </summary>
        public static object GetDefaultValue(this Type type)
        {
            //引用类型||可空类型
            var voidAble = !type.IsValueType || type.IsNullableType();
            //如果是值类型 直接返回新实例 否则返回null
            return voidAble ? null : Activator.CreateInstance(type);
        }
    }
}
