namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 数字帮助类
    /// </summary>
    public static class NumberHelper
    {
        /// <summary>
        /// 按指定的小数位数显示数字
        /// </summary>
        public static string ShowDecimal(decimal value, int digits) => value.ToString("F" + digits);
    }
}
