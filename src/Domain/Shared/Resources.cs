namespace Clarity.Framework.Domain.Shared
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// 嵌入资源。
    /// Stand-in: the default font that the code names (Alibaba PuHuiTi) is served by no package
    /// registry here, so AlibabaPuHuiTiRegular holds WenQuanYi Micro Hei (wqy-microhei.ttc,
    /// Apache-2.0, from Debian's fonts-wqy-microhei), which covers Latin and CJK.
    /// </summary>
    public static class Resources
    {
        private static byte[] _alibabaPuHuiTiRegular;

        /// <summary>
        /// 默认字体文件的字节（读取第 0 个字体）
        /// </summary>
        public static byte[] AlibabaPuHuiTiRegular => _alibabaPuHuiTiRegular ??= Read("Clarity.Framework.Domain.Shared.AlibabaPuHuiTiRegular");

        private static byte[] Read(string name)
        {
            using var stream = typeof(Resources).Assembly.GetManifestResourceStream(name);
            using var mem = new MemoryStream();
            stream.CopyTo(mem);
            return mem.ToArray();
        }
    }
}
