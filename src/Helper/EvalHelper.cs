/*
 * Compiles C# source text at runtime with Roslyn and calls methods by reflection. The Eval and
 * EvalValue overloads wrap the caller's statements and return expression in a generated namespace,
 * class and static method. They compile it into a memory stream through CreatStream, load the
 * bytes as an assembly and invoke that method; overloads without an assembly list use
 * AssemblyHelper.GetBaseAssemblies() as the references. CreatBytes, CreatStream and CreatDLL all
 * build their compilation in CreatCSharpCompilation, which makes a metadata reference from each
 * assembly's file location. The Execute overloads find a static or instance method whose parameter
 * types match the runtime types of the arguments, and invoke it.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using Clarity.Framework.Extensions;

namespace Clarity.Framework.Helper;

/// <summary>
/// 动态加载
/// </summary>
public static class EvalHelper
{
    public static object Execute(this Assembly assembly, string typeFullName, string methodName, params object[] parameters)
    {
        // The type is looked up by name, without creating an instance, so static and abstract
        // classes work too. An unknown type name gives null. Only static methods are searched.
        Type? classType = assembly.GetType(typeFullName);
        if (classType != null)
        {
            // Hands off to the Type overload, so the method is chosen by the runtime types of the
            // arguments.
            return Execute(classType, methodName, parameters);
        }
        return null;
    }

    /// <summary>
    /// 静态方法
    /// </summary>
    /// <param name="type"></param>
    /// <param name="methodName"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static object? Execute(this Type type, string methodName, params object[] parameters)
    {
        if (type != null)
        {
            Type[] typeList;
            // The signature used for the lookup is built from each argument's runtime type. For
            // example, arguments (5, "x") look for a method taking (Int32, String).
            if (parameters != null && parameters.Any())
            {
                typeList = new Type[parameters.Length];
                int i = 0;
                foreach (object? obj in parameters)
                {
                    typeList.SetValue(obj?.GetType(), i);
                    i++;
                }
            }
            else
            {
                // A null or empty argument list becomes an empty array, so only a parameterless
                // overload matches and Invoke gets no arguments.
                parameters = Array.Empty<object>();
                typeList = Array.Empty<Type>();
            }
            // Public and non-public static methods are both candidates.
            MethodInfo? methodInfo = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, typeList, null);
            if (methodInfo != null && !methodInfo.IsAbstract && !type.IsInterface)
            {
                // The target is null because the method is static. An exception thrown inside the
                // method reaches the caller wrapped in a TargetInvocationException.
                return methodInfo.Invoke(null, parameters);
            }
        }
        return null;
    }

    /// <summary>
    /// 非静态方式
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="objValue"></param>
    /// <param name="methodName"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static object? Execute<T>(this T objValue, string methodName, params object[] parameters)
    {
        // The lookup uses the object's runtime type rather than T, so methods declared on a
        // derived type are found. A null object gives null.
        Type? type = objValue?.GetType();
        if (type != null)
        {
            Type[] typeList;
            if (parameters != null && parameters.Any())
            {
                typeList = new Type[parameters.Length];
                int i = 0;
                foreach (object? obj in parameters)
                {
                    typeList.SetValue(obj?.GetType(), i);
                    i++;
                }
            }
            else
            {
                parameters = Array.Empty<object>();
                typeList = Array.Empty<Type>();
            }
            MethodInfo? methodInfo = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeList, null);
            if (methodInfo != null && !methodInfo.IsAbstract && !type.IsInterface)
            {
                // Any exception from the invoked method comes back wrapped in a
                // TargetInvocationException.
                return methodInfo.Invoke(objValue, parameters);
            }
        }
        return null;
    }

    /// <summary>
    /// Compiles only a return expression with no preceding statements. The generated method is
    /// declared to return T, so a true key means the source compiled and ran.
    /// </summary>
    public static KeyValuePair<bool, T?> Eval<T>(string returnvalue)
    {
        KeyValuePair<bool, object?> valuePair = Eval(typeof(T), "", returnvalue, AssemblyHelper.GetBaseAssemblies());
        if (valuePair.Key)
        {
            return new KeyValuePair<bool, T?>(true, (T?)valuePair.Value);
        }
        // When compilation fails, the key is false and the value is default(T).
        return new KeyValuePair<bool, T>(false, default);
    }

    public static KeyValuePair<bool, T?> Eval<T>(string expression, string returnvalue)
    {
        KeyValuePair<bool, object?> valuePair = Eval(typeof(T), expression, returnvalue, AssemblyHelper.GetBaseAssemblies());
        if (valuePair.Key)
        {
            return new KeyValuePair<bool, T?>(true, (T?)valuePair.Value);
        }
        return new KeyValuePair<bool, T>(false, default);
    }

    /// <summary>
    /// return值表达式
    /// "return a+b;";
    /// </summary>
    /// <param name="returnvalue"></param>
    /// <returns></returns>
    public static T? EvalValue<T>(string returnvalue)
    {
        // Unlike Eval, there is no success flag, so a failed compile cannot be told apart from a
        // null result.
        return (T?)EvalValue(typeof(T), "", returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    /// <summary>
    /// 获取值表达式
    /// "int a=10,int b=20;",
    /// "return a+b;"
    /// </summary>
    /// <param name="expression"></param>
    /// <param name="returnvalue"></param>
    /// <returns></returns>
    public static T? EvalValue<T>(string expression, string returnvalue)
    {
        return (T?)EvalValue(typeof(T), expression, returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    /// <summary>
    /// The generated method returns object, so value types come back boxed.
    /// </summary>
    public static KeyValuePair<bool, object?> Eval(string returnvalue)
    {
        return Eval(typeof(object), "", returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    public static KeyValuePair<bool, object?> Eval(string expression, string returnvalue)
    {
        return Eval(typeof(object), expression, returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    /// <summary>
    /// return值表达式
    /// "return a+b;";
    /// </summary>
    /// <param name="returnvalue"></param>
    /// <returns></returns>
    public static object? EvalValue(string returnvalue)
    {
        return EvalValue(typeof(object), "", returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    /// <summary>
    /// 获取值表达式
    /// "int a=10,int b=20;",
    /// "return a+b;"
    /// </summary>
    /// <param name="expression"></param>
    /// <param name="returnvalue"></param>
    /// <returns></returns>
    public static object? EvalValue(string expression, string returnvalue)
    {
        return EvalValue(typeof(object), expression, returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    /// <summary>
    /// Only the return type's FullName is used, and it is written into the generated method
    /// signature.
    /// </summary>
    public static KeyValuePair<bool, object?> Eval(Type returnType, string expression, string returnvalue)
    {
        return Eval(returnType, expression, returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    public static object? EvalValue(Type returnType, string expression, string returnvalue)
    {
        return EvalValue(returnType, expression, returnvalue, AssemblyHelper.GetBaseAssemblies());
    }

    public static object? EvalValue(Type returnType, string expression, string returnvalue, params Assembly[] assemblieList)
    {
        // Drops the success flag and returns only the value, which is null on failure.
        return Eval(returnType, expression, returnvalue, assemblieList).Value;
    }

    public static KeyValuePair<bool, object?> Eval(Type returnType, string expression, string returnvalue, params Assembly[] assemblieList)
    {
        // The generated source is the usings below plus one class with one static method. With
        // returnType Int32, expression "int a=10; int b=20;" and returnvalue "a+b", its body is
        // "int a=10; int b=20; return (a+b);". The returnvalue is therefore an expression, not a
        // statement.
        StringBuilder builderString = new();
        builderString.AppendLine("using System;");
        builderString.AppendLine("using System.Collections.Generic;");
        builderString.AppendLine("using System.Text;");
        builderString.AppendLine("using System.Data;");
        builderString.AppendLine("using System.Net;");
        builderString.AppendLine("using System.IO;");
        builderString.AppendLine("using System.Collections;");
        builderString.AppendLine("using System.Linq;");
        builderString.AppendLine("using System.Reflection;");
        builderString.AppendLine("using Clarity.Framework;");
        builderString.AppendLine("using Clarity.Framework.Enums;");
        builderString.AppendLine("using Clarity.Framework.Data;");
        builderString.AppendLine("using Clarity.Framework.Helper;");
        builderString.AppendLine("using Clarity.Framework.Extensions;");
        // Each name gets a prefix plus RandomHelper.RndDateTimeNum(). The namespace also names the
        // emitted assembly.
        string nameSpace = "Clarity_" + RandomHelper.RndDateTimeNum();
        builderString.AppendFormat("namespace {0} ", nameSpace);
        builderString.AppendLine("{");
        string className = "_EvalFunction_" + RandomHelper.RndDateTimeNum();
        builderString.AppendFormat(" public class {0} ", className);
        builderString.AppendLine("{");
        string evalName = "Eval_" + RandomHelper.RndDateTimeNum();
        // The method is public and static with no parameters, so it can only use what the
        // expression declares, the usings above and the referenced assemblies.
        builderString.AppendFormat("    public static {0} {1}() ", returnType.FullName, evalName);
        builderString.AppendLine("{");
        builderString.AppendFormat("{0}", expression);
        builderString.AppendLine();
        builderString.AppendFormat(" return ({0}); ", returnvalue);
        builderString.AppendLine();
        builderString.AppendLine("}");
        builderString.AppendLine("}");
        builderString.AppendLine("}");
        using MemoryStream memoryStream = new();
        // Compiler diagnostics are dropped. A compile error only shows up as a false key. The
        // assembly of System.Data, which the source above imports, is always referenced.
        EmitResult emitResult = CreatStream(memoryStream, nameSpace + "_Interim.dll", builderString.ToString(), (assemblieList ?? []).Concat([typeof(System.Data.DataTable).Assembly]).ToArray());
        if (emitResult.Success)
        {
            // memoryStream.ToArray() copies the whole buffer whatever the stream position is, so
            // no rewind is needed after Emit.
            Assembly assembly = Assembly.Load(memoryStream.ToArray());
            // The generated class has only the implicit public parameterless constructor, which
            // CreateInstance needs. The instance then provides the runtime type for the method
            // lookup.
            object? classInstance = assembly.CreateInstance($"{nameSpace}.{className}");
            // GetMethod(string) searches public static members as well, so it finds the generated
            // static method by its name.
            MethodInfo? evalMethod = classInstance?.GetType().GetMethod(evalName);
            if (evalMethod != null)
            {
                // The instance passed to Invoke is ignored for a static method. An exception
                // inside the evaluated code is not turned into a false key; it propagates, wrapped
                // in a TargetInvocationException.
                return new KeyValuePair<bool, object?>(true, evalMethod.Invoke(classInstance, null));
            }
        }
        return new KeyValuePair<bool, object?>(false, null);
    }

    public static byte[] CreatBytes(string assemblyName, string code)
    {
        return CreatBytes(assemblyName, code, AssemblyHelper.GetBaseAssemblies());
    }

    public static byte[] CreatBytes(string assemblyName, string code, params Assembly[] assemblieList)
    {
        using MemoryStream memoryStream = new();
        // Compiler diagnostics are dropped, and a failed emit returns null instead of bytes.
        EmitResult emitResult = CreatCSharpCompilation(assemblyName, code, assemblieList).Emit(memoryStream);

        if (emitResult.Success)
        {
            return memoryStream.ToArray();
        }
        return null;
    }

    public static EmitResult CreatStream(Stream stream, string assemblyName, string code)
    {
        return CreatStream(stream, assemblyName, code, AssemblyHelper.GetBaseAssemblies());
    }

    public static EmitResult CreatStream(Stream stream, string assemblyName, string code, params Assembly[] assemblieList)
    {
        // The PE image is written at the stream's current position. A caller that reads the stream
        // afterwards must rewind it first.
        return CreatCSharpCompilation(assemblyName, code, assemblieList).Emit(stream);
    }

    private static CSharpCompilation CreatCSharpCompilation(string assemblyName, string code, IList<Assembly> assemblieList)
    {
        // The code is parsed as a single syntax tree with default parse options.
        var syntaxTree = CSharpSyntaxTree.ParseText(code);
        var metadataReferences = new List<MetadataReference>();
        if (assemblieList != null)
        {
            foreach (Assembly item in assemblieList)
            {
                // If no metadata reference can be made for an assembly,
                // GetMetadataReferenceByAssembly gives null, and that null goes to AddNotNull.
                metadataReferences.AddNotNull(GetMetadataReferenceByAssembly(item));
            }
        }

        // Roslyn adds no references by itself, so the list must contain the core library
        // assemblies for even basic types to resolve. The output kind is a DLL, so no entry point
        // is needed.
        return CSharpCompilation.Create(assemblyName, null, null, null).WithOptions(new(OutputKind.DynamicallyLinkedLibrary)).AddReferences(metadataReferences).AddSyntaxTrees(syntaxTree);
    }

    public static bool CreatDLL(string filePath, string assemblyName, string code)
    {
        return CreatDLL(filePath, assemblyName, code, AssemblyHelper.GetBaseAssemblies());
    }

    public static bool CreatDLL(string filePath, string assemblyName, string code, params Assembly[] assemblieList)
    {
        // A path with no parent directory, such as a root, gives false without compiling.
        DirectoryInfo? info = Directory.GetParent(filePath);
        if (info != null)
        {
            // The directory path is passed with a trailing separator, and this runs before Emit
            // writes to filePath.
            FileHelper.EnsureParentDirectory(info.FullName + FileHelper.DirectorySeparatorChar);
            // Emit writes the compiled library straight to filePath. A failed compilation gives
            // false, with the diagnostics dropped.
            var emitResult = CreatCSharpCompilation(assemblyName, code, assemblieList).Emit(filePath);
            if (emitResult != null && emitResult.Success)
            {
                return true;
            }
        }
        return false;
    }

    private static MetadataReference? GetMetadataReferenceByAssembly(Assembly a)
    {
        try
        {
            // Assemblies loaded from bytes, such as those created by Eval, have an empty Location.
            // CreateFromFile then throws, so they cannot be referenced in later compilations.
            return MetadataReference.CreateFromFile(a.Location);
        }
        catch 
        {
        }
        // Any failure to read the assembly file gives null instead of an exception.
        return null;
    }
}
