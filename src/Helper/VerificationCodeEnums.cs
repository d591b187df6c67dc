using System.ComponentModel;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 验证码字符串类型
    /// </summary>
    public enum VerificationCodeChar
    {
        /// <summary>
        /// 数字
        /// </summary>
        [Description("数字")]
        Number,
        /// <summary>
        /// 字母
        /// </summary>
        [Description("字母")]
        Letter,
        /// <summary>
        /// 数字和字母
        /// </summary>
        [Description("数字和字母")]
        NumberLetter,
        /// <summary>
        /// 汉字
        /// </summary>
        [Description("汉字")]
        Chinese,
        /// <summary>
        /// 加减(+-)
        /// </summary>
        [Description("加减")]
        AddOrDiff,
        /// <summary>
        /// 加减乘除(+-*/)
        /// </summary>
        [Description("加减乘除")]
        Calculation,
    }
    /// <summary>
    /// 运算验证码运算类型
    /// </summary>
    public enum VerificationCalculationCode
    {
        /// <summary>
        /// 加法
        /// </summary>
        [Description("加法")]
        Addition,
        /// <summary>
        /// 减法
        /// </summary>
        [Description("减法")]
        Subtraction,
        /// <summary>
        /// 乘法
        /// </summary>
        [Description("乘法")]
        Multiplication,
        /// <summary>
        /// 除法
        /// </summary>
        [Description("除法")]
        Division
    }
}
