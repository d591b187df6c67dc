/*
 * Pairs a file or folder entry with its depth; FileTreeList adds one per entry, giving Level 0 to
 * the top folder's direct children.
 */
using System.IO;

namespace Clarity.Framework.Helper
{
    public class FileHelperInfo
    {
        private int _Level = 0;
        private FileSystemInfo _File;
        /// <summary>
        /// 目录级数
        /// </summary>
        public int Level { get => _Level; set => _Level = value; }
        /// <summary>
        /// FileInfo、DirectoryInfo
        /// </summary>
        public FileSystemInfo File { get => _File; set => _File = value; }
    }
}
