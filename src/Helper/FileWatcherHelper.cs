/*
 * Creates and controls FileSystemWatcher instances. Start builds a watcher for a folder, attaches
 * whichever handlers are given and begins raising events. Stop pauses it and Dispose releases it.
 * The caller keeps the returned watcher and passes it back to Stop or Dispose.
 */
using System.IO;

namespace Clarity.Framework.Helper
{
    public class FileWatcherHelper
    {
        /// <summary>
        /// 启动文件变化监视主程序
        /// </summary>
        /// <param name="watchPath"></param>
        /// <param name="filter"></param>
        /// <param name="notifyFilters"></param>
        /// <param name="isIncludeSubDirectories"></param>
        /// <param name="watcher_Created"></param>
        /// <param name="watcher_Changed"></param>
        /// <param name="watcher_Deleted"></param>
        /// <param name="watcher_Renamed"></param>
        /// <param name="watcher_Error"></param>
        /// <returns></returns>
        public static System.IO.FileSystemWatcher Start(string watchPath, string filter = "*.*",
                                                         System.IO.NotifyFilters notifyFilters = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite,
                                                         bool isIncludeSubDirectories = false,
                                                         System.IO.FileSystemEventHandler watcher_Created = null,
                                                         System.IO.FileSystemEventHandler watcher_Changed = null,
                                                         System.IO.FileSystemEventHandler watcher_Deleted = null,
                                                         System.IO.RenamedEventHandler watcher_Renamed = null,
                                                         System.IO.ErrorEventHandler watcher_Error = null
                                                        )
        {
            // The folder and any missing parents are created first, because FileSystemWatcher
            // rejects a directory that does not exist.
            if (!System.IO.Directory.Exists(watchPath))
            {
                System.IO.Directory.CreateDirectory(watchPath);
            }
            System.IO.FileSystemWatcher watcher;
            // A null or empty filter uses the constructor without a filter, which watches all
            // files.
            if (string.IsNullOrEmpty(filter))
            {
                watcher = new System.IO.FileSystemWatcher(watchPath);
            }
            else
            {
                watcher = new System.IO.FileSystemWatcher(watchPath, filter);

            }
            // Only the handlers that were given are attached; events without a handler go unheard.
            if (watcher_Created != null) { watcher.Created += new System.IO.FileSystemEventHandler(watcher_Created); }
            if (watcher_Changed != null) { watcher.Changed += new System.IO.FileSystemEventHandler(watcher_Changed); }
            if (watcher_Deleted != null) { watcher.Deleted += new System.IO.FileSystemEventHandler(watcher_Deleted); }
            if (watcher_Renamed != null) { watcher.Renamed += new System.IO.RenamedEventHandler(watcher_Renamed); }
            if (watcher_Error != null) { watcher.Error += new System.IO.ErrorEventHandler(watcher_Error); }

            // These settings are applied before EnableRaisingEvents, so events start with the
            // final configuration. The default filter reports file name and last-write changes.
            watcher.IncludeSubdirectories = isIncludeSubDirectories;
            watcher.NotifyFilter = notifyFilters;
            watcher.EnableRaisingEvents = true;
            return watcher;
        }
        /// <summary>
        /// 关闭文件变化监视主程序
        /// </summary>
        /// <param name="fileWatcher"></param>
        public static System.IO.FileSystemWatcher Stop(System.IO.FileSystemWatcher fileWatcher)
        {
            // Only turns event raising off and returns the same watcher. Handlers stay attached,
            // so setting EnableRaisingEvents back to true resumes it.
            fileWatcher.EnableRaisingEvents = false;
            return fileWatcher;
        }

        public static void Dispose(System.IO.FileSystemWatcher fileWatcher)
        {
            // Events are switched off before disposal, and the watcher must not be used
            // afterwards.
            fileWatcher.EnableRaisingEvents = false;
            fileWatcher.Dispose();
        }

    }
}
