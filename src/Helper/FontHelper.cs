namespace Clarity.Framework.Helper {

    using Clarity.Framework.Domain.Shared;
    using SkiaSharp;
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Creates SkiaSharp fonts from a family name, file path, bytes or stream. Whenever loading
    /// throws, it falls back to the embedded default font.
    /// </summary>
    public static class FontHelper
    {
        private const string DefaultFontName = "Alibaba PuHuiTi";
        /// <summary>
        /// Any of these names selects the embedded font instead of a system lookup.
        /// </summary>
        private static readonly string[] DefaultFontNames = new[] { DefaultFontName, "阿里巴巴普惠体", "AlibabaPuHuiTi", "AlibabaPuHuiTiRegular", "Alibaba-PuHuiTi-Regular" };

        /// <summary>
        /// 获取默认字体（默认字体适用字体嵌入到程序内部）
        /// </summary>
        /// <returns></returns>
        private static SKTypeface GetDefaultFont()
        {
            using (var mem = new MemoryStream(Resources.AlibabaPuHuiTiRegular))
            {
                // Face index 0 is the first face in the embedded font file.
                return SKFontManager.Default.CreateTypeface(mem, 0);
            }
        }

        private static SKTypeface GetSKTypeface(string fontFile, SKFontStyle fontStyle)
        {
            try
            {
                // Blank input or a default name gives the embedded font. Otherwise an existing
                // file path is loaded from disk, and anything else is looked up as an installed
                // family name, in the face closest to the requested weight and slant.
                if (!string.IsNullOrWhiteSpace(fontFile) && !DefaultFontNames.Contains(fontFile))
                {
                    if (System.IO.File.Exists(fontFile))
                    {
                        return SKFontManager.Default.CreateTypeface(fontFile, 0);
                    }

                    return SKFontManager.Default.MatchFamily(fontFile, fontStyle);
                }

                return GetDefaultFont();
            }
            catch
            {
                // Any error while loading falls back to the embedded font.
                return GetDefaultFont();
            }
        }

        private static SKTypeface GetSKTypeface(byte[] fontBytes)
        {
            try
            {

                // CreateCopy copies the bytes, so the caller's array may be changed afterwards.
                using (SKData data = SKData.CreateCopy(fontBytes))
                {
                    return SKFontManager.Default.CreateTypeface(data, 0);
                }
            }
            catch
            {
                return GetDefaultFont();
            }

        }

        private static SKTypeface GetSKTypeface(Stream fontStream)
        {
            try
            {

                // The stream is not disposed here; the caller keeps ownership of it.
                return SKFontManager.Default.CreateTypeface(fontStream, 0);

            }
            catch
            {
                return GetDefaultFont();
            }

        }

        /// <summary>
        /// 创建 SKFont
        /// </summary>
        /// <param name="fontFile"></param>
        /// <param name="fontSize"></param>
        /// <param name="weight">400: Normal, 500: Medium, 900: Bold</param>
        /// <param name="slant">默认不变形</param>
        /// <returns></returns>
        public static SKFont CreateFont(string fontFile = DefaultFontName, int fontSize = 14, int weight = 400, SKFontStyleSlant slant = SKFontStyleSlant.Upright)
        {
            var fontStyle = new SKFontStyle(weight, (int)SKFontStyleWidth.Normal, slant);
            var typeface = GetSKTypeface(fontFile, fontStyle);

            var font = new SKFont(typeface);
            font.Size = fontSize;
            // Uses grayscale antialiasing, not subpixel rendering.
            font.Edging = SKFontEdging.Antialias;
            return font;
        }

        /// <summary>
        /// 创建 SKFont
        /// </summary>
        /// <param name="fontBytes"></param>
        /// <param name="fontSize"></param>
        /// <param name="weight">400: Normal, 500: Medium, 900: Bold</param>
        /// <param name="slant">默认不变形</param>
        /// <returns></returns>
        public static SKFont CreateFont(byte[] fontBytes, int fontSize = 14, int weight = 400, SKFontStyleSlant slant = SKFontStyleSlant.Upright)
        {
            // A typeface loaded from a file, bytes or a stream is kept as it is.
            var typeface = GetSKTypeface(fontBytes);

            var font = new SKFont(typeface);
            font.Size = fontSize;
            font.Edging = SKFontEdging.Antialias;
            return font;
        }

        /// <summary>
        /// 创建 SKFont
        /// </summary>
        /// <param name="fontStream"></param>
        /// <param name="fontSize"></param>
        /// <param name="weight">400: Normal, 500: Medium, 900: Bold</param>
        /// <param name="slant">默认不变形</param>
        /// <returns></returns>
        public static SKFont CreateFont(Stream fontStream, int fontSize = 14, int weight = 400, SKFontStyleSlant slant = SKFontStyleSlant.Upright)
        {
            // A typeface loaded from a file, bytes or a stream is kept as it is.
            var typeface = GetSKTypeface(fontStream);

            var font = new SKFont(typeface);
            font.Size = fontSize;
            font.Edging = SKFontEdging.Antialias;
            return font;
        }
    }

}
