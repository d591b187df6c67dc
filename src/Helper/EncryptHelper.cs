namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 编码帮助类
    /// </summary>
    public static class EncryptHelper
    {
        /// <summary>
        /// 获取图片字节的 Base64 字符串
        /// </summary>
        public static Task<string> GetImageBase64StringAsync(byte[] bytes) => Task.FromResult(bytes.EncodeBase64Byte());
    }
}
