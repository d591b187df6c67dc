namespace Clarity.Framework.Enums
{
    /// <summary>
    /// 正则验证比对方式
    /// </summary>
    public enum RegexValidatorCompareType
    {
        /// <summary>
        /// 所有条件都需要满足
        /// </summary>
        And = 0,
        /// <summary>
        /// 只要满足一个条件就可以了
        /// </summary>
        Or = 1
    }
}
