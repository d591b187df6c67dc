/*
 * Picks the right image manager for a file, an image, a byte array or a stream by probing its
 * format with ImageMagick: GIF, GIF87 and APNG go to the frame-based GifManager, everything else
 * to ImageManager. It also keeps a table from file extensions to ImageMagick formats and uses it
 * in reverse to name the extension of a stream's data.
 */
using ImageMagick;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 图片助手类
    /// </summary>
    public class ImageHelper
    {
        #region 图像类型
        /// <summary>
        /// Several extensions share one format, such as jpg, jpeg, jpe and jfif for Jpeg, or bmp,
        /// dib and rle for Bmp.
        /// </summary>
        static readonly Dictionary<string, MagickFormat> allImageFormats = new Dictionary<string, MagickFormat>() {
            { "webp", MagickFormat.WebP },
            //位图
            { "bmp", MagickFormat.Bmp },
            { "dib", MagickFormat.Bmp },
            { "rle", MagickFormat.Bmp },
            //动态图
            { "gif", MagickFormat.Gif },
            //来自网络差分辨率图，支持渐进式变例
            { "jpg", MagickFormat.Jpeg },
            { "jpeg", MagickFormat.Jpeg },
            { "jpe", MagickFormat.Jpeg },
            { "jfif", MagickFormat.Jpeg },
            //可压缩图，无损图，支持渐进式变例
            { "png", MagickFormat.Png },
            { "apng", MagickFormat.APng },
            //高质量无损压缩图，支持多图层，不支持渐进式变例等，大小比PNG大一倍
            { "tif", MagickFormat.Tiff },
            { "tiff", MagickFormat.Tiff },
            //Windows专有矢量图
            { "emf", MagickFormat.Emf },
            //Windows专有启动图标
            { "ico", MagickFormat.Ico },
            //Windows专有平面图
            { "wmf", MagickFormat.Wmf },
            //Web矢量图
            { "svg", MagickFormat.Svg },
            { "svgz", MagickFormat.Svgz }
        };
        #endregion

        #region 静态方法
        /// <summary>
        /// 从文件路径创建图像管理器
        /// </summary>
        /// <returns>图像管理器</returns>
        public static ImageManager From(string filePath)
        {
            // The file is probed once for its format, then opened again by the chosen manager.
            var info = new MagickImageInfo(filePath);
            // && binds tighter than ||, so a null info fails the first check, and ?. keeps the
            // Gif87 check from throwing.
            if (info != null && (info.Format == MagickFormat.Gif || info.Format == MagickFormat.APng) || info?.Format == MagickFormat.Gif87)
            {
                return new GifManager(filePath);
            }
            return new ImageManager(filePath);
        }

        /// <summary>
        /// 从SKImage创建图像管理器
        /// </summary>
        /// <param name="img">SKImage对象</param>
        /// <returns>图像管理器</returns>
        public static ImageManager From(SkiaSharp.SKImage img)
        {
            // The image is encoded only so its format can be probed; a non-animated format passes
            // the original SKImage on instead of the bytes.
            using var data = img.Encode();
            using var stream = data.AsStream();
            // Reading format info moves the stream, so it is rewound for the frame manager.
            var info = new MagickImageInfo(stream);
            stream.Position = 0;
            if (info != null && (info.Format == MagickFormat.Gif || info.Format == MagickFormat.APng) || info?.Format == MagickFormat.Gif87)
            {
                return new GifManager(stream);
            }
            return new ImageManager(img);
        }

        /// <summary>
        /// 从字节数组创建图像管理器
        /// </summary>
        public static ImageManager From(byte[] bytes)
        {
            // The manager closes the stream it is given here, since the array wrapper belongs to
            // no caller.
            return From(new MemoryStream(bytes), true);
        }

        /// <summary>
        /// 从流创建图像管理器
        /// </summary>
        public static ImageManager From(Stream stream, bool isCloseStream = false)
        {
            // The stream is read for its format and then rewound to where it was, so the chosen
            // manager decodes from the same start.
            var position = stream.Position;
            // Reading and setting Position requires a seekable stream.
            var info = new MagickImageInfo(stream);
            stream.Position = position;
            if (info != null && (info.Format == MagickFormat.Gif || info.Format == MagickFormat.APng) || info?.Format == MagickFormat.Gif87)
            {
                // isCloseStream passes through, so the caller's choice of ownership applies to
                // whichever manager is built.
                return new GifManager(stream, isCloseStream);
            }
            return new ImageManager(stream, isCloseStream);
        }
        #endregion

        #region 图像类型
        /// <summary>
        /// 图像类型
        /// </summary>
        public static Dictionary<string, MagickFormat> AllImageFormats => allImageFormats;

        /// <summary>
        /// 获取图像类型
        /// </summary>
        /// <param name="stream">图像数据流</param>
        /// <returns>图像类型</returns>
        public static string GetExtension(System.IO.Stream stream)
        {
            // Any read failure gives an empty string instead of an exception.
            try
            {
                var imageInfo = new MagickImageInfo(stream);
                if (imageInfo != null)
                {
                    // FirstOrDefault returns only the first matching key for a format shared by
                    // several extensions, and a format missing from the table yields the default
                    // pair, whose null Key becomes an empty string.
                    return AllImageFormats.FirstOrDefault(x => x.Value == imageInfo.Format).Key ?? "";
                }
            }
            catch { }
            return "";
        }
        #endregion

    }
}
