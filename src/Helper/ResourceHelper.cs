/*
 * Writes an assembly's embedded manifest resources out as files under a directory.
 * ExtractAllManifestResource walks the resource names and opens each stream. It passes that
 * stream, with a target path from GetDirectoryCopyResourceFilesTo, to the stream overload of
 * ExtractFileFromResx. Building the path also creates the parent folder, which must happen before
 * the file is opened. A failure on one resource is swallowed and the loop moves on, and both file
 * writers report failure as false rather than throwing.
 */
using System.Reflection;

namespace Clarity.Framework.Helper;

public static class ResourceHelper
{
    private static string GetDirectoryCopyResourceFilesTo(string dirPath, string resxName, string assemblyName)
    {
        // Ensures a trailing separator so the relative part is appended as a child path, not glued
        // onto the last folder name.
        if (!dirPath.EndsWith(Path.DirectorySeparatorChar.ToString() ?? ""))
        {
            dirPath += Path.DirectorySeparatorChar;
        }
        string filePath;
        string resxExtension = Path.GetExtension(resxName) ?? "";
        // The resource name, after the StringHelper calls trim the assembly-name prefix and the
        // extension, has its dots turned into directory separators, and the extension is put back.
        // Dotted resource names therefore map to nested folders.
        filePath = dirPath + StringHelper.TrimEndPrefixes(StringHelper.TrimStartPrefixes(resxName ?? "", assemblyName, false), resxExtension, false).Replace(".", Path.DirectorySeparatorChar.ToString() ?? "") + resxExtension;

        var dir = Directory.GetParent(filePath);
        if (dir != null)
        {
            if (!dir.Exists)
            {
                dir.Create();
            }
        }

        return filePath;
    }

    /// <summary>
    /// 将指定程序集中的嵌入式资源写入指定位置
    /// </summary>
    /// <param name="assembly">程序集</param>
    /// <param name="dirPath">存储地址</param>
    public static void ExtractAllManifestResource(Assembly assembly, string dirPath)
    {
        if (assembly != null)
        {
            var names = assembly.GetManifestResourceNames(); //通过程序集获取嵌入式资源

            if (names != null)
            {
                foreach (var name in assembly.GetManifestResourceNames())
                {
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        try
                        {
                            using (Stream? stream = assembly.GetManifestResourceStream(name))
                            {
                                if (stream != null)
                                {
                                    ExtractFileFromResx(stream, GetDirectoryCopyResourceFilesTo(dirPath, name, assembly.GetName().Name ?? ""));
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 从资源中还原成指定文件
    /// </summary>
    /// <param name="resource">资源</param>
    /// <param name="path">文件地址</param>
    /// <returns></returns>
    public static bool ExtractFileFromResx(byte[] resource, string path)
    {
        try
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(resource, 0, resource.Length);         //把资源中的文件写成2进制
                fs.Flush();
                fs.Close();
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static bool ExtractFileFromResx(Stream fileInResx, string path)
    {
        try
        {
            // FileMode.Create overwrites an existing file at the path.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                // Copies from position 0 in 1024-byte chunks and restores the caller's position
                // afterwards. This needs a seekable stream; a non-seekable one throws here, and
                // the method returns false.
                long position = fileInResx.Position;
                fileInResx.Position = 0;

                byte[] bytes = new byte[1024];
                int i;
                while ((i = fileInResx.Read(bytes, 0, bytes.Length)) > 0)
                {
                    fs.Write(bytes, 0, i);
                }

                fileInResx.Position = position;

                fs.Flush();
                fs.Close();
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
}
