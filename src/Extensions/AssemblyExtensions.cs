/*
 * Extension methods over reflected assemblies. One method filters an assembly list by
 * regular-expression patterns on module file names. Others turn assemblies into Roslyn
 * MetadataReference objects, and the rest search classes for a type or for extension methods whose
 * first parameter has a given type. The list overloads go through GetTypes(IList<Assembly>), which
 * flattens Assembly.GetTypes over each assembly, so a ReflectionTypeLoadException from any one
 * assembly propagates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;

namespace Clarity.Framework.Extensions;

public static class AssemblyExtensions
{
    /// <summary>
    /// Patterns are regular expressions matched anywhere in the manifest module file name, with
    /// both sides lowercased so case is ignored. A pattern starting with "!" removes matching
    /// assemblies after the include pass. Example: "^clarity" and "!test" keep
    /// Clarity.Framework.dll but drop Clarity.Framework.Tests.dll. The result is a new array,
    /// except that an empty pattern list returns the input list itself.
    /// </summary>
    public static IList<Assembly> GetAssembliesExcludePatterns(this IList<Assembly> allAssemblies,
        params String[] assemblyPatterns)
    {
        if (!assemblyPatterns.Any()) return allAssemblies;

        String[] excludePatterns = GetExcludePatterns(assemblyPatterns);

        List<Assembly> result = new List<Assembly>();
        foreach (String assemblyPattern in assemblyPatterns)
        {
            // Blank or whitespace-only patterns are skipped; an empty regex would otherwise match
            // every module name.
            if (String.IsNullOrEmpty(assemblyPattern.Trim()))
            {
                continue;
            }

            List<Assembly>? matchedAssemblies = GetMatchedAssemblies(allAssemblies, assemblyPattern);
            if (matchedAssemblies?.Count > 0)
            {
                result.AddRange(matchedAssemblies);
            }
        }

        // Exclusion runs after all includes, so an exclude pattern wins regardless of argument
        // order.
        foreach (String pattern in excludePatterns)
        {
            result.RemoveAll(a => Regex.IsMatch(a.ManifestModule.Name.ToLower(), pattern.ToLower()));
        }

        return result.ToArray();
    }

    private static List<Assembly> GetMatchedAssemblies(IEnumerable<Assembly> allAssemblies, String pattern)
    {
        return allAssemblies.Where(a =>
            Regex.IsMatch(a.ManifestModule.Name.ToLower(), pattern.ToLower())).ToList();
    }

    private static String[] GetExcludePatterns(String[] assemblyPatterns)
    {
        // Every "!" is removed, not only the leading one, and the rest is trimmed, so "! tests"
        // becomes the regex "tests".
        return assemblyPatterns.Where(a => a.StartsWith("!")).Select(a => a.Replace("!", String.Empty).Trim())
            .ToArray();
    }

    /// <summary>
    ///     AssemblyのファイルからMetadataReferenceを取得する
    /// </summary>
    /// <param name="assembly">参照先Assembly</param>
    /// <returns>参照先AssemblyのMetadataReference。取得できない場合はnull</returns>
    public static MetadataReference? GetMetadataReference(this Assembly assembly)
    {
        // Any exception from creating the reference from the assembly's file location yields null
        // instead of propagating.
        try
        {
            return MetadataReference.CreateFromFile(assembly.Location);
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// Null references are dropped after Distinct, so the result can be shorter than the input.
    /// </summary>
    public static IList<MetadataReference>? GetMetadataReferences(this IList<Assembly> assemblies) =>
        assemblies.Select(li => li.GetMetadataReference())?.Distinct()?.Where(x => x != null)?
            .ToList();

    /// <summary>
    /// Matches either the full name or the assembly-qualified name exactly, returning the first hit
    /// in assembly order, or null.
    /// </summary>
    public static Type? GetType(this IList<Assembly> assemblies, String typeFullName) =>
        assemblies.GetTypes()
            ?.FirstOrDefault(t => t.FullName == typeFullName || t.AssemblyQualifiedName == typeFullName);

    public static IList<Type>? GetTypes(this IList<Assembly> assemblies) => assemblies.SelectMany(li => li.GetTypes())
        ?.ToList();

    /// <summary>
    /// ExtensionAttribute marks C# extension methods, so index 0 is the extended parameter. Its
    /// type must equal extendedType exactly; methods extending a base type or interface of it are
    /// not returned. Static classes count as classes here.
    /// </summary>
    public static IList<MethodInfo> GetExtensionMethods(this Assembly assembly, Type extendedType)
    {
        return assembly.GetTypes()
            .Where(type => type.IsClass)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)
                .Where(method =>
                    method.IsDefined(typeof(ExtensionAttribute), false) &&
                    method.GetParameters()[0].ParameterType == extendedType)
            )
            .ToList();
    }

    public static IList<MethodInfo>? GetExtensionMethods(this IList<Assembly> assemblies, Type extendedType)
    {
        return assemblies.GetTypes()?
            .Where(type => type.IsClass)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)
                .Where(method =>
                    method.IsDefined(typeof(ExtensionAttribute), false) &&
                    method.GetParameters()[0].ParameterType == extendedType)
            )
            .ToList();
    }

    /// <summary>
    /// Adds an exact name filter and skips generic classes, which cannot declare extension methods.
    /// </summary>
    public static IList<MethodInfo> GetExtensionMethods(this Assembly assembly, Type extendedType, String methodName)
    {
        return assembly.GetTypes()
            .Where(type => type.IsClass && !type.IsGenericType)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)
                .Where(method =>
                    method.IsDefined(typeof(ExtensionAttribute), false) && method.Name == methodName &&
                    method.GetParameters()[0].ParameterType == extendedType)
            )
            .ToList();
    }

    public static IList<MethodInfo>? GetExtensionMethods(this IList<Assembly> assemblies, Type extendedType,
        String methodName)
    {
        return assemblies.GetTypes()?
            .Where(type => type.IsClass && !type.IsGenericType)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)
                .Where(method =>
                    method.IsDefined(typeof(ExtensionAttribute), false) && method.Name == methodName &&
                    method.GetParameters()[0].ParameterType == extendedType)
            )
            .ToList();
    }

    /// <summary>
    /// parameterCount includes the this parameter. Searching an assembly holding EnumExtensions
    /// with typeof(Enum), "GetAttribute" and 1 finds GetAttribute&lt;T&gt;, whose only parameter is
    /// Enum.
    /// </summary>
    public static IList<MethodInfo> GetExtensionMethods(this Assembly assembly, Type extendedType, String methodName,
        Int32 parameterCount)
    {
        return assembly.GetTypes()
            .Where(type => type.IsClass && !type.IsGenericType)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)
                .Where(method =>
                    method.IsDefined(typeof(ExtensionAttribute), false) && method.Name == methodName &&
                    method.GetParameters().Length == parameterCount &&
                    method.GetParameters()[0].ParameterType == extendedType)
            )
            .ToList();
    }

    public static IList<MethodInfo>? GetExtensionMethods(this IList<Assembly> assemblies, Type extendedType,
        String methodName, Int32 parameterCount)
    {
        return assemblies.GetTypes()?
            .Where(type => type.IsClass && !type.IsGenericType)
            .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic)
                .Where(method =>
                    method.IsDefined(typeof(ExtensionAttribute), false) && method.Name == methodName &&
                    method.GetParameters().Length == parameterCount &&
                    method.GetParameters()[0].ParameterType == extendedType)
            )
            .ToList();
    }
}
