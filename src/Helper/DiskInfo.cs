namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 磁盘信息
    /// </summary>
    public class DiskInfo
    {
        /// <summary>
        /// 磁盘符
        /// </summary>
        public string DiskName { get; set; } = string.Empty;

        /// <summary>
        /// 类型
        /// </summary>
        public string TypeName { get; set; } = string.Empty;

        /// <summary>
        /// 总大小
        /// </summary>
        public long TotalSize { get; set; }

        /// <summary>
        /// 总大小显示
        /// </summary>
        public string TotalSizeString { get { return NumberHelper.ShowDecimal(1.000m * TotalSize / 1024, 2) + "GB"; } }

        /// <summary>
        /// 已用大小
        /// </summary>
        public long UsedSize { get; set; }

        /// <summary>
        /// 已用大小显示
        /// </summary>
        public string UsedSizeString { get { return NumberHelper.ShowDecimal(1.000m * UsedSize / 1024, 2) + "GB"; } }

        /// <summary>
        /// 未用大小
        /// </summary>
        public long FreeSize { get; set; }

        /// <summary>
        /// 未用大小显示
        /// </summary>
        public string FreeSizeString { get { return NumberHelper.ShowDecimal(1.000m * FreeSize / 1024, 2) + "GB"; } }

        /// <summary>
        /// 使用率
        /// </summary>
        public decimal UsedRate { get; set; }

        /// <summary>
        /// 使用率显示
        /// </summary>
        public string UsedRateString { get { return NumberHelper.ShowDecimal(1.000m * UsedRate, 2) + "%"; } }
    }
}
