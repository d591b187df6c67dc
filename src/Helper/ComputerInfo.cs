using System;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// This is a usage snapshot filled in by the caller. The String properties are recomputed from
    /// the raw values on each read.
    /// </summary>
    public class ComputerInfo
    {
        /// <summary>
        /// 总内存
        /// </summary>
        public decimal TotalRam { get; set; }

        /// <summary>
        /// Dividing by 1024 and labelling the result GB means the value is taken in MB, so 8000
        /// shows as "7.81GB". ToString follows the current culture's decimal separator.
        /// </summary>
        public string TotalRamString { get { return Math.Round(TotalRam / 1024, 2).ToString() + "GB"; } }

        /// <summary>
        /// 已用内存
        /// </summary>
        public decimal UsedRam { get; set; }

        /// <summary>
        /// 已用内存显示
        /// </summary>
        public string UsedRamString { get { return Math.Round(UsedRam / 1024, 2).ToString() + "GB"; } }

        /// <summary>
        /// 剩余内存
        /// </summary>
        public decimal FreeRam { get; set; }

        /// <summary>
        /// 剩余内存
        /// </summary>
        public string FreeRamString { get { return Math.Round(FreeRam / 1024, 2).ToString() + "GB"; } }

        /// <summary>
        /// 内存使用率
        /// </summary>
        public decimal RAMRate { get; set; }

        /// <summary>
        /// 内存使用率显示
        /// </summary>
        public string RAMRateString { get { return Math.Round(1.000m * RAMRate, 2).ToString() + "%"; } }

        /// <summary>
        /// cpu使用率
        /// </summary>
        public decimal CPURate { get; set; }

        /// <summary>
        /// cpu使用率显示
        /// </summary>
        public string CPURateString { get { return NumberHelper.ShowDecimal(1.000m * CPURate, 2) + "%"; } }
    }
}
