/*
 * Maps application-relative paths such as "~/a/b.txt" or "/a/b.txt" onto the application directory
 * or its wwwroot folder. Around that mapping it wraps reading, writing, copying, moving, deleting,
 * sizing and tree listing of files and folders. Nearly every method first runs its arguments
 * through MapPath, so callers may pass relative or absolute paths alike. Most operations catch
 * exceptions and report failure as false, 0, "" or null. CopyFolder and MoveFolder add the source
 * folder's name to the target; CopyChildFolder then copies contents recursively, and
 * MoveChildFolder copies and then deletes the source.
 */
using System;
using System.Net.Http;
using System.Text;
using System.IO;

namespace Clarity.Framework.Helper
{    
    public class FileHelper
    {
        /// <summary>
        /// Base URL of the web root, returned unchanged by WwwRootUrl.
        /// </summary>
        static string _WwwRootUrl = "/";
        /// <summary>
        /// Relative part of ConfigurationPath. It can read DirectorySeparatorChar during static
        /// initialization because that property is computed and reads no field.
        /// </summary>
        static string _ConfigurationPath = "App_Data" + DirectorySeparatorChar;

        /// <summary>
        /// The separator as a one-character string, so it can be concatenated and passed to
        /// EndsWith and Replace; on Windows it is "\", elsewhere "/".
        /// </summary>
        public static string DirectorySeparatorChar { get => System.IO.Path.DirectorySeparatorChar + ""; }
        /// <summary>
        /// Recomputed on every read from AppContext.BaseDirectory. The separator is appended after
        /// StringHelper.TrimEndPrefixes, so WwwRootDirectory and ConfigurationPath can concatenate
        /// names directly.
        /// </summary>
        public static string ApplicationRootDirectory { get => StringHelper.TrimEndPrefixes(AppContext.BaseDirectory, DirectorySeparatorChar, false) + DirectorySeparatorChar; }
        /// <summary>
        /// Built the same way as ApplicationRootDirectory, but from
        /// AppDomain.CurrentDomain.BaseDirectory.
        /// </summary>
        public static string ApplicationBinDirectory { get => StringHelper.TrimEndPrefixes(AppDomain.CurrentDomain.BaseDirectory, DirectorySeparatorChar, false) + DirectorySeparatorChar; }
        public static string WwwRoot { get => "wwwroot"; }
        /// <summary>
        /// With root "C:\app\" this is "C:\app\wwwroot\"; MapPathWwwroot combines relative paths
        /// onto it.
        /// </summary>
        public static string WwwRootDirectory { get => ApplicationRootDirectory + WwwRoot + DirectorySeparatorChar; }
        public static string WwwRootUrl { get => _WwwRootUrl; }
        /// <summary>
        /// With root "C:\app\" this gives "C:\app\App_Data\".
        /// </summary>
        public static string ConfigurationPath { get => ApplicationRootDirectory + _ConfigurationPath; }

        /// <summary>
        /// 获取文件绝对路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string MapPath(string path)
        {
            // Null or blank input becomes "", which IsAbsolute rejects, so the result is the
            // application root itself.
            if (string.IsNullOrWhiteSpace(path)) { path = ""; };
            // Leading '~' and '/' are stripped because Path.Combine returns its second argument
            // alone when that is rooted, and '/' becomes the platform separator. Example on
            // Windows with root "C:\app\": "~/App_Data/a.json" gives "C:\app\App_Data\a.json".
            // Paths that IsAbsolute accepts come back unchanged. On Windows that means a ':' after
            // the first character, as in "C:\x"; elsewhere a backslash after the first character,
            // or a path already under the application root, so a mapped path maps to itself.
            return FileHelper.IsAbsolute(path) ? path : Path.Combine(FileHelper.ApplicationRootDirectory, path.TrimStart('~', '/').Replace("/", FileHelper.DirectorySeparatorChar));
        }
        /// <summary>
        /// 获取文件绝对路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string MapPathWwwroot(string path)
        {
            // Same rules as MapPath, but relative input lands under wwwroot: "/css/a.css" becomes
            // "C:\app\wwwroot\css\a.css" for root "C:\app\". Blank input gives the wwwroot
            // directory.
            if (string.IsNullOrWhiteSpace(path)) { path = ""; };
            return FileHelper.IsAbsolute(path) ? path : Path.Combine(FileHelper.WwwRootDirectory, path.TrimStart('~', '/').Replace("/", FileHelper.DirectorySeparatorChar));
        }
        /// <summary>
        /// 合并路径为一个
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static string Combine(string path1, string path2) { return Path.Combine(path1, path2); }
        /// <summary>
        /// 验证路径是否为绝对路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsAbsolute(string path) { return Path.VolumeSeparatorChar == ':' ? path.IndexOf(Path.VolumeSeparatorChar) > 0 : path.IndexOf('\\') > 0 || path.StartsWith(ApplicationRootDirectory); }
        /// <summary>
        /// 验证文件或者文件夹是否存在
        /// </summary>
        /// <param name="path">path绝对路径、相对路径均可</param>
        /// <param name="isDirectory">是否为目录（true：为目录）</param>
        /// <returns></returns>
        public static bool IsExist(string path, bool isDirectory = false)
        {
            // Maps the path, then checks only the kind named by isDirectory, so a folder checked
            // with isDirectory false returns false, and so does a file checked with true.
            return isDirectory ? System.IO.Directory.Exists(FileHelper.MapPath(path)) : System.IO.File.Exists(FileHelper.MapPath(path));
        }
        /// <summary>
        /// 是否空目录
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsEmptyDirectory(string path)
        {
            // Nothing is caught here, so a missing folder throws from Directory.GetFiles instead
            // of returning a value; true needs both no files and no subfolders.
            return System.IO.Directory.GetFiles(FileHelper.MapPath(path)).Length == 0 && System.IO.Directory.GetDirectories(FileHelper.MapPath(path)).Length == 0;
        }
        /// <summary>
        /// 获取文件\文件夹 绝对路径名称
        /// 如c:/...../xxx.doc
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetDirectoryName(string path)
        {
            // Path.GetDirectoryName returns null for a root such as "C:\", which becomes "". For
            // "~/a/b.txt" under root "C:\app\" the result is "C:\app\a".
            return System.IO.Path.GetDirectoryName(FileHelper.MapPath(path)) ?? "";
        }
        /// <summary>
        /// 检查母目录是否存在，不存在则创建 格式如F:/File/xxx.txt或者F:/File
        /// </summary>
        /// <param name="path"></param>
        public static void EnsureParentDirectory(string path)
        {
            // A mapped path ending in a separator names the folder to create; otherwise the last
            // segment is taken as a file name and its parent is used. So "~/logs/" creates
            // "C:\app\logs\" while "~/logs/a.txt" creates "C:\app\logs".
            string parentPath = FileHelper.MapPath(path);
            if (!parentPath.EndsWith(FileHelper.DirectorySeparatorChar))
            {
                //如果是文件
                parentPath = System.IO.Directory.GetParent(parentPath)?.FullName ?? "";
            }
            // CreateDirectory also creates every missing level above, so one call covers deep
            // paths.
            if (!System.IO.Directory.Exists(parentPath))
            {
                System.IO.Directory.CreateDirectory(parentPath);
            }
        }
        /// <summary>
        /// 只获取文件名称（含扩展名）
        /// 如：xxx.txt
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileName(string path)
        {
            // A mapped path ending in a separator yields "", since Path.GetFileName returns what
            // follows the last separator.
            return System.IO.Path.GetFileName(FileHelper.MapPath(path));
        }
        /// <summary>
        /// 获取无扩展名的文件名称
        /// 如：xxx
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileNameWithOutExtension(string path)
        {
            // Only the last extension is dropped: "a.tar.gz" gives "a.tar".
            return System.IO.Path.GetFileNameWithoutExtension(FileHelper.MapPath(path));
        }
        /// <summary>
        /// 获取文件的扩展名
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        /// <example>扩展名如：.txt,有时候需要自行判断是否小写（ToLower）</example>
        public static string GetFileExtension(string path)
        {
            // Null is treated as "", which takes the bare-name branch and yields "".
            path = path ?? "";

            // Everything from the first '?' on is cut, so URLs with query strings work:
            // "/img/a.png?v=2" becomes "/img/a.png".
            if (path.IndexOf('?') > -1) { path = path.Remove(path.IndexOf('?')); }
            // Paths starting with '/' or accepted by IsAbsolute are mapped and read with
            // Path.GetExtension, so the example above gives ".png". Letter case is kept as
            // written.
            if (path.StartsWith("/") || IsAbsolute(path))
            {
                return System.IO.Path.GetExtension(FileHelper.MapPath(path));
            }
            else
            {
                // Other input is treated as a bare name and the text from the last dot on is
                // returned, so "a.tar.gz" gives ".gz" and a name without a dot gives "".
                return path.IndexOf('.') > -1 ? path.Substring(path.LastIndexOf('.')) : "";
            }
        }
        /// <summary>
        /// 将文件、文件夹长度转化为以GB,MB,KB,Bytes表示的带单位的值
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string GetSizeDisplayName(long bytes)
        {
            // Thresholds are 1024-based and values are rounded to two decimals in decimal
            // arithmetic: 1536 gives "1.5KB", 1572864 gives "1.5MB" and 500 gives "500Bytes". Zero
            // and negative values take the bytes branch.
            if (bytes >= 1024 * 1024 * 1024) //GB
                return $"{Math.Round(bytes / (decimal)(1024 * 1024 * 1024), 2)}GB";
            else if (bytes >= 1024 * 1024)  //MB
                return $"{Math.Round(bytes / (decimal)(1024 * 1024), 2)}MB";
            else if (bytes >= 1024)  //KB
                return $"{Math.Round(bytes / (decimal)(1024), 2)}KB";
            else
                return $"{bytes}Bytes";
        }
        /// <summary>
        /// 获取目录长度
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public static long GetDirectoryLength(string dirPath)
        {
            // Total size in bytes of every file in the folder and all its subfolders; 0 when the
            // folder is missing or its own level fails.
            long len = 0;
            string _dirPath = dirPath;
            try
            {
                // If MapPath throws, the unmapped argument is used as it is; the other methods
                // with this try block use the same fallback.
                _dirPath = FileHelper.MapPath(dirPath);
            }
            catch { }
            try
            {
                
                if (!System.IO.Directory.Exists(_dirPath))
                {
                    len = 0;
                }
                else
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(_dirPath);
                    // Direct files are summed first, then each subfolder adds its own total
                    // through a recursive call.
                    foreach (System.IO.FileInfo fi in di.GetFiles())
                    {
                        len += fi.Length;
                    }
                    System.IO.DirectoryInfo[] dis = di.GetDirectories();
                    if (dis.Length > 0)
                    {
                        for (int i = 0; i < dis.Length; i++)
                        {
                            // The recursive call catches its own errors, so an unreadable
                            // subfolder adds 0 while its siblings still count. An error at this
                            // level instead resets the whole total to 0.
                            len += FileHelper.GetDirectoryLength(dis[i].FullName);
                        }
                    }
                }
            }
            catch {
                len = 0;
            }
            return len;
        }
        /// <summary>
        /// 获取文件长度
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public static long GetFileLength(string dirPath)
        {
            // FileInfo.Length throws for a missing file, so a missing file and an empty file both
            // give 0.
            long len = 0;
            string _dirPath = dirPath;
            try
            {
                _dirPath = FileHelper.MapPath(dirPath);
            }
            catch { }
            try
            {
                System.IO.FileInfo f = new System.IO.FileInfo(_dirPath);
                len = f.Length;
            }
            catch {
                len = 0;
            }
            return len;
        }
        /// <summary>
        /// 获取文件详细信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static System.IO.FileInfo GetFileInfo(string filePath)
        {
            // FileInfo does not check existence, so a missing file still yields an object whose
            // Exists is false; null comes back only when the constructor throws on the path.
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            try
            {
                return new System.IO.FileInfo(_filePath);
            }
            catch { }
            return null;
        }
        /// <summary>
        /// 设置文件的最后修改时间
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="lasttime"></param>
        public static void SetLastWriteTime(string filePath, DateTime? lasttime = null)
        {
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            // A null time means the current local time. Errors, including a missing file, are not
            // caught and reach the caller.
            System.IO.File.SetLastWriteTime(_filePath, lasttime ?? DateTime.Now);
        }
        /// <summary>
        /// 获取文件流
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="mode"></param>
        /// <param name="access"></param>
        /// <param name="share"></param>
        /// <returns></returns>
        public static System.IO.Stream ReadStream(string filePath, FileMode mode = FileMode.Open, FileAccess access = FileAccess.Read, FileShare share = FileShare.ReadWrite)
        {
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            // The defaults open an existing file read-only while letting others read and write it;
            // FileMode.Open throws if the file is missing. The caller owns the returned stream and
            // must dispose it.
            return new System.IO.FileStream(_filePath, mode, access, share);
        }
        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>返回读取的值:读取失败返回""</returns>
        public static string Read(string filePath)
        {
            // Uses UTF-8.
            return FileHelper.Read(filePath, System.Text.Encoding.UTF8);
        }
        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="encoding"></param>
        public static string Read(string filePath, Encoding encoding)
        {
            string strValue = "";
            try
            {
                // A missing file and any read error both give "", the same as an empty file; a
                // null encoding falls back to UTF-8.
                if (FileHelper.IsExist(filePath))
                {
                    strValue = System.IO.File.ReadAllText(FileHelper.MapPath(filePath), encoding ?? System.Text.Encoding.UTF8);
                }
            }
            catch
            {
                strValue = "";
            }
            return strValue;
        }
        /// <summary>
        /// 写文件.如果有错误返回false
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="str"></param>
        /// <param name="encoding"></param>
        public static bool Write(string filePath, string str, System.Text.Encoding encoding)
        {
            try
            {
                // Overwrites an existing file. The parent folder is not created here, so a missing
                // folder makes this return false, whereas CreateFile creates it.
                System.IO.File.WriteAllText(FileHelper.MapPath(filePath), str, encoding);
                return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// 创建文件夹，如果文件夹已经存在,则不创建
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static bool CreateFolder(string folderPath)
        {
            // Returns true when the folder already exists or is created along with any missing
            // parents; false only if CreateDirectory throws.
            bool istrue = true;
            try
            {
                folderPath = FileHelper.MapPath(folderPath);
            }
            catch { }
            try
            {
                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 创建一个文件,如果有错误返回false
        /// </summary>
        /// <param name="data"></param>
        /// <param name="filePath"></param>
        /// <param name="encoding"></param>
        /// <param name="IsCover"></param>
        public static bool CreateFile(string filePath, string data, System.Text.Encoding encoding, bool IsCover = true)
        {
            bool istrue = true;
            try
            {
                filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            try
            {
                // The parent folder is created first so that writing into a new folder succeeds.
                // CreateFolder's result is not checked, so a folder that could not be made shows
                // up as a failed write.
                var directoryPath = GetDirectoryName(filePath);
                if (!System.IO.Directory.Exists(directoryPath))
                {
                    CreateFolder(directoryPath);
                }

                // IsCover true replaces the content. False appends, and AppendAllText creates the
                // file when it is missing, which Append and CreatePath rely on.
                if (IsCover)
                {
                    System.IO.File.WriteAllText(filePath, data, encoding);
                }
                else
                {
                    System.IO.File.AppendAllText(filePath, data, encoding);
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 往文件里面追加内容,如果没有文件则创建.如果有错误返回false
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="data"></param>
        public static bool Append(string filePath, string data)
        {
            // Appends UTF-8 text.
            return FileHelper.Append(filePath, data, System.Text.Encoding.UTF8);
        }
        /// <summary>
        /// 往文件里面追加内容,如果没有文件则创建.如果有错误返回false
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="data"></param>
        /// <param name="encoding"></param>
        public static bool Append(string filePath, string data, System.Text.Encoding encoding)
        {
            // Append is CreateFile without overwriting, so the parent folder and the file are
            // created as needed.
            return FileHelper.CreateFile(filePath, data, encoding, false);
        }
        /// <summary>
        /// 自动创建某路径或文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isDirectory">是否为文件夹，true-文件夹</param>
        /// <returns></returns>
        public static bool CreatePath(string path, bool isDirectory = false)
        {
            bool istrue = true;
            try
            {
                // Existing targets are left untouched and count as success. A new file is created
                // empty by appending "" through CreateFile, which also builds its folder. If a
                // folder has the name being created as a file, the file check fails and creation
                // returns false.
                if (!FileHelper.IsExist(path, isDirectory))
                {
                    if (isDirectory)
                    {
                        istrue = FileHelper.CreateFolder(FileHelper.MapPath(path));
                    }
                    else
                    {
                        istrue = FileHelper.CreateFile(FileHelper.MapPath(path), "", System.Text.Encoding.UTF8, false);
                    }
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 删除文件。 如果删除成功返回true 如果失败返回false
        /// </summary>
        /// <param name="filePath"></param>
        public static bool DeleteFile(string filePath)
        {
            // A file that is already absent counts as success; false means File.Delete threw, for
            // example on a locked file or missing permission.
            bool istrue = true;
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            try
            {
                if (System.IO.File.Exists(_filePath))
                {
                    System.IO.File.Delete(_filePath);
                }
            }
            catch {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 删除文件夹。 如果删除成功返回true 如果失败返回false
        /// </summary>
        /// <param name="folderPathName"></param>
        /// <param name="isDelChild"> 是否删除子文件夹里的文件</param>
        public static bool DeleteFolder(string folderPathName, bool isDelChild = true)
        {
            bool istrue = true;
            string _folderPathName = folderPathName;
            try
            {
                _folderPathName = FileHelper.MapPath(folderPathName);
            }
            catch { }
            try
            {
                // A missing folder counts as success. With isDelChild false the delete is
                // non-recursive and throws for a non-empty folder, which gives false.
                if (System.IO.Directory.Exists(_folderPathName))
                {
                    System.IO.Directory.Delete(_folderPathName, isDelChild);
                }
            }
            catch {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 删除某路径（文件、文件夹均可）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isDirectory">是否为目录</param>
        /// <returns></returns>
        public static bool DeletePath(string path, bool isDirectory = false)
        {
            bool istrue = true;
            try
            {
                // Folders are deleted non-recursively here, so a non-empty folder returns false
                // and needs DeleteFolder or ClearDirectory. An absent path returns true.
                if (FileHelper.IsExist(path, isDirectory))
                {
                    if (isDirectory)
                    {
                        System.IO.Directory.Delete(FileHelper.MapPath(path));
                    }
                    else
                    {
                        System.IO.File.Delete(FileHelper.MapPath(path));
                    }
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 清空文件夹
        /// </summary>
        /// <param name="folderPathName"></param>
        /// <param name="isDeleteSelf"></param>
        public static bool ClearDirectory(string folderPathName, bool isDeleteSelf = false)
        {
            bool istrue = true;
            string _folderPath = folderPathName;
            try
            {
                _folderPath = FileHelper.MapPath(folderPathName);
            }
            catch { }
            try
            {
                // A missing folder is left alone and returns true.
                System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(_folderPath);
                //如果目录存在则删除
                if (theDir.Exists)
                {
                    //删除目录中的所有文件
                    System.IO.FileSystemInfo[] fileArray = theDir.GetFileSystemInfos();
                    if (null != fileArray)
                    {
                        // Files are deleted directly and subfolders recursively. The first failure
                        // stops the loop, leaving later entries in place, and returns false.
                        foreach (System.IO.FileSystemInfo mfileInfo in fileArray)
                        {
                            if (mfileInfo is System.IO.FileInfo)
                            {
                                mfileInfo.Delete();
                            }
                            else
                            {
                                System.IO.Directory.Delete(mfileInfo.FullName, true); //删除子目录
                            }
                        }
                    }

                    //删除自身
                    if (isDeleteSelf)
                    {
                        // By this point the folder is empty, so the non-recursive delete is
                        // enough.
                        FileHelper.DeleteFolder(_folderPath, false);
                    }
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 复制文件。 如果复制成功返回true 如果失败返回false
        /// </summary>
        /// <param name="orignFile"> 原始文件 </param>
        /// <param name="newFile"> 新文件路径 </param>
        /// <param name="isCover"> 如果目标位置已经存在,是否覆盖 </param>
        public static bool CopyFile(string orignFile, string newFile, bool isCover = true)
        {
            bool istrue = true;
            string _orignFile = orignFile;
            try
            {
                _orignFile = FileHelper.MapPath(orignFile);
            }
            catch { }
            string _newFile = newFile;
            try
            {
                _newFile = FileHelper.MapPath(newFile);
            }
            catch { }
            try
            {
                // With isCover false an existing target makes File.Copy throw, giving false; the
                // target folder must already exist.
                System.IO.File.Copy(_orignFile, _newFile, isCover);
            }
            catch {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 从URL下载（二进制）到本地文件
        /// </summary>
        /// <param name="orignFile"></param>
        /// <param name="newPath"></param>
        /// <param name="isCover"></param>
        /// <returns></returns>
        public async static System.Threading.Tasks.Task<bool> DownLoadFileAsync(string orignFile, string newPath, bool isCover = true)
        {
            bool istrue = true;
            try
            {
                if (orignFile.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || orignFile.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || (orignFile.StartsWith("//") && !File.Exists(orignFile)))
                {
                    //url
                    if (orignFile.StartsWith("//"))
                    {
                        orignFile = "http:" + orignFile;
                    }
                    using (System.Net.Http.HttpClient wb = new System.Net.Http.HttpClient())
                    {
                        // The target is mapped and its folder created before the request, so the
                        // FileStream can open.
                        newPath = MapPath(newPath);
                        CreatePath(GetDirectoryName(newPath), true);
                        // GetStreamAsync throws on a non-success status, which ends in false. The
                        // download always overwrites through FileMode.Create; isCover applies only
                        // to the local branch.
                        using (var st = await wb.GetStreamAsync(orignFile))
                        {
                            using (var fs = new FileStream(newPath, FileMode.Create))
                            {
                                // The body is copied synchronously after the awaited request; both
                                // streams and the client are disposed as their using blocks end.
                                st.CopyTo(fs);
                            }
                        }
                    }
                }
                else
                {
                    //local 
                    orignFile = MapPath(orignFile);
                    newPath = MapPath(newPath);
                    CreatePath(GetDirectoryName(newPath), true);
                    // With isCover false an existing target makes File.Copy throw and the method
                    // return false.
                    File.Copy(orignFile, newPath, isCover);
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 复制文件夹。 如果复制成功返回true 如果失败返回false
        /// </summary>
        /// <param name="orignFile">原始文件夹</param>
        /// <param name="newFile"> 目标文件夹 </param>
        /// <param name="isCover">如果目标位置已经存在,是否覆盖</param>
        public static bool CopyFolder(string orignFile, string newFile, bool isCover = true)
        {
            // Copies the source folder itself into the target: "C:\a\src\" copied to "C:\b" ends
            // up as "C:\b\src\", with the files and subfolders below it.
            bool istrue = true;
            string _orignFile = orignFile;
            try
            {
                _orignFile = FileHelper.MapPath(orignFile);
            }
            catch { }
            string _newFile = newFile;
            try
            {
                _newFile = FileHelper.MapPath(newFile);
            }
            catch { }
            try
            {
                string separatorChar = System.IO.Path.DirectorySeparatorChar + "";

                string _FolderName = _orignFile;
                if (_FolderName.EndsWith(separatorChar))
                {
                    // Trailing separators are dropped so that the last segment is the folder's
                    // name: "C:\a\src\" becomes "C:\a\src".
                    _FolderName = _FolderName.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                }
                // When the mapped source contains no separator, no name can be taken, and its
                // contents are copied straight into the target.
                if (_FolderName.IndexOf(System.IO.Path.DirectorySeparatorChar) != -1)
                {
                    // Takes the text from the last separator and removes the separator, leaving
                    // "src" in the example.
                    _FolderName = _FolderName.Substring(_FolderName.LastIndexOf(separatorChar)).Replace(separatorChar, string.Empty);
                    if (!_newFile.EndsWith(separatorChar))
                    {
                        // The target gets a trailing separator so names can be appended directly,
                        // as in "C:\b\" plus "src\".
                        _newFile = _newFile + System.IO.Path.DirectorySeparatorChar;
                    }
                    if (_FolderName != "") _newFile = _newFile + _FolderName + System.IO.Path.DirectorySeparatorChar;
                    // Creates the named target, with any missing parents, before copying into it.
                    if (!System.IO.Directory.Exists(_newFile))
                    {
                        System.IO.Directory.CreateDirectory(_newFile);
                    }
                    System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(_orignFile);

                    System.IO.FileSystemInfo[] fileArray = theDir.GetFileSystemInfos();
                    if (null != fileArray)
                    {
                        foreach (System.IO.FileSystemInfo mfileInfo in fileArray)
                        {
                            if (mfileInfo is System.IO.FileInfo)
                            {
                                // Top-level files keep their names. A failed file copy, for
                                // example an existing target with isCover false, throws to the
                                // catch and stops the rest of the copy.
                                System.IO.File.Copy(mfileInfo.FullName, _newFile + mfileInfo.Name, isCover);
                            }
                            else
                            {
                                // Subfolders are copied recursively with CopyChildFolder, and a failed
                                // one makes the whole copy report false.
                                istrue &= FileHelper.CopyChildFolder(mfileInfo.FullName, _newFile + mfileInfo.Name, isCover);//拷贝子目录
                            }
                        }
                    }
                }
                else
                {
                    //拷贝子目录
                    istrue = FileHelper.CopyChildFolder(_orignFile, _newFile, isCover);
                }
            }
            catch {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 复制子目录
        /// </summary>
        public static bool CopyChildFolder(string orignFile, string newFile, bool isCover = true)
        {
            // Copies the contents of the source folder into the target without adding the source's
            // name, creating the target and any missing parents first.
            bool istrue = true;
            string _orignFile = orignFile;
            try
            {
                _orignFile = FileHelper.MapPath(orignFile);
            }
            catch { }
            string _newFile = newFile;
            try
            {
                _newFile = FileHelper.MapPath(newFile);
            }
            catch { }
            try
            {
                // A trailing separator lets file and subfolder names be appended directly.
                if (!_newFile.EndsWith(System.IO.Path.DirectorySeparatorChar + ""))
                {
                    _newFile = _newFile + System.IO.Path.DirectorySeparatorChar;
                }
                if (!System.IO.Directory.Exists(_newFile))
                {
                    System.IO.Directory.CreateDirectory(_newFile);
                }
                System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(_orignFile);

                System.IO.FileSystemInfo[] fileArray = theDir.GetFileSystemInfos();
                if (null != fileArray)
                {
                    foreach (System.IO.FileSystemInfo mfileInfo in fileArray)
                    {
                        if (mfileInfo is System.IO.FileInfo)
                        {
                            // A failed file copy throws to the catch, so this level returns false
                            // and its remaining entries are skipped.
                            System.IO.File.Copy(mfileInfo.FullName, _newFile + mfileInfo.Name, isCover);
                        }
                        else
                        {
                            // Subfolder results are combined with &=, so one failed subfolder
                            // makes the whole result false while its siblings are still copied.
                            istrue &= FileHelper.CopyChildFolder(mfileInfo.FullName, _newFile + mfileInfo.Name, isCover);//拷贝子目录
                        }
                    }
                }
            }
            catch {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 移动文件。 如果移动成功返回true 如果失败返回false
        /// </summary>
        /// <param name="orignFile"> 原始文件 </param>
        /// <param name="newFile"> 新文件路径 </param>
        /// <param name="isCover"> 如果目标位置已经存在,是否覆盖 </param>
        public static bool MoveFile(string orignFile, string newFile, bool isCover = true)
        {
            bool istrue = true;
            string _orignFile = orignFile;
            try
            {
                _orignFile = FileHelper.MapPath(orignFile);
            }
            catch { }
            string _newFile = newFile;
            try
            {
                _newFile = FileHelper.MapPath(newFile);
            }
            catch { }
            try
            {
                // Paths that differ only in letter case count as the same file; nothing is done
                // and the result is true.
                if (_orignFile.ToLower() != _newFile.ToLower())
                {
                    // The target's parent is created first because CopyFile does not create it.
                    System.IO.DirectoryInfo Parentdir = System.IO.Directory.GetParent(_newFile);//获得上级目录
                    if (null != Parentdir && !Parentdir.Exists)
                    {
                        Parentdir.Create();//不存在就创建好
                    }
                    // The move is a copy followed by deleting the source. If the copy fails,
                    // nothing is deleted. If the delete throws, the copy stays in place and false
                    // is returned.
                    if (FileHelper.CopyFile(_orignFile, _newFile, isCover))
                    {
                        System.IO.File.Delete(_orignFile);
                    }
                    else
                    {
                        istrue = false;
                    }
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 移动文件夹。 如果移动成功返回true 如果失败返回false
        /// </summary>
        /// <param name="orignDir"> 原始文件夹 </param>
        /// <param name="newDir"> 目标文件夹 </param>
        /// <param name="isCover"> 如果目标位置已经存在,是否覆盖 </param>
        public static bool MoveFolder(string orignDir, string newDir, bool isCover = true)
        {
            // Moves the source folder itself under the target: moving "~/upload/tmp" to
            // "~/archive" under root "C:\app\" ends in "C:\app\archive\tmp\".
            bool istrue = true;
            string _orignDir = orignDir;
            try
            {
                _orignDir = FileHelper.MapPath(orignDir);
            }
            catch { }
            string _newDir = newDir;
            try
            {
                _newDir = FileHelper.MapPath(newDir);
            }
            catch { }
            try
            {
                string separatorChar = System.IO.Path.DirectorySeparatorChar + "";
                string _FolderName = _orignDir;
                if (_FolderName.EndsWith(separatorChar))
                {
                    _FolderName = _FolderName.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                }
                if (_FolderName.IndexOf(System.IO.Path.DirectorySeparatorChar) != -1)
                {
                    // Same name extraction as CopyFolder: the text after the last separator.
                    _FolderName = _FolderName.Substring(_FolderName.LastIndexOf(separatorChar)).Replace(separatorChar, string.Empty);
                    if (!_newDir.EndsWith(separatorChar))
                    {
                        _newDir = _newDir + System.IO.Path.DirectorySeparatorChar;
                    }
                    if (_FolderName != "") _newDir = _newDir + _FolderName + System.IO.Path.DirectorySeparatorChar;
                    if (!System.IO.Directory.Exists(_newDir))
                    {
                        System.IO.Directory.CreateDirectory(_newDir);
                    }
                    // Contents move into the newly named folder, and MoveChildFolder removes the
                    // emptied source.
                    istrue = FileHelper.MoveChildFolder(_orignDir, _newDir, isCover);//移动子目录
                }
                else
                {
                    //移动子目录
                    istrue = FileHelper.MoveChildFolder(_orignDir, _newDir, isCover);
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 移动子目录
        /// </summary>
        public static bool MoveChildFolder(string orignDir, string newDir, bool isCover = true)
        {
            bool istrue = true;
            string _orignDir = orignDir;
            try
            {
                _orignDir = FileHelper.MapPath(orignDir);
            }
            catch { }
            string _newDir = newDir;
            try
            {
                _newDir = FileHelper.MapPath(newDir);
            }
            catch { }
            try
            {

                if (!System.IO.Directory.Exists(_newDir))
                {
                    System.IO.Directory.CreateDirectory(_newDir);
                }
                // The source is deleted recursively only when the whole copy reported success. The
                // result of that delete is not checked, so true means the copy completed.
                if (FileHelper.CopyChildFolder(_orignDir, _newDir, isCover))
                {
                    FileHelper.DeleteFolder(_orignDir, true);
                }
                else
                {
                    istrue = false;
                }
            }
            catch
            {
                istrue = false;
            }
            return istrue;
        }
        /// <summary>
        /// 获取子文件集合。如果此路径没有文件返回空集合
        /// </summary>
        /// <param name="filePath">路径.格式如：c:/webapp </param>
        public static System.Collections.Generic.IList<FileInfo> GetChildFile(string filePath)
        {
            // Lists only files directly in the folder, not those in subfolders; a missing or
            // unreadable folder gives an empty list, never null.
            System.Collections.Generic.List<FileInfo> _listFile = new System.Collections.Generic.List<FileInfo>();
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(_filePath);
                System.IO.FileSystemInfo[] fileArray = theDir.GetFileSystemInfos();
                if (null != fileArray)
                {
                    foreach (System.IO.FileSystemInfo mfileInfo in fileArray)
                    {
                        if (mfileInfo is System.IO.FileInfo)
                        {
                            _listFile.Add((System.IO.FileInfo)mfileInfo);
                        }
                    }
                }
            }
            catch { }
            return _listFile;
        }
        /// <summary>
        /// 获取目录树形结构字符串
        /// </summary>
        /// <param name="theDir"> </param>
        /// <param name="nLevel">级数</param>
        /// <param name="Rn"></param>
        public static string FileTreeString(System.IO.DirectoryInfo theDir, int nLevel = 0, string Rn = "")
        {
            // Appends HTML lines to the accumulator Rn and returns it. Nothing is caught here, so
            // a missing folder throws. Each entry is indented with "│&nbsp;" once per level, and
            // folders are bold. A folder's content follows it right away at the next level; for
            // example, a file two levels down gives "│&nbsp;│&nbsp;├&nbsp;name <br />".
            System.IO.FileSystemInfo[] fileArray = theDir.GetFileSystemInfos();
            if (null != fileArray)
            {
                foreach (System.IO.FileSystemInfo mfileInfo in fileArray)
                {
                    if (mfileInfo is System.IO.FileInfo)
                    {
                        // Top-level files get an extra "│&nbsp;" that top-level folders do not.
                        if (nLevel == 0) { Rn = Rn + "│&nbsp;├&nbsp;"; }
                        else
                        {
                            // At nLevel 1 the prefix is "│&nbsp;├&nbsp;", the same as a top-level
                            // file's.
                            string nTreeString = "";
                            for (int i = 1; i <= nLevel; i++)
                            {
                                nTreeString = nTreeString + "│&nbsp;";
                            }
                            Rn = Rn + nTreeString + "├&nbsp;";
                        }

                        Rn = Rn + mfileInfo.Name.ToString() + " <br />";
                    }
                    else if (mfileInfo is System.IO.DirectoryInfo)
                    {
                        if (nLevel == 0)
                            Rn += "├&nbsp;";
                        else
                        {
                            string nTreeString = "";
                            for (int i = 1; i <= nLevel; i++)
                            {
                                nTreeString = nTreeString + "│&nbsp;";
                            }
                            Rn = Rn + nTreeString + "├&nbsp;";
                        }
                        Rn = Rn + "<b>" + mfileInfo.Name.ToString() + "</b><br />";
                        Rn = FileHelper.FileTreeString((System.IO.DirectoryInfo)mfileInfo, nLevel + 1, Rn);
                    }
                }
            }
            return Rn;
        }
        /// <summary>
        /// 获取目录树形结构字符串；如果此路径没有子目录返回""
        /// </summary>
        /// <param name="filePath">路径.格式如：c:/webapp </param>
        public static string FileTreeString(string filePath)
        {
            // Starts from an empty accumulator; an empty folder, a missing folder and any error
            // all give "".
            string str = "";
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(_filePath);
                str = FileHelper.FileTreeString(theDir, 0, str);
            }
            catch
            {
                str = "";
            }
            return str;
        }
        /// <summary>
        /// 获取目录树形结构（FileHelperInfo）
        /// </summary>
        /// <param name="theDir"> </param>
        /// <param name="nLevel">级数</param>
        /// <param name="listfile"></param>
        public static System.Collections.Generic.IList<FileHelperInfo> FileTreeList(System.IO.DirectoryInfo theDir, int nLevel = 0, System.Collections.Generic.IList<FileHelperInfo> listfile = null)
        {
            // A null list is replaced by a new one at the top call. The same list is then passed
            // down and returned, so the whole tree lands in one list.
            if (listfile == null)
            {
                listfile = new System.Collections.Generic.List<FileHelperInfo>();
            }
            // A null directory yields an empty list instead of throwing.
            System.IO.FileSystemInfo[] fileArray = theDir?.GetFileSystemInfos();
            if (null != fileArray)
            {
                foreach (System.IO.FileSystemInfo mfileInfo in fileArray)
                {
                    // Entries are added depth first in the order GetFileSystemInfos returns them,
                    // each folder just before its contents. A top-level folder A holding file x
                    // gives A with Level 0, then x with Level 1.
                    if (mfileInfo is System.IO.FileInfo)
                    {
                        FileHelperInfo h = new FileHelperInfo();
                        h.File = (System.IO.FileInfo)mfileInfo;
                        h.Level = nLevel;
                        listfile.Add(h);
                    }
                    else
                    {
                        FileHelperInfo h = new FileHelperInfo();
                        h.File = mfileInfo;
                        h.Level = nLevel;
                        listfile.Add(h);
                        // The recursion returns the same list instance, so the assignment keeps
                        // the same reference.
                        listfile = FileHelper.FileTreeList(mfileInfo as DirectoryInfo, nLevel + 1, listfile);
                    }
                }
            }
            return listfile;
        }
        /// <summary>
        /// 获取目录树形结构(FileHelperInfo)；出错返回null
        /// </summary>
        /// <param name="filePath">路径.格式如：c:/webapp </param>
        public static System.Collections.Generic.IList<FileHelperInfo> FileTreeList(string filePath)
        {
            // Starts with null so the recursive overload allocates the list. Unlike the string
            // tree, errors such as a missing folder give null here rather than an empty result.
            System.Collections.Generic.IList<FileHelperInfo> listDir = null;
            string _filePath = filePath;
            try
            {
                _filePath = FileHelper.MapPath(filePath);
            }
            catch { }
            try
            {
                System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(_filePath);
                listDir = FileHelper.FileTreeList(theDir, 0, listDir);
            }
            catch { listDir = null; }
            return listDir;
        }
    }
}
