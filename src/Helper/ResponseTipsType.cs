namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 模型验证结果类型
    /// </summary>
    public enum ResponseTipsType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// Informational result, neither an error nor a success.
        /// </summary>
        Info,

        Error,

        Success,
    }
}
