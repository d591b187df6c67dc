/*
 * Opens a URL in the system's default handler, choosing the launch command by operating system.
 * Any failure, including a URL that maps to an existing local file, is reported as false rather
 * than thrown.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 浏览器操作类
    /// </summary>
    public class BrowserHelper
    {
        /// <summary>
        /// 使用系统默认浏览器打开指定URL
        /// <para>当url不是URL而是本地文件路径时，不会执行，返回false</para>
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool OpenUrl(string url)
        {
            try
            {
                // If FileHelper.MapPath turns the string into an existing file, nothing is
                // launched and false is returned.
                if (FileHelper.IsExist(FileHelper.MapPath(url), false))
                {
                    return false;
                }

                using Process p = new Process();
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    p.StartInfo = new ProcessStartInfo("xdg-open", url);
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    p.StartInfo = new ProcessStartInfo("open", url);
                }
                else
                {
                    // On other platforms the URL itself is the file name, and UseShellExecute lets
                    // the shell pick the registered handler.
                    p.StartInfo = new ProcessStartInfo()
                    {
                        FileName = url,
                        UseShellExecute = true,
                        Verb = "open",
                    };
                }
                p.StartInfo.CreateNoWindow = true;
                // Reports whether Process.Start started a process; exceptions from the lookup or
                // the launch are caught below and also give false.
                return p.Start();
            }
            catch
            {
                return false;
            }
        }
    }
}
