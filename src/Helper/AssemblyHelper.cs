/*
 * Builds a cached list of every assembly reachable from the DLLs in the application's base
 * directory, and wraps reflection calls for loading assemblies and creating instances.
 * GetBaseAssemblies loads each DLL through the path-based Load, then hands it to
 * LoadReferencedAssemblies. That method walks the reference graph recursively into a dictionary
 * shared across the whole scan. The result is stored once in a static field guarded by a lock, and
 * each caller gets its own copy of the array.
 */
using System.Reflection;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 程序集操作类
    /// </summary>
    public class AssemblyHelper
    {
        /// <summary>
        /// Filled at most once by GetBaseAssemblies; stays null until the first full scan finishes.
        /// </summary>
        static Assembly[] baseAssemblies = null;
        static readonly object lockBaseObj = new object();

        /// <summary>
        /// 获取当前程序集依赖的所有程序集
        /// </summary>
        /// <returns></returns>
        public static Assembly[] GetBaseAssemblies()
        {
            // Double-checked: the outer test avoids taking the lock once the cache exists, and the
            // inner test stops a second thread that waited on the lock from scanning again.
            if (baseAssemblies == null)
            {
                lock (lockBaseObj)
                {
                    if (baseAssemblies == null)
                    {
                        // Keyed by assembly FullName, so an assembly reached both from disk and as
                        // a reference is stored once.
                        var result = new Dictionary<string, Assembly>();
                        foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                        {
                            // A native or otherwise unloadable file is skipped, so the scan goes on.
                            try
                            {
                                var assembly = Load(file);
                                if (assembly != null)
                                {
                                    LoadReferencedAssemblies(result, assembly);
                                }
                            }
                            catch
                            {
                            }
                        }

                        baseAssemblies = result.Values.ToArray();
                    }
                }
            }

            // Returns a fresh copy so callers cannot modify the shared cached array.
            return baseAssemblies?.ToArray() ?? Array.Empty<Assembly>();
        }

        /// <summary>
        /// 递归加载引用的程序集中引用的程序集
        /// </summary>
        /// <param name="result"></param>
        /// <param name="assembly"></param>
        private static void LoadReferencedAssemblies(Dictionary<string, Assembly> result, Assembly assembly)
        {
            // The FullName check both skips duplicates and ends the recursion on reference cycles,
            // such as A referencing B and B referencing A.
            if (assembly != null && !result.ContainsKey(assembly.FullName))
            {
                try
                {
                    result[assembly.FullName] = assembly;
                }
                catch
                {
                }

                var names = assembly.GetReferencedAssemblies();
                if (names != null && names.Count() > 0)
                {
                    foreach (var name in names)
                    {
                        try
                        {
                            // A reference that cannot be resolved is swallowed, so that branch of
                            // the graph is skipped and the rest of the walk continues.
                            var referencedAssembly = Load(name);
                            if (referencedAssembly != null)
                            {
                                LoadReferencedAssemblies(result, referencedAssembly);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建当前Assembly的实例
        /// </summary>
        /// <returns></returns>
        public static T CreateInstance<T>() where T : class
        {
            var type = typeof(T);
            // Looks the type up by full name in its own assembly and uses the public parameterless
            // constructor; Assembly.CreateInstance returns null when the name is not found.
            return (T)(type.Assembly.CreateInstance(type.FullName));
        }

        /// <summary>
        /// 根据类型创建指定Assembly的实例
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object CreateInstance(Type type)
        {
            return type.Assembly.CreateInstance(type.FullName);
        }

        /// <summary>
        /// 从程序集名称中加载程序集
        /// </summary>
        /// <param name="assemblyName"></param>
        public static Assembly Load(AssemblyName assemblyName)
        {
            return Assembly.Load(assemblyName);
        }

        /// <summary>
        /// 从程序集绝对路径中加载程序集
        /// </summary>
        /// <param name="assemblyPath"></param>
        /// <returns></returns>
        public static Assembly Load(string assemblyPath)
        {
            // Reads only the assembly identity from the file, then loads by that name instead of
            // loading the file by path.
            return Assembly.Load(AssemblyName.GetAssemblyName(assemblyPath));
        }

        /// <summary>
        /// 从二进制值中加载程序集
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static Assembly Load(byte[] bs)
        {
            return Assembly.Load(bs);
        }
    }
}
