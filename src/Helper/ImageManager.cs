/*
 * Wraps one SkiaSharp bitmap and offers chainable edits, encoding and saving on it. Editing
 * methods hand a static worker to ModifyImage, which runs it under a lock on the instance. Workers
 * that return nothing redraw the same bitmap through an SKCanvas, while Clip, Cut, Resize and
 * RotateAll build a new bitmap that replaces Image, and the old one is disposed. Rectangle
 * overloads become paths through GetLockPath, and path overloads clip the canvas through
 * DrawBitmap so only pixels inside the path change. Constructors copy their source into a fresh
 * premultiplied bitmap, and SaveAsync and EncodeDataAsync encode it, PNG by default, under the
 * same lock.
 */
using SkiaSharp;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Image is the only pixel state. Every chained call, such as Gray().Resize(100, 100), edits
    /// that bitmap in place or swaps it, and returns the same object rather than a copy. Call Clone
    /// first when the original must survive the edits. After Disposing has run, Image is null,
    /// Width and Height report 0, edits are ignored and the save methods return false.
    /// </summary>
    public class ImageManager : Disposable
    {
        #region 构造函数和常用的调用方法

        /// <summary>
        /// The bitmap that every operation reads and writes. Only ModifyImage(Func) replaces it and
        /// only Disposing clears it. It stays null for an instance built with the internal
        /// parameterless constructor.
        /// </summary>
        private SKBitmap Image = null;

        /// <summary>
        /// Colour type for the bitmaps the constructors allocate. Field initializers run before any
        /// constructor body, so the value is set by the time Image is created. Clip, Cut, Resize
        /// and RotateAll allocate with SKImageInfo.PlatformColorType directly, which matches this
        /// default.
        /// </summary>
        private SKColorType colorType = SKImageInfo.PlatformColorType;

        /// <summary>
        /// Premultiplied alpha: stored colour channels are multiplied by alpha, so a
        /// half-transparent white is stored with its colour channels at about half of 255.
        /// </summary>
        private SKAlphaType alphaType = SKAlphaType.Premul;

        /// <summary>
        /// Leaves Image null. From then on ModifyImage ignores every edit, Width and Height return
        /// 0, and SaveAsync and EncodeDataAsync report failure for as long as the instance lives.
        /// </summary>
        internal ImageManager() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public ImageManager(int width, int height)
        {
            // The new bitmap's starting memory is not relied on. The clear below sets every pixel
            // to ColorHelper.Transparent before the instance is handed out.
            Image = new SKBitmap(width, height, colorType, alphaType);

            // Routed through ModifyImage so that the initial clear takes the same lock and null
            // check as any later edit.
            ModifyImage(image =>
            {
                using SKCanvas canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
            });
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="img"></param>
        public ImageManager(SKImage img)
        {
            // Allocates a bitmap of the source's size in this instance's own colour type and alpha
            // type. Drawing img into it at the origin copies every pixel, so later edits never
            // touch img. img is not disposed here and stays owned by the caller.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                // DrawImage converts from img's colour type into colorType and alphaType. Because
                // of the clear before it, transparent source pixels stay transparent instead of
                // showing leftover memory.
                canvas.DrawImage(img, 0, 0);
            });
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="img"></param>
        public ImageManager(SKBitmap img)
        {
            // Clone uses this constructor. The source bitmap is read only through a temporary
            // SKImage, so the caller's bitmap is neither changed nor disposed.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                // The temporary SKImage lives only for this lambda. It is disposed after DrawImage
                // has finished copying its pixels into Image.
                using var source = SKImage.FromBitmap(img);
                canvas.DrawImage(source, 0, 0);
            });
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filePath"></param>
        public ImageManager(string filePath)
        {
            //从文件获取图片
            using SKImage img = SKImage.FromEncodedData(filePath);

            // Image takes the decoded size, so a 640x480 file gives a 640x480 bitmap. The decoded
            // image is disposed when the constructor returns, and by then its pixels have been
            // drawn into Image.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                canvas.DrawImage(img, 0, 0);
            });
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="data"></param>
        public ImageManager(SKData data, SKRectI sKRect)
        {
            //获取图片
            using SKImage img = SKImage.FromEncodedData(data, sKRect);

            // Decodes data and keeps only the sKRect subset, so Image has the subset's size. For
            // example, the rectangle (10, 10, 110, 60) yields a 100x50 bitmap. data stays owned by
            // the caller.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                canvas.DrawImage(img, 0, 0);
            });
        }

        public ImageManager(SKData data)
        {
            //获取图片
            using SKImage img = SKImage.FromEncodedData(data);

            // Same as the subset constructor, but keeps the whole decoded image. The caller keeps
            // ownership of data.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                canvas.DrawImage(img, 0, 0);
            });
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="data"></param>
        public ImageManager(byte[] bytes)
        {
            //获取图片
            using SKImage img = SKImage.FromEncodedData(bytes);

            // Decodes the byte array directly. ImageManager.From(byte[]) does not use this
            // constructor; it goes through the Stream constructor with a MemoryStream.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                canvas.DrawImage(img, 0, 0);
            });
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="data"></param>
        public ImageManager(Stream stream, bool isCloseStream = false)
        {
            //获取图片
            using SKImage img = SKImage.FromEncodedData(stream);

            // The stream is read by the decoder and closed afterwards only when isCloseStream is
            // true. Otherwise the caller remains responsible for disposing it.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                canvas.DrawImage(img, 0, 0);
            });

            //关流
            if (isCloseStream)
            {
                // Reached only after decoding and drawing are finished, so closing cannot cut the
                // read short. From(byte[]) depends on this branch to release the MemoryStream it
                // creates.
                stream.Close();
                stream.Dispose();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="data"></param>
        public ImageManager(SKStream stream, bool isCloseStream = false)
        {
            //获取图片
            using SKImage img = SKImage.FromEncodedData(stream);

            // SKStream form of the stream constructor. The SKStream stays with the caller unless
            // isCloseStream is true.
            Image = new SKBitmap(img.Width, img.Height, colorType, alphaType);

            //绘制图片
            ModifyImage(image =>
            {
                using var canvas = new SKCanvas(image);
                canvas.Clear(ColorHelper.Transparent);
                canvas.DrawImage(img, 0, 0);
            });

            //关流
            if (isCloseStream)
            {
                // Disposed only after the decoded image has been drawn into Image.
                stream.Dispose();
            }
        }

        #endregion

        #region 基本操作

        /// <summary>
        /// 宽度
        /// </summary>
        public virtual int Width => Image?.Width ?? 0;

        /// <summary>
        /// 高度
        /// </summary>
        public virtual int Height => Image?.Height ?? 0;

        /// <summary>
        /// 保存到文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="format">图片类型</param>
        /// <param name="quality">图片质量</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public virtual async Task<bool> SaveAsync(string filePath, SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
        {
            // Any exception from creating the folder, opening the file or encoding is caught and
            // reported as false, so callers receive no exception detail, only the flag.
            try
            {
                // Directory.GetParent returns null when the path is a root, such as a bare drive
                // root. That case is rejected with false before any file is touched.
                var dir = Directory.GetParent(filePath);
                if (dir == null)
                {
                    return false;
                }

                // A missing folder is created, together with any missing parent folders, before
                // File.Create opens the file.
                if (!dir.Exists)
                {
                    dir.Create();
                }

                using FileStream stream = File.Create(filePath);

                // Awaited inside the using scope, so the FileStream stays open until the encoded
                // bytes have been written and is disposed afterwards. File.Create replaces any
                // existing file with the same name.
                return await SaveAsync(stream, format, quality, cancellationToken);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 保存到文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="format">图片类型</param>
        /// <param name="quality">图片质量</param>
        /// <returns></returns>
        public virtual bool Save(string filePath, SKEncodedImageFormat? format = null, int quality = 100)
        {
            // Blocks the calling thread on SaveAsync and passes no cancellation token. Because the
            // file SaveAsync catches its own exceptions, this also returns false instead of
            // throwing.
            return SaveAsync(filePath, format, quality).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 字节流保存
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="format">图片类型</param>
        /// <param name="quality">图片质量</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public virtual async Task<bool> SaveAsync(Stream stream, SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
        {
            // With no bitmap, the stream is left untouched and false comes back without starting
            // any work.
            if (Image == null)
            {
                return false;
            }

            // The encode-and-write step runs through TaskHelper.Run with the caller's optional
            // token, and the bool this method returns comes from that call.
            return await TaskHelper.Run(() =>
            {
                // Takes the same lock as ModifyImage, so encoding never reads a bitmap that
                // another thread is halfway through editing or replacing. A null format means PNG,
                // and quality goes to the encoder as given, 100 by default.
                lock (this)
                {
                    //SKEncodedImageFormat  PNG 效率较低，但是图片质量比较好，JPEG 效率高 但是图片质量不是不是默认的好
                    using SKData image = Image.Encode(format ?? SKEncodedImageFormat.Png, quality);
                    //保存图片
                    image.SaveTo(stream);
                }
            }, cancellationToken);
        }

        /// <summary>
        /// 字节流保存
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="format">图片类型</param>
        /// <param name="quality">图片质量</param>
        /// <returns></returns>
        public virtual bool Save(Stream stream, SKEncodedImageFormat? format = null, int quality = 100)
        {
            // Blocking wrapper over the stream SaveAsync, with no cancellation token. The stream
            // stays open, and the caller disposes it.
            return SaveAsync(stream, format, quality).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取 图片的字符串
        /// </summary>
        /// <param name="format"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public virtual async Task<(bool, byte[])> EncodeDataAsync(SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
        {
            // No bitmap yields (false, null). EncodeBase64Async turns that into an empty string,
            // and EncodeData into null.
            if (Image == null)
            {
                return (false, null);
            }

            return await TaskHelper.Run(() =>
            {
                // Same lock as ModifyImage. The encoded bytes are both produced and copied out
                // while the lock is held.
                lock (this)
                {
                    //SKEncodedImageFormat  PNG 效率较低，但是图片质量比较好，JPEG 效率高 但是图片质量不是不是默认的好
                    using SKData image = Image.Encode(format ?? SKEncodedImageFormat.Png, quality);
                    // ToArray copies the bytes out of the SKData before the using disposes it,
                    // because the span points into SKData's own memory. If Encode produced no
                    // data, the array is null.
                    return image != null ? image.AsSpan().ToArray() : null;
                }
            }, cancellationToken);
        }

        /// <summary>
        /// 获取 图片的字符串
        /// </summary>
        /// <param name="format"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public virtual byte[] EncodeData(SKEncodedImageFormat? format = null, int quality = 100)
        {
            // Blocks on EncodeDataAsync through .Result and keeps only the bytes. A missing bitmap
            // or a failed encode both show up as null.
            return EncodeDataAsync(format, quality).Result.Item2;
        }

        /// <summary>
        ///  获取 图片的字符串
        /// </summary>
        /// <param name="format"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public virtual async Task<string> EncodeBase64Async(SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
        {
            var result = await EncodeDataAsync(format, quality, cancellationToken);
            // Both checks matter: the flag covers a missing bitmap, and the null check covers an
            // encode that produced no bytes.
            if (result.Item1 && result.Item2 != null)
            {
                return await EncryptHelper.GetImageBase64StringAsync(result.Item2);
            }

            // An empty string signals failure. Callers cannot tell a missing bitmap from an
            // encoding failure.
            return "";
        }

        /// <summary>
        ///  获取 图片的字符串
        /// </summary>
        /// <param name="format"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public virtual string EncodeBase64(SKEncodedImageFormat? format = null, int quality = 100)
        {
            // Blocks on EncodeBase64Async through .Result, without a cancellation token.
            return EncodeBase64Async(format, quality).Result;
        }

        public virtual SKImage GetImage()
        {
            // Builds an SKImage from the current bitmap without taking the lock. The caller owns
            // the returned image and disposes it.
            return SKImage.FromBitmap(Image);
        }

        public override void Disposing()
        {
            // Releases the bitmap first, then nulls the field, so every later call sees the
            // no-image state instead of a disposed bitmap.
            Image?.Dispose();
            Image = null;
            base.Disposing();
        }

        public virtual ImageManager Clone()
        {
            // With no bitmap, the clone is a fresh 1x1 instance cleared to ColorHelper.Transparent
            // rather than another empty one, so edits on it do something.
            if (Image == null)
            {
                return new ImageManager(1, 1);
            }

            // The SKBitmap constructor draws the pixels into a new bitmap, so edits on the clone
            // never reach this instance. Image is read here without the lock.
            return new ImageManager(Image);
        }

        /// <summary>
        ///  时间修改编辑器
        /// </summary>
        /// <returns></returns>
        public virtual void ModifyImage(Action<SKBitmap> doAction)
        {
            // lock(this) serialises edits with SaveAsync and EncodeDataAsync, which lock the same
            // object, so an encode never sees a half-drawn result. Outside code that locks this
            // instance also holds up edits.
            lock (this)
            {
                // A disposed instance or a null action ends here quietly. That is why chained
                // calls on a disposed instance have no effect and raise no error.
                if (Image == null || doAction == null)
                {
                    return;
                }
                doAction?.Invoke(Image);
            }
        }

        /// <summary>
        ///  时间修改编辑器
        /// </summary>
        /// <returns></returns>
        public virtual void ModifyImage(Func<SKBitmap, SKBitmap> doFunc)
        {
            // Used by the operations whose worker returns a bitmap: Clip, Cut, Resize,
            // ResizeWidth, ResizeHeight and RotateAll. Each can hand back either a new bitmap or
            // its input.
            lock (this)
            {
                if (Image == null || doFunc == null)
                {
                    return;
                }
                // Image takes whatever the function returns. Several helpers return their input
                // unchanged when there is nothing to do, so the returned bitmap can be the same
                // instance that was passed in; only a replaced bitmap is released.
                var old = Image;
                // If doFunc returns null, Image becomes null and the old bitmap is still disposed.
                // The instance is then in the same state as after Disposing.
                Image = doFunc?.Invoke(Image);
                if (!ReferenceEquals(old, Image)) old.Dispose();
            }
        }

        /// <summary>
        ///  获取合法的颜色范围
        /// </summary>
        /// <returns></returns>
        internal static int GetColorValue(int val)
        {
            // Clamps to the byte range used for colour channels: -20 gives 0, 300 gives 255 and
            // 128 stays 128.
            if (val < 0)
            {
                return 0;
            }
            else if (val > 255)
            {
                return 255;
            }
            return val;
        }

        /// <summary>
        ///  获取合法的颜色范围
        /// </summary>
        /// <returns></returns>
        internal static int GetColorValue(float val)
        {
            // The cast truncates toward zero before clamping, so 254.9 gives 254 and -0.7 gives 0.
            return GetColorValue((int)val);
        }

        /// <summary>
        /// 创建一个圆形路径用于裁切时绘图
        /// </summary>
        /// <param name="x">坐标x</param>
        /// <param name="y">坐标y</param>
        /// <param name="radius">半径</param>
        /// <returns></returns>
        public static SKPath CreatShapeCircle(int x, int y, int radius)
        {
            // Builds a circle path centred on (x, y) with the given radius, for the SKPath
            // overloads. The caller owns the path and disposes it after use.
            var circlePath = new SKPath();
            circlePath.AddCircle(x, y, radius);
            circlePath.Close();
            return circlePath;
        }

        /// <summary>
        /// 创建一个三角形路径用于裁切时绘图
        /// </summary>
        /// <param name="A">顶点A</param>
        /// <param name="B">顶点B</param>
        /// <param name="C">顶点C</param>
        /// <returns></returns>
        public static SKPath CreatShapeTriangle(SKPoint A, SKPoint B, SKPoint C)
        {
            // Three-point path for the SKPath overloads. The Close call adds the edge from C back
            // to A, so the clip encloses the triangle.
            var circlePath = new SKPath();
            circlePath.MoveTo(A);
            circlePath.LineTo(B);
            circlePath.LineTo(C);
            circlePath.Close();
            return circlePath;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="sKPath"></param>
        /// <param name="doAction"></param>
        public static void DrawBitmap(SKCanvas canvas, SKPath shapePath, Action doAction)
        {
            // Saves the canvas state. Restore then removes both the clip and any transform the
            // action applies, such as the Scale in the Flip methods or the RotateDegrees in
            // RotateInner.
            canvas.Save();
            //将画布按指定的路径进行裁切，以便于进行绘制
            canvas.ClipPath(shapePath, SKClipOperation.Intersect);

            // Everything drawn in the action lands only inside shapePath, intersected with any
            // clip already on the canvas. A null action simply saves and restores.
            doAction?.Invoke();

            // Restore must follow the action. Otherwise the clip or a transform would leak into
            // later drawing on the same canvas, such as the unclipped draw in Rotate.
            canvas.Restore();
        }

        /// <summary>
        /// 获取位图指定的位置矩形
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        private static (int minX, int minY, int maxX, int maxY) GetPixelsRect(int width, int height, SKRect rect)
       => (
           minX: Math.Min(Math.Max((int)rect.Left, 0), width),
           minY: Math.Min(Math.Max((int)rect.Top, 0), height),
           maxX: Math.Min(Math.Max((int)rect.Right, 0), width),
           maxY: Math.Min(Math.Max((int)rect.Bottom, 0), height)
       );

        /// <summary>
        /// 获取锁定的操作区域[x,y,width,height]
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="imgWidth"></param>
        /// <param name="imgHeight"></param>
        /// <returns></returns>
        private static SKPath GetLockPath(int x, int y, int width, int height, int imgWidth, int imgHeight)
        {
            var skPath = new SKPath();
            // A negative width or height means "up to the image's right or bottom edge"; otherwise
            // that edge is capped at the image size. Example: x 10, y 20, width -1, height 50 on a
            // 200x60 image gives the rectangle (10, 20, 200, 60), since 20 + 50 exceeds 60. x and
            // y are not clamped.
            skPath.AddRect(new SKRect(x, y, width < 0 ? imgWidth : Math.Min(imgWidth, x + width), height < 0 ? imgHeight : Math.Min(imgHeight, y + height)));
            skPath.Close();
            return skPath;
        }

        /// <summary>
        /// 是否可以编辑
        /// </summary>
        /// <param name="skimg"></param>
        /// <returns></returns>
        private static bool isCanEdit(SKBitmap skimg)
        {
            // Workers check this before creating a canvas. A null bitmap, or one with zero width
            // or height, makes them return without drawing.
            return skimg != null && skimg.Width > 0 && skimg.Height > 0;
        }

        #endregion

        #region 处理图片

        /// <summary>
        /// 调整透明度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Alpha(int alphaPercentage)
        {
            // The lambda returns nothing, so the Action overload of ModifyImage is chosen and the
            // bitmap is edited in place. Returning this lets calls chain, as in
            // Alpha(50).Gray().Save(path).
            ModifyImage((SKBitmap image) => Alpha(image, alphaPercentage));
            return this;
        }

        /// <summary>
        /// 调整透明度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Alpha(SKBitmap skimg, int alphaPercentage)
        {
            // Whole-image form: the rectangle 0, 0, Width, Height becomes a path covering the
            // entire bitmap.
            Alpha(skimg, alphaPercentage, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 调整透明度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Alpha(int alphaPercentage, int x, int y, int width, int height)
        {
            // Rectangle form. Negative width or height reaches to the image edge, as GetLockPath
            // describes.
            ModifyImage((SKBitmap image) => Alpha(image, alphaPercentage, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 调整透明度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Alpha(SKBitmap skimg, int alphaPercentage, int x, int y, int width, int height)
        {
            // The temporary path is disposed when this method returns, after the path worker has
            // finished drawing with it.
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Alpha(skimg, alphaPercentage, skPath);
        }

        /// <summary>
        /// 调整透明度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Alpha(int alphaPercentage, SKPath path)
        {
            // The caller keeps ownership of path. It is used only while ModifyImage runs and is
            // not stored.
            ModifyImage((SKBitmap image) => Alpha(image, alphaPercentage, path));
            return this;
        }

        /// <summary>
        /// 调整透明度
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Alpha(SKBitmap skimg, int alphaPercentage, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            // Percentages outside 0 to 100 are clamped, so -10 behaves like 0 (fully transparent)
            // and 150 like 100 (no change).
            if (alphaPercentage < 0)
            {
                alphaPercentage = 0;
            }
            else if (alphaPercentage > 100)
            {
                alphaPercentage = 100;
            }

            // Example: 40 gives 0.4, so a pixel with alpha 200 ends with alpha 80.
            float alpha = 1f * alphaPercentage / 100;

            // Only the alpha row scales. The colour rows are the identity, so red, green and blue
            // pass through unchanged.
            float[] matrix =
            {
                1,0,0,0,0,
                0,1,0,0,0,
                0,0,1,0,0,
                0,0,0,alpha,0
            };
            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            // Src replaces the destination with the filtered copy. With SrcOver, the faded copy
            // would be composited over the unfaded original and barely change it.
            paint.BlendMode = SKBlendMode.Src;

            // An empty path has no bounds, so the bitmap is left as it is.
            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // Draws the bitmap onto its own canvas with identical source and destination
            // rectangles. Pixels stay in place, and only their alpha changes, inside the clip.
            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 反色图片
        /// </summary>
        /// <param name="isAlpha"></param>
        public virtual ImageManager AntiColor(bool isAlpha = false)
        {
            // Full-image inversion. Pass isAlpha true to invert transparency as well.
            ModifyImage((SKBitmap image) => AntiColor(image, isAlpha));
            return this;
        }

        /// <summary>
        /// 反色图片
        /// </summary>
        /// <param name="isAlpha"></param>
        private static void AntiColor(SKBitmap skimg, bool isAlpha = false)
        {
            AntiColor(skimg, 0, 0, skimg.Width, skimg.Height, isAlpha);
        }

        /// <summary>
        /// 反色图片
        /// </summary>
        /// <param name="isAlpha"></param>
        public virtual ImageManager AntiColor(int x, int y, int width, int height, bool isAlpha = false)
        {
            ModifyImage((SKBitmap image) => AntiColor(image, x, y, width, height, isAlpha));
            return this;
        }

        /// <summary>
        /// 反色图片
        /// </summary>
        /// <param name="isAlpha"></param>
        private static void AntiColor(SKBitmap skimg, int x, int y, int width, int height, bool isAlpha = false)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            AntiColor(skimg, skPath, isAlpha);
        }

        /// <summary>
        /// 反色图片
        /// </summary>
        /// <param name="isAlpha"></param>
        public virtual ImageManager AntiColor(SKPath path, bool isAlpha = false)
        {
            ModifyImage((SKBitmap image) => AntiColor(image, path, isAlpha));
            return this;
        }

        /// <summary>
        /// 反色图片
        /// </summary>
        /// <param name="isAlpha"></param>
        private static void AntiColor(SKBitmap skimg, SKPath path, bool isAlpha = false)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            // Each colour channel c maps to 1 - c in the filter's 0-to-1 range, so 255 becomes 0
            // and 60 becomes 195. With isAlpha, the alpha row does the same, so opaque pixels
            // become fully transparent. Without it, alpha passes through.
            float[] matrix = isAlpha ? new float[]
            {
                -1,0,0,0,1,
                0,-1,0,0,1,
                0,0,-1,0,1,
                0, 0, 0, -1, 1
            } : new float[]
            {
                -1,0,0,0,1,
                0,-1,0,0,1,
                0,0,-1,0,1,
                0, 0, 0, 1, 0
            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            // Src writes the inverted result directly. Blending it over the original would mix
            // inverted and original colours.
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // Same self-draw as Alpha: source and destination rectangles match, so only colours
            // change, and only inside the path.
            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 原子化图片处理
        /// </summary>
        /// <param name="num"></param>
        public virtual ImageManager Atomize(int num = 10)
        {
            // Scatters pixels. Larger num spreads each pixel's source further from it.
            ModifyImage((SKBitmap image) => Atomize(image, num));
            return this;
        }

        /// <summary>
        /// 原子化图片处理
        /// </summary>
        /// <param name="num"></param>
        private static void Atomize(SKBitmap skimg, int num = 10)
        {
            Atomize(skimg, num, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 原子化图片处理
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Atomize(int num, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Atomize(image, num, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 原子化图片处理
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Atomize(SKBitmap skimg, int num, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Atomize(skimg, num, skPath);
        }

        /// <summary>
        /// 原子化图片处理
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Atomize(int num, SKPath path)
        {
            ModifyImage((SKBitmap image) => Atomize(image, num, path));
            return this;
        }

        /// <summary>
        /// 原子化图片处理
        /// </summary>
        /// <param name="num"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Atomize(SKBitmap skimg, int num, SKPath path)
        {
            // Each pixel inside the path takes the colour of a pixel offset diagonally down and to
            // the right by a random amount, which scatters the image.
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;
            // num is kept between 1 and half the shorter side. A 300x200 image caps num at 100,
            // and num 0 becomes 1.
            num = Math.Min(Math.Max(num, 1), Math.Min(bWidth, bHeight) / 2);
            // The same random source supplies every pixel's offset in this pass.
            var random = RandomHelper.Rnddom();

            // Snapshot of the pixels taken before drawing, so samples come from the original image
            // and not from pixels already rewritten in this pass. The list is read row by row: the
            // index is bWidth * row + column.
            var colors = skimg.Pixels.ToList();

            using var canvas = new SKCanvas(skimg);
            using var paint = new SKPaint();
            // Without antialiasing each dot fills exactly its own pixel, and Src writes the
            // sampled colour exactly, including its alpha.
            paint.BlendMode = SKBlendMode.Src;

            // With an empty path, the snapshot has been taken but nothing is drawn.
            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            DrawBitmap(canvas, path, () =>
            {
                for (int y = minY; y < maxY; y++)
                {
                    for (int x = minX; x < maxX; x++)
                    {
                        // The offset is the remainder modulo num, so num 1 gives offset 0 and
                        // every pixel keeps its own colour.
                        int i = random.Next(123456) % num;

                        // Row and column move by the same offset and are clamped to the last row
                        // and column. Example: x 10, y 5 and offset 3 sample (13, 8), read from
                        // colors[bWidth * 8 + 13].
                        int r = y + i;
                        int c = x + i;
                        if (r >= bHeight)
                        {
                            r = bHeight - 1;
                        }
                        if (c >= bWidth)
                        {
                            c = bWidth - 1;
                        }

                        paint.Color = colors[bWidth * r + c];

                        canvas.DrawPoint(new SKPoint(x, y), paint);
                    }
                }
            });
        }

        /// <summary>
        /// 添加背景色
        /// </summary>
        /// <param name="bgColor"></param>
        public virtual ImageManager AddBackgroundColor(SKColor bgColor)
        {
            // Fills under the existing pixels rather than over them, so only transparency is
            // affected.
            ModifyImage((SKBitmap image) => AddBackgroundColor(image, bgColor));
            return this;
        }

        /// <summary>
        /// 添加背景色
        /// </summary>
        /// <param name="bgColor"></param>
        private static void AddBackgroundColor(SKBitmap skimg, SKColor bgColor)
        {
            AddBackgroundColor(skimg, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 添加背景色
        /// </summary>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager AddBackgroundColor(SKColor bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => AddBackgroundColor(image, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 添加背景色
        /// </summary>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void AddBackgroundColor(SKBitmap skimg, SKColor bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            AddBackgroundColor(skimg, bgColor, skPath);
        }

        /// <summary>
        /// 添加背景色
        /// </summary>
        /// <param name="bgColor"></param>
        public virtual ImageManager AddBackgroundColor(SKColor bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => AddBackgroundColor(image, bgColor, path));
            return this;
        }

        /// <summary>
        /// 添加背景色
        /// </summary>
        /// <param name="bgColor"></param>
        private static void AddBackgroundColor(SKBitmap skimg, SKColor bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.Color = bgColor;
            // DstOver paints the colour beneath existing pixels. Transparent pixels take bgColor,
            // opaque ones keep their colour, and partly transparent ones show a mix.
            paint.BlendMode = SKBlendMode.DstOver;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // Fills the path's bounding rectangle, and the clip narrows the fill to the path
            // itself.
            DrawBitmap(canvas, path, () => { canvas.DrawRect(rect, paint); });
        }

        /// <summary>
        ///  黑白图片
        /// </summary>
        /// <returns></returns>
        public virtual ImageManager BlackAndWhite()
        {
            // Turns every visible pixel into pure black or pure white.
            ModifyImage((SKBitmap image) => BlackAndWhite(image));
            return this;
        }

        /// <summary>
        /// 黑白图片
        /// </summary>
        /// <returns></returns>
        private static void BlackAndWhite(SKBitmap skimg)
        {
            BlackAndWhite(skimg, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 黑白图片
        /// </summary>
        /// <returns></returns>
        public virtual ImageManager BlackAndWhite(int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => BlackAndWhite(image, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 黑白图片
        /// </summary>
        /// <returns></returns>
        private static void BlackAndWhite(SKBitmap skimg, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            BlackAndWhite(skimg, skPath);

        }

        /// <summary>
        /// 黑白图片
        /// </summary>
        /// <returns></returns>
        public virtual ImageManager BlackAndWhite(SKPath path)
        {
            ModifyImage((SKBitmap image) => BlackAndWhite(image, path));
            return this;
        }

        /// <summary>
        /// 黑白图片
        /// </summary>
        /// <returns></returns>
        private static void BlackAndWhite(SKBitmap skimg, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            // GetPixelsRect has truncated the bounds to whole pixels and clamped them to the
            // image. Bounds (-3.5, 2.7, 120.9, 50) on a 100x40 image give columns 0 to 99 and rows
            // 2 to 39; the max values are exclusive.
            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                for (int y = minY; y < maxY; y++)
                {
                    for (int x = minX; x < maxX; x++)
                    {
                        // Reads and writes the same bitmap. Each pixel is read just before its own
                        // point is drawn.
                        var current = skimg.GetPixel(x, y);

                        // Fully transparent pixels are skipped and left as they are.
                        if (current.Alpha == 0)
                        {
                            continue;
                        }

                        // Weighted grey; the three weights sum to 1. Example (200, 100, 50): 42.5
                        // + 71.54 + 3.605 = 117.6, which is below 128, so the pixel becomes black.
                        var gray = 0.2125 * current.Red + 0.7154 * current.Green +
                                              0.0721 * current.Blue;
                        // Threshold at 128: greys of 128 or more become white (255), lower ones
                        // black (0).
                        byte R = gray >= (128) ? (byte)255 : (byte)0;
                        byte G = R, B = R;

                        // Alpha is carried over, so a half-transparent pixel becomes
                        // half-transparent black or white.
                        var fill = ColorHelper.FromRgba(R, G, B, current.Alpha);

                        canvas.DrawPoint(x, y, fill);
                    }
                }
            });
        }

        /// <summary>
        /// 增强图片的蓝色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager BlueEnhance(int alpha = 0)
        {
            // Does nothing with the default alpha of 0; pass 1 to 255 to tint toward blue.
            ModifyImage((SKBitmap image) => BlueEnhance(image, alpha));
            return this;
        }

        /// <summary>
        /// 增强图片的蓝色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void BlueEnhance(SKBitmap skimg, int alpha = 0)
        {
            BlueEnhance(skimg, alpha, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 增强图片的蓝色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager BlueEnhance(int alpha, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => BlueEnhance(image, alpha, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 增强图片的蓝色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void BlueEnhance(SKBitmap skimg, int alpha, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            BlueEnhance(skimg, alpha, skPath);
        }

        /// <summary>
        /// 增强图片的蓝色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager BlueEnhance(int alpha, SKPath path)
        {
            ModifyImage((SKBitmap image) => BlueEnhance(image, alpha, path));
            return this;
        }

        /// <summary>
        /// 增强图片的蓝色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void BlueEnhance(SKBitmap skimg, int alpha, SKPath path)
        {
            // Tints the area toward blue by compositing a blue of the given alpha over each pixel.
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            // An alpha of 0 or less is a no-op. Values above 255 are clamped to 255 below.
            if (alpha <= 0)
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);
            // The blend-mode filter layers SKColors.Blue at the given alpha over each source
            // pixel. Alpha 64 moves an opaque pixel about a quarter of the way toward pure blue.
            using var filter = SKColorFilter.CreateBlendMode(SKColors.Blue.WithAlpha((byte)GetColorValue(alpha)), SKBlendMode.SrcOver);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // This paint keeps the default blend mode, so the tinted copy is composited over the
            // pixels already there.
            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 亮度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Brightness(float adjustCount = 0)
        {
            // adjustCount runs from -100 (black) through 0 (unchanged) to 100 (double brightness).
            ModifyImage((SKBitmap image) => Brightness(image, adjustCount));
            return this;
        }

        /// <summary>
        /// 亮度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Brightness(SKBitmap skimg, float adjustCount = 0)
        {
            Brightness(skimg, adjustCount, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 亮度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Brightness(float adjustCount, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Brightness(image, adjustCount, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 亮度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Brightness(SKBitmap skimg, float adjustCount, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Brightness(skimg, adjustCount, skPath);
        }

        /// <summary>
        /// 亮度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Brightness(float adjustCount, SKPath path)
        {
            ModifyImage((SKBitmap image) => Brightness(image, adjustCount, path));
            return this;
        }

        /// <summary>
        /// 亮度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Brightness(SKBitmap skimg, float adjustCount, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            // -100 gives 0 (black), 0 gives 1 (no change) and 100 gives 2. Example: 50 gives 1.5,
            // so a red of 100 becomes 150, while 200 would reach 300 and be clipped to 255.
            float brightness = (adjustCount + 100) / 100;

            // All three colour channels scale by the same factor. The alpha row is the identity.
            float[] matrix =
            {
                brightness,0,0,0,0,
                0,brightness,0,0,0,
                0,0,brightness,0,0,
                0,0,0,1,0

            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            // Src makes the scaled copy replace the pixels rather than blend over them.
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <returns></returns>
        public virtual ImageManager Clear(SKColor? bgColor = null)
        {
            // Fills the whole image with bgColor, or with ColorHelper.Transparent when none is
            // given.
            ModifyImage((SKBitmap image) => Clear(image, bgColor));
            return this;
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <returns></returns>
        private static void Clear(SKBitmap skimg, SKColor? bgColor = null)
        {
            Clear(skimg, 0, 0, skimg.Width, skimg.Height, bgColor);
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <returns></returns>
        public virtual ImageManager Clear(int x, int y, int width, int height, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => Clear(image, x, y, width, height, bgColor));
            return this;
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <returns></returns>
        private static void Clear(SKBitmap skimg, int x, int y, int width, int height, SKColor? bgColor = null)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Clear(skimg, skPath, bgColor);
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <returns></returns>
        public virtual ImageManager Clear(SKPath path, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => Clear(image, path, bgColor));
            return this;
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <returns></returns>
        private static void Clear(SKBitmap skimg, SKPath path, SKColor? bgColor = null)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int width = skimg.Width;
            int height = skimg.Height;

            using var oldImg = skimg.Copy();

            using var canvas = new SKCanvas(skimg);

            // Clear honours the clip set by DrawBitmap, so only the path's pixels are replaced.
            // Clear writes the colour without blending, so a transparent bgColor really erases.
            DrawBitmap(canvas, path, () => { canvas.Clear(bgColor ?? ColorHelper.Transparent); });
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public virtual ImageManager Clip(int width, int height, SKColor? bgColor = null)
        {
            // The worker returns a new bitmap, so the Func overload of ModifyImage swaps it in and
            // disposes the old one.
            ModifyImage((SKBitmap image) => Clip(image, width, height, bgColor));
            return this;
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        protected static SKBitmap Clip(SKBitmap skimg, int width, int height, SKColor? bgColor = null)
        {
            // Keeps a width by height region starting at the top-left corner.
            return Clip(skimg, 0, 0, width, height, ImageDrawPosition.左_上, bgColor);
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public virtual ImageManager Clip(int x, int y, int width, int height, ImageDrawPosition position = ImageDrawPosition.左_上, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => Clip(image, x, y, width, height, position, bgColor));
            return this;
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        protected static SKBitmap Clip(SKBitmap skimg, int x, int y, int width, int height, ImageDrawPosition position = ImageDrawPosition.左_上, SKColor? bgColor = null)
        {
            using var skPath = new SKPath();

            // A negative size means "to the edge": width -1 on a 300-wide image with x 50 gives
            // 250.
            width = width < 0 ? skimg.Width - x : width;
            height = height < 0 ? skimg.Height - y : height;

            // CalculatePosition anchors the region and adds x and y as offsets. Example: a 300x200
            // image, a 100x50 region, the 中_中 anchor and zero offsets start the region at (100,
            // 75).
            var localPot = CalculatePosition(skimg.Width, skimg.Height, width, height, position, x, y);

            // The rectangle is not clamped to the image. Any part outside the image comes out
            // filled with bgColor in the result.
            skPath.AddRect(new SKRect(localPot.X, localPot.Y, localPot.X + width, localPot.Y + height));

            skPath.Close();

            return Clip(skimg, skPath, bgColor);
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public virtual ImageManager Clip(SKPath path, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => Clip(image, path, bgColor));
            return this;
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        protected static SKBitmap Clip(SKBitmap skimg, SKPath path, SKColor? bgColor = null)
        {
            // Returning skimg itself tells ModifyImage that nothing was replaced, so the bitmap is
            // kept and not disposed.
            if (!isCanEdit(skimg))
            {
                return skimg;
            }

            int oWidth = skimg.Width;
            int oHeight = skimg.Height;

            // Tight bounds follow the curves of the path rather than its control points, so a
            // circle's box is exactly its diameter.
            if (!path.GetTightBounds(out SKRect rect))
            {
                return skimg;
            }

            // Truncated to whole pixels, with a minimum of 1. A circle of radius 40 at (100, 100)
            // gives bounds (60, 60, 140, 140) and an 80x80 result.
            int width = Math.Max(1, (int)rect.Width);
            int height = Math.Max(1, (int)rect.Height);

            // Allocated with PlatformColorType and premultiplied alpha, matching the defaults in
            // colorType and alphaType.
            var resultImg = new SKBitmap(new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul));

            using var canvas = new SKCanvas(resultImg);
            // bgColor shows wherever the drawn copy is transparent: outside the path, outside the
            // source image, or where the source itself was transparent.
            canvas.Clear(bgColor ?? ColorHelper.Transparent);
            // A copy of the source is masked so that only pixels inside the path survive in it.
            using var oldImg = skimg.Copy();

            using var imgCanvas = new SKCanvas(oldImg);
            imgCanvas.Clear(ColorHelper.Transparent);

            // After the copy is cleared, the original is drawn back into it only inside the path.
            // Pixels outside the path stay transparent.
            DrawBitmap(imgCanvas, path, () => { imgCanvas.DrawBitmap(skimg, path.Bounds, path.Bounds, null); });

            // The masked copy is shifted by the bounds' top-left, so that corner lands at (0, 0).
            // In the circle example the copy is drawn at (-60, -60).
            canvas.DrawBitmap(oldImg, new SKRect(0, 0, oWidth, oHeight), new SKRect(0 - rect.Left, 0 - rect.Top, (oWidth - rect.Left), (oHeight - rect.Top)));

            return resultImg;
        }

        /// <summary>
        /// 设置某色为透明色
        /// </summary>
        /// <param name="tranColor">要设置为透明色的颜色</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        /// <param name="alphaDistance">透明比例,取值为(0-255之间)</param>
        public virtual ImageManager SetColorTransparent(SKColor tranColor, int colorDistance = 0, int alphaDistance = 255)
        {
            // With the defaults, only pixels of exactly tranColor's RGB are handled; raise
            // colorDistance to include near colours.
            ModifyImage((SKBitmap image) => SetColorTransparent(image, tranColor, colorDistance, alphaDistance));
            return this;
        }

        /// <summary>
        /// 设置某色为透明色
        /// </summary>
        /// <param name="tranColor">要设置为透明色的颜色</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        /// <param name="alphaDistance">透明比例,取值为(0-255之间)</param>
        private static void SetColorTransparent(SKBitmap skimg, SKColor tranColor, int colorDistance = 0, int alphaDistance = 255)
        {
            SetColorTransparent(skimg, tranColor, colorDistance, alphaDistance, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 设置某色为透明色
        /// </summary>
        /// <param name="tranColor">要设置为透明色的颜色</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        /// <param name="alphaDistance">透明比例,取值为(0-255之间)</param>
        public virtual ImageManager SetColorTransparent(SKColor tranColor, int colorDistance, int alphaDistance, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => SetColorTransparent(image, tranColor, colorDistance, alphaDistance, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 设置某色为透明色
        /// </summary>
        /// <param name="tranColor">要设置为透明色的颜色</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        /// <param name="alphaDistance">透明比例,取值为(0-255之间)</param>
        private static void SetColorTransparent(SKBitmap skimg, SKColor tranColor, int colorDistance, int alphaDistance, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            SetColorTransparent(skimg, tranColor, colorDistance, alphaDistance, skPath);
        }

        /// <summary>
        /// 设置某色为透明色
        /// </summary>
        /// <param name="tranColor">要设置为透明色的颜色</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        /// <param name="alphaDistance">透明比例,取值为(0-255之间)</param>
        public virtual ImageManager SetColorTransparent(SKColor tranColor, int colorDistance, int alphaDistance, SKPath path)
        {
            ModifyImage((SKBitmap image) => SetColorTransparent(image, tranColor, colorDistance, alphaDistance, path));
            return this;
        }

        /// <summary>
        /// 设置某色为透明色
        /// </summary>
        /// <param name="tranColor">要设置为透明色的颜色</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        /// <param name="alphaDistance">透明比例,取值为(0-255之间)</param>
        private static void SetColorTransparent(SKBitmap skimg, SKColor tranColor, int colorDistance, int alphaDistance, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            // Distances above 255 are capped. A zero or negative distance means only exact RGB
            // matches are handled.
            if (colorDistance > 255)
            {
                colorDistance = 255;
            }
            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                for (int y = minY; y < maxY; y++)
                {
                    for (int x = minX; x < maxX; x++)
                    {
                        var current = skimg.GetPixel(x, y);

                        // Fully transparent pixels take the branch that draws
                        // ColorHelper.Transparent and are not compared.
                        if (current.Alpha == 0)
                        {
                            canvas.DrawPoint(x, y, ColorHelper.Transparent);
                            continue;
                        }

                        // Root mean square of the RGB differences, with alpha ignored. (210, 10,
                        // 5) against (200, 0, 0) gives sqrt((100 + 100 + 25) / 3) = 8.66.
                        double difference = Math.Sqrt((Math.Pow(current.Red - tranColor.Red, 2) + Math.Pow(current.Green - tranColor.Green, 2) + Math.Pow(current.Blue - tranColor.Blue, 2)) / 3);

                        // An exact RGB match draws ColorHelper.Transparent and skips the alpha
                        // formula below.
                        if (difference == 0)
                        {
                            canvas.DrawPoint(x, y, ColorHelper.Transparent);
                            continue;
                        }
                        // This branch is only reached with a difference above 0, so colorDistance
                        // is at least 1 here and the division below never divides by zero.
                        if (difference <= colorDistance)
                        {
                            // Closer colours lose more alpha: the drop is (colorDistance -
                            // difference) * alphaDistance / colorDistance. Example: distance 30,
                            // alphaDistance 255, difference 10 and alpha 255 give 255 - 170 = 85.
                            // At difference 30 nothing is lost.
                            canvas.DrawPoint(x, y, ColorHelper.FromRgba(current.Red, current.Green, current.Blue, GetColorValue((int)(current.Alpha - (colorDistance - difference) * alphaDistance / colorDistance))));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 对比度调整
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Contrast(float adjustCount = 0)
        {
            // adjustCount runs from -100 (flat mid grey) through 0 (unchanged) to 100 (double
            // contrast).
            ModifyImage((SKBitmap image) => Contrast(image, adjustCount));
            return this;
        }

        /// <summary>
        /// 对比度调整
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Contrast(SKBitmap skimg, float adjustCount = 0)
        {
            Contrast(skimg, adjustCount, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 对比度调整
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Contrast(float adjustCount, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Contrast(image, adjustCount, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 对比度调整
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Contrast(SKBitmap skimg, float adjustCount, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Contrast(skimg, adjustCount, skPath);
        }

        /// <summary>
        /// 对比度调整
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Contrast(float adjustCount, SKPath path)
        {
            ModifyImage((SKBitmap image) => Contrast(image, adjustCount, path));
            return this;
        }

        /// <summary>
        /// 对比度调整
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Contrast(SKBitmap skimg, float adjustCount, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            // -100 gives 0, which flattens every channel to mid grey; 0 gives 1 and 100 gives 2.
            float contrast = (adjustCount + 100) / 100;
            // The offset keeps mid grey 0.5 fixed: out = c * v + 0.5 * (1 - c). With c 2 the
            // offset is -0.5, so 0.75 becomes 1, 0.25 becomes 0 and 0.5 stays at 0.5.
            float r = (-0.5f) * contrast + 0.5f;

            float[] matrix =
            {
                contrast,0,0,0,r,
                0,contrast,0,0,r,
                0,0,contrast,0,r,
                0,0,0,1,0
            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 裁剪图片,非ALpha 值为0的区域
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="bgColor"></param>
        public virtual ImageManager Cut(int x, int y, int width, int height, SKColor? bgColor = null)
        {
            // The opposite of Clip: the given area is erased, and the result is cropped to what
            // remains of the image.
            ModifyImage((SKBitmap image) => Cut(image, x, y, width, height, bgColor));
            return this;
        }

        /// <summary>
        /// 裁剪图片,非ALpha 值为0的区域
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="bgColor"></param>
        private static SKBitmap Cut(SKBitmap skimg, int x, int y, int width, int height, SKColor? bgColor = null)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            return Cut(skimg, skPath, bgColor);
        }

        /// <summary>
        /// 裁剪图片,非ALpha 值为0的区域
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bgColor"></param>
        public virtual ImageManager Cut(SKPath path, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => Cut(image, path, bgColor));
            return this;
        }

        /// <summary>
        /// 裁剪图片,对指定的操作区域进行Alpha 值为0操作
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bgColor"></param>
        private static SKBitmap Cut(SKBitmap skimg, SKPath path, SKColor? bgColor = null)
        {
            if (!isCanEdit(skimg))
            {
                return skimg;
            }

            int oWidth = skimg.Width;
            int oHeight = skimg.Height;

            using var allPath = new SKPath();

            allPath.AddRect(new SKRect(0, 0, oWidth, oHeight));

            // The image rectangle minus the path: the part that is kept.
            using var resultPath = allPath.Op(path, SKPathOp.Difference);

            // If the path covers the whole image, nothing remains and the bitmap is returned
            // unchanged.
            if (!resultPath.GetTightBounds(out SKRect rect))
            {
                return skimg;
            }

            int width = Math.Max(1, (int)rect.Width);
            int height = Math.Max(1, (int)rect.Height);

            // Example: a 200x100 image with the path (0, 0, 100, 100) leaves (100, 0, 200, 100),
            // so the result is 100x100 and holds the right half.
            var resultImg = new SKBitmap(new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul));

            using (var canvas = new SKCanvas(resultImg))
            {
                canvas.Clear(bgColor ?? ColorHelper.Transparent);
                using var oldImg = skimg.Copy();

                using var imgCanvas = new SKCanvas(oldImg);
                // Inside the path, the copy is cleared to bgColor rather than to transparent.
                // Erased pixels that fall within the kept bounds therefore show bgColor.
                DrawBitmap(imgCanvas, path, () => { imgCanvas.Clear(bgColor ?? ColorHelper.Transparent); });
                // Drawn shifted by the remaining area's top-left. In the example the copy lands at
                // (-100, 0).
                canvas.DrawBitmap(oldImg, allPath.Bounds, new SKRect(0 - rect.Left, 0 - rect.Top, (oWidth - rect.Left), (oHeight - rect.Top)));
            }

            return resultImg;
        }

        /// <summary>
        /// 色彩滤镜
        /// </summary>
        /// <param name="r">(-255 - 255)</param>
        /// <param name="g">(-255 - 255)</param>
        /// <param name="b">(-255 - 255)</param>
        public virtual ImageManager FilterColor(int r = 0, int g = 0, int b = 0)
        {
            // Each argument runs from -255 (removes the channel) through 0 (unchanged) to 255
            // (doubles it).
            ModifyImage((SKBitmap image) => FilterColor(image, r, g, b));
            return this;
        }

        /// <summary>
        /// 色彩滤镜
        /// </summary>
        /// <param name="r">(-255 - 255)</param>
        /// <param name="g">(-255 - 255)</param>
        /// <param name="b">(-255 - 255)</param>
        private static void FilterColor(SKBitmap skimg, int r = 0, int g = 0, int b = 0)
        {
            FilterColor(skimg, r, g, b, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 色彩滤镜
        /// </summary>
        /// <param name="r">(-255 - 255)</param>
        /// <param name="g">(-255 - 255)</param>
        /// <param name="b">(-255 - 255)</param>
        public virtual ImageManager FilterColor(int r, int g, int b, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => FilterColor(image, r, g, b, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 色彩滤镜
        /// </summary>
        /// <param name="r">(-255 - 255)</param>
        /// <param name="g">(-255 - 255)</param>
        /// <param name="b">(-255 - 255)</param>
        private static void FilterColor(SKBitmap skimg, int r, int g, int b, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            FilterColor(skimg, r, g, b, skPath);
        }

        /// <summary>
        /// 色彩滤镜
        /// </summary>
        /// <param name="r">(-255 - 255)</param>
        /// <param name="g">(-255 - 255)</param>
        /// <param name="b">(-255 - 255)</param>
        public virtual ImageManager FilterColor(int r, int g, int b, SKPath path)
        {
            ModifyImage((SKBitmap image) => FilterColor(image, r, g, b, path));
            return this;
        }

        /// <summary>
        /// 色彩滤镜
        /// </summary>
        /// <param name="r">(-255 - 255)</param>
        /// <param name="g">(-255 - 255)</param>
        /// <param name="b">(-255 - 255)</param>
        private static void FilterColor(SKBitmap skimg, int r, int g, int b, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            // Each channel scales by (255 + value) / 255. -255 removes the channel, 0 leaves it,
            // and 51 gives 1.2, so a red of 100 becomes 120.
            float[] matrix =
            {
                (255f+r)/255f,0,0,0,0,
                0,(255f+g)/255f,0,0,0,
                0,0,(255f+b)/255f,0,0,
                0,0,0,1,0
            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 图片翻转
        /// </summary>
        public virtual ImageManager Flip()
        {
            // Turns the whole image 180 degrees in place.
            ModifyImage((SKBitmap image) => Flip(image));
            return this;
        }

        /// <summary>
        /// 图片翻转
        /// </summary>
        private static void Flip(SKBitmap skimg)
        {
            Flip(skimg, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 图片翻转
        /// </summary>
        public virtual ImageManager Flip(int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Flip(image, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 图片翻转
        /// </summary>
        private static void Flip(SKBitmap skimg, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Flip(skimg, skPath);
        }

        /// <summary>
        /// 图片翻转
        /// </summary>
        public virtual ImageManager Flip(SKPath path)
        {
            ModifyImage((SKBitmap image) => Flip(image, path));
            return this;
        }

        /// <summary>
        /// 图片翻转
        /// </summary>
        private static void Flip(SKBitmap skimg, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int width = skimg.Width;
            int height = skimg.Height;

            // The copy keeps the original pixels, because the region is cleared before it is
            // redrawn from them.
            using var oldImg = skimg.Copy();

            using var canvas = new SKCanvas(skimg);
            DrawBitmap(canvas, path, () =>
            {
                // Clearing first means transparent pixels in the copy leave the region
                // transparent, instead of showing the unflipped image underneath.
                canvas.Clear(ColorHelper.Transparent);
                // Scale -1, -1 about the region's centre turns the region 180 degrees. In a region
                // (0, 0, 100, 50), the pixel at (10, 5) lands at (90, 45).
                canvas.Scale(-1, -1, (rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                // Under the flip, the source rectangle maps back onto the same region, so the
                // output stays inside the path's bounds.
                canvas.DrawBitmap(oldImg, rect, rect);
            });
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        public virtual ImageManager FlipX()
        {
            // Mirrors left to right.
            ModifyImage((SKBitmap image) => FlipX(image));
            return this;
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        private static void FlipX(SKBitmap skimg)
        {
            FlipX(skimg, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        public virtual ImageManager FlipX(int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => FlipX(image, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        private static void FlipX(SKBitmap skimg, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            FlipX(skimg, skPath);
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        public virtual ImageManager FlipX(SKPath path)
        {
            ModifyImage((SKBitmap image) => FlipX(image, path));
            return this;
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        private static void FlipX(SKBitmap skimg, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int width = skimg.Width;
            int height = skimg.Height;

            using var oldImg = skimg.Copy();

            using var canvas = new SKCanvas(skimg);
            DrawBitmap(canvas, path, () =>
            {
                canvas.Clear(ColorHelper.Transparent);
                // Horizontal mirror about the region's vertical centre line. In (0, 0, 100, 50),
                // the pixel at (10, 5) lands at (90, 5).
                canvas.Scale(-1, 1, (rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                canvas.DrawBitmap(oldImg, rect, rect);
            });
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        public virtual ImageManager FlipY()
        {
            // Mirrors top to bottom.
            ModifyImage((SKBitmap image) => FlipY(image));
            return this;
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        private static void FlipY(SKBitmap skimg)
        {
            FlipY(skimg, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        public virtual ImageManager FlipY(int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => FlipY(image, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        private static void FlipY(SKBitmap skimg, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            FlipY(skimg, skPath);
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        public virtual ImageManager FlipY(SKPath path)
        {
            ModifyImage((SKBitmap image) => FlipY(image, path));
            return this;
        }

        /// <summary>
        /// 镜像 图片
        /// </summary>
        private static void FlipY(SKBitmap skimg, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int width = skimg.Width;
            int height = skimg.Height;

            using var oldImg = skimg.Copy();

            using var canvas = new SKCanvas(skimg);
            DrawBitmap(canvas, path, () =>
            {
                canvas.Clear(ColorHelper.Transparent);
                // Vertical mirror about the region's horizontal centre line. In (0, 0, 100, 50),
                // the pixel at (10, 5) lands at (10, 45).
                canvas.Scale(1, -1, (rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                canvas.DrawBitmap(oldImg, rect, rect);
            });
        }

        /// <summary>
        /// 灰白图片
        /// </summary>
        /// <param name="grayMode"></param>
        public virtual ImageManager Gray(GrayMode grayMode = GrayMode.Average)
        {
            // Average mode takes the equal-thirds matrix in the last branch of the path worker.
            ModifyImage((SKBitmap image) => Gray(image, grayMode));
            return this;
        }

        /// <summary>
        /// 灰白图片
        /// </summary>
        /// <param name="grayMode"></param>
        private static void Gray(SKBitmap skimg, GrayMode grayMode = GrayMode.Average)
        {
            Gray(skimg, grayMode, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 灰白图片
        /// </summary>
        /// <param name="grayMode"></param>
        public virtual ImageManager Gray(GrayMode grayMode, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Gray(image, grayMode, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 灰白图片
        /// </summary>
        /// <param name="grayMode"></param>
        private static void Gray(SKBitmap skimg, GrayMode grayMode, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Gray(skimg, grayMode, skPath);
        }

        /// <summary>
        /// 灰白图片
        /// </summary>
        /// <param name="grayMode"></param>
        public virtual ImageManager Gray(GrayMode grayMode, SKPath path)
        {
            ModifyImage((SKBitmap image) => Gray(image, grayMode, path));
            return this;
        }

        /// <summary>
        /// 灰白图片
        /// </summary>
        /// <param name="grayMode"></param>
        private static void Gray(SKBitmap skimg, GrayMode grayMode, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            using var canvas = new SKCanvas(skimg);

            // Green and MaxValue are computed pixel by pixel. WeightAverage uses a colour matrix,
            // and every other mode value falls to the equal-thirds matrix in the last branch.
            if (grayMode == GrayMode.Green)
            {
                if (!path.GetBounds(out SKRect rect))
                {
                    return;
                }

                (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

                DrawBitmap(canvas, path, () =>
                {
                    // Reads and writes the same bitmap; each pixel is read just before its own
                    // point is drawn. The green channel becomes the grey level, and alpha is kept.
                    for (int y = minY; y < maxY && y < bHeight; y++)
                    {
                        for (int x = minX; x < maxX && x < bWidth; x++)
                        {
                            var color = skimg.GetPixel(x, y);
                            canvas.DrawPoint(x, y, ColorHelper.FromRgba(color.Green, color.Green, color.Green, color.Alpha));
                        }
                    }
                });
            }
            else if (grayMode == GrayMode.MaxValue)
            {
                if (!path.GetBounds(out SKRect rect))
                {
                    return;
                }

                (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

                DrawBitmap(canvas, path, () =>
                {
                    for (int y = minY; y < maxY && y < bHeight; y++)
                    {
                        for (int x = minX; x < maxX && x < bWidth; x++)
                        {
                            var color = skimg.GetPixel(x, y);

                            // The brightest channel becomes the grey level, so (30, 200, 90)
                            // becomes 200.
                            byte gray = Math.Max(Math.Max(color.Red, color.Green), color.Blue);

                            canvas.DrawPoint(x, y, ColorHelper.FromRgba(gray, gray, gray, color.Alpha));
                        }
                    }
                });
            }
            else if (grayMode == GrayMode.WeightAverage)
            {
                // The weights sum to 1, so greys stay grey and (30, 200, 90) gives about 155.9 on
                // every channel.
                float[] matrix =
                {
                    0.2125f,0.7154f,0.0721f,0,0,
                    0.2125f,0.7154f,0.0721f,0,0,
                    0.2125f,0.7154f,0.0721f,0,0,
                    0,0,0,1,0
                };

                using var filter = SKColorFilter.CreateColorMatrix(matrix);
                using var paint = new SKPaint();
                paint.IsAntialias = true;
                paint.ColorFilter = filter;
                paint.BlendMode = SKBlendMode.Src;

                if (!path.GetBounds(out SKRect rect))
                {
                    return;
                }

                DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
            }
            else
            {
                // Plain average: (30, 200, 90) gives 106.67 on every channel.
                float[] matrix =
                {
                    1/3f,1/3f,1/3f,0,0,
                    1/3f,1/3f,1/3f,0,0,
                    1/3f,1/3f,1/3f,0,0,
                    0,0,0,1,0
                };

                using var filter = SKColorFilter.CreateColorMatrix(matrix);
                using var paint = new SKPaint();
                paint.IsAntialias = true;
                paint.ColorFilter = filter;
                paint.BlendMode = SKBlendMode.Src;

                if (!path.GetBounds(out SKRect rect))
                {
                    return;
                }

                DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
            }
        }

        /// <summary>
        /// 增强图片的绿色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager GreenEnhance(int alpha = 0)
        {
            // Does nothing with the default alpha of 0.
            ModifyImage((SKBitmap image) => GreenEnhance(image, alpha));
            return this;
        }

        /// <summary>
        /// 增强图片的绿色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void GreenEnhance(SKBitmap skimg, int alpha = 0)
        {
            GreenEnhance(skimg, alpha, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 增强图片的绿色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager GreenEnhance(int alpha, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => GreenEnhance(image, alpha, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 增强图片的绿色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void GreenEnhance(SKBitmap skimg, int alpha, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            GreenEnhance(skimg, alpha, skPath);
        }

        /// <summary>
        /// 增强图片的绿色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager GreenEnhance(int alpha, SKPath path)
        {
            ModifyImage((SKBitmap image) => GreenEnhance(image, alpha, path));
            return this;
        }

        /// <summary>
        /// 增强图片的绿色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void GreenEnhance(SKBitmap skimg, int alpha, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            if (alpha <= 0)
                return;

            using var canvas = new SKCanvas(skimg);
            // Same tint as BlueEnhance, using SKColors.Lime, whose green channel is at full
            // strength.
            using var filter = SKColorFilter.CreateBlendMode(SKColors.Lime.WithAlpha((byte)GetColorValue(alpha)), SKBlendMode.SrcOver);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 色相调节
        /// </summary>
        /// <param name="adjustCount">调整值(-360 - 360)</param>
        public virtual ImageManager Hue(float adjustCount = 0)
        {
            // adjustCount is in degrees; any value is reduced to one turn.
            ModifyImage((SKBitmap image) => Hue(image, adjustCount));
            return this;
        }

        /// <summary>
        /// 色相调节
        /// </summary>
        /// <param name="adjustCount">调整值(-360 - 360)</param>
        private static void Hue(SKBitmap skimg, float adjustCount = 0)
        {
            Hue(skimg, adjustCount, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 色相调节
        /// </summary>
        /// <param name="adjustCount">调整值(-360 - 360)</param>
        public virtual ImageManager Hue(float adjustCount, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Hue(image, adjustCount, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 色相调节
        /// </summary>
        /// <param name="adjustCount">调整值(-360 - 360)</param>
        private static void Hue(SKBitmap skimg, float adjustCount, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Hue(skimg, adjustCount, skPath);
        }

        /// <summary>
        /// 色相调节
        /// </summary>
        /// <param name="adjustCount">调整值(-360 - 360)</param>
        public virtual ImageManager Hue(float adjustCount, SKPath path)
        {
            ModifyImage((SKBitmap image) => Hue(image, adjustCount, path));
            return this;
        }

        /// <summary>
        /// 色相调节
        /// </summary>
        /// <param name="adjustCount">调整值(-360 - 360)</param>
        private static void Hue(SKBitmap skimg, float adjustCount, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            // Reduces to one turn. The C# remainder keeps the sign, so the loop below adds 360
            // until the value is non-negative: -90 becomes 270 and 450 becomes 90.
            adjustCount %= 360;

            while (adjustCount < 0)
            {
                adjustCount += 360;
            }

            // 0.017453292 is pi / 180, which converts degrees to radians.
            float angle = adjustCount * 0.017453292f;
            float cosVal = (float)Math.Cos(angle);
            float sinVal = (float)Math.Sin(angle);

            // At angle 0 the nine terms form the identity (for example .213 + .787 = 1). In every
            // row, the constant terms sum to 1 and the cos and sin terms each sum to 0, so greys
            // keep their value at any angle.
            float a11 = .213f + cosVal * .787f + sinVal * -.213f;
            float a12 = .715f + cosVal * -.715f + sinVal * -.715f;
            float a13 = .072f + cosVal * -.072f + sinVal * .928f;
            float a21 = .213f + cosVal * -.213f + sinVal * .143f;
            float a22 = .715f + cosVal * .285f + sinVal * .140f;
            float a23 = .072f + cosVal * -.072f + sinVal * -.283f;
            float a31 = .213f + cosVal * -.213f + sinVal * -.787f;
            float a32 = .715f + cosVal * -.715f + sinVal * .715f;
            float a33 = .072f + cosVal * .928f + sinVal * .072f;
            // Alpha passes through unchanged.
            float omax = 1;
            float[] matrix =
            {
                a11,a12,a13,0,0,
                a21,a22,a23,0,0,
                a31,a32,a33,0,0,
                0,0,0,omax,0
            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 添加光源,添加光源重叠的区域 RBG 超出 255 取 255
        /// </summary>
        /// <param name="shine">光源值，取值为（0，255） 大于0 增亮,小于0 变暗</param>
        public virtual ImageManager LightShine(int shine = 220)
        {
            // The default shine of 220 brightens the centre strongly; 0 or less does nothing.
            ModifyImage((SKBitmap image) => LightShine(image, shine));
            return this;
        }

        /// <summary>
        /// 添加光源,添加光源重叠的区域 RBG 超出 255 取 255
        /// </summary>
        /// <param name="shine">光源值，取值为（0，255） 大于0 增亮,小于0 变暗</param>
        private static void LightShine(SKBitmap skimg, int shine = 220)
        {
            LightShine(skimg, shine, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 添加光源,添加光源重叠的区域 RBG 超出 255 取 255
        /// </summary>
        /// <param name="shine">光源值，取值为（0，255） 大于0 增亮,小于0 变暗</param>
        public virtual ImageManager LightShine(int shine, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => LightShine(image, shine, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 添加光源,添加光源重叠的区域 RBG 超出 255 取 255
        /// </summary>
        /// <param name="shine">光源值，取值为（0，255） 大于0 增亮,小于0 变暗</param>
        private static void LightShine(SKBitmap skimg, int shine, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            LightShine(skimg, shine, skPath);
        }

        /// <summary>
        /// 添加光源,添加光源重叠的区域 RBG 超出 255 取 255
        /// </summary>
        /// <param name="shine">光源值，取值为（0，255） 大于0 增亮,小于0 变暗</param>
        public virtual ImageManager LightShine(int shine, SKPath path)
        {
            ModifyImage((SKBitmap image) => LightShine(image, shine, path));
            return this;
        }

        /// <summary>
        /// 添加光源,添加光源重叠的区域 RBG 超出 255 取 255
        /// </summary>
        /// <param name="shine">光源值，取值为（0，255） 大于0 增亮,小于0 变暗</param>
        private static void LightShine(SKBitmap skimg, int shine, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // Only brightens: a shine of 0 or less leaves the image untouched.
            if (shine <= 0)
            {
                return;
            }

            int bWidth = skimg.Width;
            int bHeight = skimg.Height;

            // The light sits at the centre of the path's bounds.
            float centerX = (rect.Left + rect.Right) / 2;
            float centerY = (rect.Top + rect.Bottom) / 2;
            // The light reaches half the longer side of the bounds.
            float radius = Math.Max(rect.Width, rect.Height) / 2;

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                for (int y = Math.Max(minY, 0); y < maxY; y++)
                {
                    for (int x = Math.Max(minX, 0); x < maxX; x++)
                    {
                        // Distance from this pixel to the light's centre.
                        float currentDistance = (float)Math.Sqrt(Math.Pow(x - centerX, 2) + Math.Pow(y - centerY, 2));

                        // Pixels on or beyond the radius keep their colour, so the corners of a
                        // rectangular area stay as they were.
                        if (currentDistance >= radius)
                        {
                            continue;
                        }

                        var current = skimg.GetPixel(x, y);

                        // Brightening falls off linearly. With 100x60 bounds at the origin, the
                        // centre is (50, 30) and the radius 50. Shine 220 adds 220 at the centre
                        // and 110 at (75, 30); sums above 255 clamp.
                        float transform = 1f * shine * (1 - currentDistance / radius);

                        canvas.DrawPoint(x, y, ColorHelper.FromRgba(GetColorValue(current.Red + transform), GetColorValue(current.Green + transform), GetColorValue(current.Blue + transform), current.Alpha));
                    }
                }
            });
        }

        /// <summary>
        /// 单色处理
        /// </summary>
        public virtual ImageManager MonoChrome()
        {
            // Converts to grey with fixed weights through a colour matrix.
            ModifyImage((SKBitmap image) => MonoChrome(image));
            return this;
        }

        /// <summary>
        /// 单色处理
        /// </summary>
        private static void MonoChrome(SKBitmap skimg)
        {
            MonoChrome(skimg, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 单色处理
        /// </summary>
        public virtual ImageManager MonoChrome(int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => MonoChrome(image, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 单色处理
        /// </summary>
        private static void MonoChrome(SKBitmap skimg, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            MonoChrome(skimg, skPath);
        }

        /// <summary>
        /// 单色处理
        /// </summary>
        public virtual ImageManager MonoChrome(SKPath path)
        {
            ModifyImage((SKBitmap image) => MonoChrome(image, path));
            return this;
        }

        /// <summary>
        /// 单色处理
        /// </summary>
        private static void MonoChrome(SKBitmap skimg, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;
            // The weights sum to 1: (30, 200, 90) gives 8.97 + 117.4 + 10.26 = 136.6 on each
            // channel.
            float[] matrix =
            {
                0.299f,0.587f,0.114f,0,0,
                0.299f,0.587f,0.114f,0,0,
                0.299f,0.587f,0.114f,0,0,
                0,0,0,1,0
            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 油画特效
        /// </summary>
        /// <param name="intensity">强度(0,100)</param>
        public virtual ImageManager OilPainting(int intensity = 2)
        {
            // Higher intensity takes colours from further away; intensity 1 leaves the image
            // unchanged.
            ModifyImage((SKBitmap image) => OilPainting(image, intensity));
            return this;
        }

        /// <summary>
        /// 油画特效
        /// </summary>
        /// <param name="intensity">强度(0,100)</param>
        private static void OilPainting(SKBitmap skimg, int intensity = 2)
        {
            OilPainting(skimg, intensity, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 油画特效
        /// </summary>
        /// <param name="intensity">强度(0,100)</param>
        public virtual ImageManager OilPainting(int intensity, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => OilPainting(image, intensity, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 油画特效
        /// </summary>
        /// <param name="intensity">强度(0,100)</param>
        private static void OilPainting(SKBitmap skimg, int intensity, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            OilPainting(skimg, intensity, skPath);
        }

        /// <summary>
        /// 油画特效
        /// </summary>
        /// <param name="intensity">强度(0,100)</param>
        public virtual ImageManager OilPainting(int intensity, SKPath path)
        {
            ModifyImage((SKBitmap image) => OilPainting(image, intensity, path));
            return this;
        }

        /// <summary>
        /// 油画特效
        /// </summary>
        /// <param name="intensity">强度(0,100)</param>
        private static void OilPainting(SKBitmap skimg, int intensity, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // An intensity of 0 or less is a no-op.
            if (intensity <= 0)
            {
                return;
            }
            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                int bWidth = skimg.Width;
                int bHeight = skimg.Height;
                // The copy is taken inside the clip callback, so samples always come from original
                // pixels.
                using var oldImg = skimg.Copy();

                var random = RandomHelper.Rnddom();

                // Walks from the far corner back toward the area's start: x runs from maxX down to
                // minX + 2, and y does the same. The clip decides which points reach the bitmap.
                for (int x = maxX; x > minX + 1; x--)
                {
                    for (int y = maxY; y > minY + 1; y--)
                    {
                        // The offset is the remainder modulo intensity, so intensity 1 always
                        // gives 0 and changes nothing.
                        int i = random.Next(100000) % intensity;
                        // Takes the colour of the pixel offset diagonally down and right, clamped
                        // to the image. Intensity 4 with offset 2 at (20, 30) samples (22, 32).
                        canvas.DrawPoint(x, y, oldImg.GetPixel(Math.Min(x + i, bWidth - 1), Math.Min(y + i, bHeight - 1)));
                    }
                }
            });
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="pasteImg">要粘贴的图片</param>
        /// <param name="x">坐标</param>
        /// <param name="y">坐标</param>
        public virtual ImageManager Paste(SKImage pasteImg, int x, int y, ImageDrawPosition position = ImageDrawPosition.左_上)
        {
            // The caller keeps ownership of pasteImg; it is drawn synchronously.
            ModifyImage((SKBitmap image) => Paste(image, pasteImg, x, y, position));
            return this;
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="pasteImg">要粘贴的图片</param>
        /// <param name="x">坐标</param>
        /// <param name="y">坐标</param>
        private static void Paste(SKBitmap skimg, SKImage pasteImg, int x, int y, ImageDrawPosition position = ImageDrawPosition.左_上)
        {
            // Uses the pasted image's own size, so it is drawn unscaled.
            Paste(skimg, pasteImg, x, y, pasteImg.Width, pasteImg.Height, position);
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="pasteImg">要粘贴的图片</param>
        /// <param name="x">坐标</param>
        /// <param name="y">坐标</param>
        public virtual ImageManager Paste(SKImage pasteImg, int x, int y, int width, int height, ImageDrawPosition position = ImageDrawPosition.左_上)
        {
            ModifyImage((SKBitmap image) => Paste(image, pasteImg, x, y, width, height, position));
            return this;
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="pasteImg">要粘贴的图片</param>
        /// <param name="x">坐标</param>
        /// <param name="y">坐标</param>
        private static void Paste(SKBitmap skimg, SKImage pasteImg, int x, int y, int width, int height, ImageDrawPosition position = ImageDrawPosition.左_上)
        {
            using var skPath = new SKPath();

            // A negative size stretches the target to the image edge from x or y.
            width = width < 0 ? skimg.Width - x : width;
            height = height < 0 ? skimg.Height - y : height;

            // The target rectangle is anchored the same way as Clip's region.
            var localPot = CalculatePosition(skimg.Width, skimg.Height, width, height, position, x, y);

            skPath.AddRect(new SKRect(localPot.X, localPot.Y, localPot.X + width, localPot.Y + height));

            skPath.Close();

            using var skPasteImgPath = new SKPath();

            // The source region is the whole paste image.
            skPasteImgPath.AddRect(new SKRect(0, 0, pasteImg.Width, pasteImg.Height));

            skPasteImgPath.Close();

            Paste(skimg, pasteImg, skPasteImgPath, skPath);
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="pasteImg">要粘贴的图片</param>
        /// <param name="pastePath">粘贴图片的区域</param>
        /// <param name="toPath">目标区域</param>
        public virtual ImageManager Paste(SKImage pasteImg, SKPath pastePath, SKPath toPath)
        {
            ModifyImage((SKBitmap image) => Paste(image, pasteImg, pastePath, toPath));
            return this;
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="pasteImg">要粘贴的图片</param>
        /// <param name="pastePath">粘贴图片的区域</param>
        /// <param name="toPath">目标区域</param>
        private static void Paste(SKBitmap skimg, SKImage pasteImg, SKPath pastePath, SKPath toPath)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int oWidth = skimg.Width;
            int oHeight = skimg.Height;

            // Target bounds; the paste image's region is scaled into them.
            if (!toPath.GetBounds(out SKRect resultRect))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, toPath, () =>
            {
                // A bitmap is made from pasteImg for this draw and disposed right after it.
                using var srcBitmap = SKBitmap.FromImage(pasteImg);
                // Scales the source bounds onto the target bounds: a 50x50 image pasted with width
                // and height 100 at (10, 10) fills (10, 10, 110, 110). The clip then trims it to
                // toPath.
                canvas.DrawBitmap(srcBitmap, pastePath.Bounds, resultRect);
            });
        }

        /// <summary>
        ///  图片马赛克处理
        /// </summary>
        /// <param name="mosaicSize"></param>
        public virtual ImageManager Pixelate(int mosaicSize = 4)
        {
            // Mosaic with square blocks, 4 pixels wide by default.
            ModifyImage((SKBitmap image) => Pixelate(image, mosaicSize));
            return this;
        }

        /// <summary>
        ///  图片马赛克处理
        /// </summary>
        /// <param name="mosaicSize"></param>
        private static void Pixelate(SKBitmap skimg, int mosaicSize = 4)
        {
            Pixelate(skimg, mosaicSize, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        ///  图片马赛克处理
        /// </summary>
        /// <param name="mosaicSize"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Pixelate(int mosaicSize, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Pixelate(image, mosaicSize, x, y, width, height));
            return this;
        }

        /// <summary>
        ///  图片马赛克处理
        /// </summary>
        /// <param name="mosaicSize"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Pixelate(SKBitmap skimg, int mosaicSize, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Pixelate(skimg, mosaicSize, skPath);
        }

        /// <summary>
        ///  图片马赛克处理
        /// </summary>
        /// <param name="mosaicSize"></param>
        public virtual ImageManager Pixelate(int mosaicSize, SKPath path)
        {
            ModifyImage((SKBitmap image) => Pixelate(image, mosaicSize, path));
            return this;
        }

        /// <summary>
        ///  图片马赛克处理
        /// </summary>
        /// <param name="mosaicSize"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private static void Pixelate(SKBitmap skimg, int mosaicSize, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // A block size of 0 or less is a no-op.
            if (mosaicSize <= 0)
            {
                return;
            }

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                int bWidth = skimg.Width;
                int bHeight = skimg.Height;
                // Each block's colour is sampled from this copy, so blocks already filled do not
                // feed later ones.
                using var oldImg = skimg.Copy();

                var random = RandomHelper.Rnddom();

                // Steps block by block across the area, mosaicSize pixels at a time.
                for (int y = Math.Max(minY, 0); y < maxY; y += mosaicSize)
                {
                    for (int x = Math.Max(minX, 0); x < maxX; x += mosaicSize)
                    {
                        // The sample's column is picked between the column before the block and
                        // the block's far edge, limited by the area. The row is picked the same
                        // way.
                        int r = random.Next(Math.Max(x - 1, 0), (x + mosaicSize) < maxX ? (x + mosaicSize) : maxX - 1);
                        int c = random.Next(Math.Max(y - 1, 0), (y + mosaicSize) < maxY ? (y + mosaicSize) : maxY - 1);

                        // GetPixel takes the column first, so r is the column and c is the row.
                        var bgColor = oldImg.GetPixel(r, c);

                        // Fills the whole block with the sampled colour, cut short at the area's
                        // right and bottom edges.
                        for (int i = 0; (i < mosaicSize) && (y + i < maxY); i++)
                        {
                            for (int j = 0; (j < mosaicSize) && (x + j < maxX); j++)
                            {
                                canvas.DrawPoint(x + j, y + i, bgColor);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 增强图片的红色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager RedEnhance(int alpha = 0)
        {
            // Does nothing with the default alpha of 0.
            ModifyImage((SKBitmap image) => RedEnhance(image, alpha));
            return this;
        }

        /// <summary>
        /// 增强图片的红色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void RedEnhance(SKBitmap skimg, int alpha = 0)
        {
            RedEnhance(skimg, alpha, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 增强图片的红色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager RedEnhance(int alpha, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => RedEnhance(image, alpha, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 增强图片的红色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void RedEnhance(SKBitmap skimg, int alpha, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            RedEnhance(skimg, alpha, skPath);
        }

        /// <summary>
        /// 增强图片的红色值
        /// </summary>
        /// <param name="alpha"></param>
        public virtual ImageManager RedEnhance(int alpha, SKPath path)
        {
            ModifyImage((SKBitmap image) => RedEnhance(image, alpha, path));
            return this;
        }

        /// <summary>
        /// 增强图片的红色值
        /// </summary>
        /// <param name="alpha"></param>
        private static void RedEnhance(SKBitmap skimg, int alpha, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            if (alpha <= 0)
                return;

            using var canvas = new SKCanvas(skimg);
            // Same tint as BlueEnhance, using SKColors.Red.
            using var filter = SKColorFilter.CreateBlendMode(SKColors.Red.WithAlpha((byte)GetColorValue(alpha)), SKBlendMode.SrcOver);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        ///  图片浮雕处理
        /// </summary>
        public virtual ImageManager Relief(int gray = 128)
        {
            // gray is the level that flat areas end up at, 128 by default.
            ModifyImage((SKBitmap image) => Relief(image, gray));
            return this;
        }

        /// <summary>
        ///  图片浮雕处理
        /// </summary>
        private static void Relief(SKBitmap skimg, int gray = 128)
        {
            Relief(skimg, gray, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        ///  图片浮雕处理
        /// </summary>
        public virtual ImageManager Relief(int gray, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Relief(image, gray, x, y, width, height));
            return this;
        }

        /// <summary>
        ///  图片浮雕处理
        /// </summary>
        private static void Relief(SKBitmap skimg, int gray, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Relief(skimg, gray, skPath);
        }

        /// <summary>
        ///  图片浮雕处理
        /// </summary>
        public virtual ImageManager Relief(int gray, SKPath path)
        {
            ModifyImage((SKBitmap image) => Relief(image, gray, path));
            return this;
        }

        /// <summary>
        ///  图片浮雕处理
        /// </summary>
        private static void Relief(SKBitmap skimg, int gray, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int bWidth = skimg.Width;
            int bHeight = skimg.Height;

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(bWidth, bHeight, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                // Brings gray into the range -255 to 255. The C# remainder keeps the sign, so 300
                // becomes 44 and -10 stays -10.
                gray %= 256;

                // Differences are taken from this copy, so each pixel compares original
                // neighbours.
                using var oldImg = skimg.Copy();
                for (int y = Math.Max(minY, 0); y < maxY; y++)
                {
                    int x;
                    SKColor? last = null;
                    // Stops one column short of the image edge, because each pixel needs its right
                    // neighbour.
                    for (x = Math.Max(minX, 0); x < maxX && x < bWidth - 1; x++)
                    {
                        var current = oldImg.GetPixel(x, y);
                        var next = oldImg.GetPixel(x + 1, y);


                        // Each channel is the absolute value of (current - right neighbour +
                        // gray), clamped to 0-255. A red of 120 beside 100 with gray 128 gives
                        // 148, and flat areas come out at the gray level.
                        byte b = (byte)Math.Min(Math.Max(Math.Abs(current.Blue - next.Blue + gray), 0), 255);
                        byte g = (byte)Math.Min(Math.Max(Math.Abs(current.Green - next.Green + gray), 0), 255);
                        byte r = (byte)Math.Min(Math.Max(Math.Abs(current.Red - next.Red + gray), 0), 255);

                        //将最终结果赋值到目标图像上去
                        last = ColorHelper.FromRgba(GetColorValue(r), GetColorValue(g), GetColorValue(b), current.Alpha);
                        canvas.DrawPoint(x, y, last.Value);
                    }

                    // The last column of the area, which has no right neighbour, takes the result
                    // of the column to its left.
                    int k = Math.Max(0, Math.Min(maxX, bWidth));
                    //最右边的一列，向左复制一列
                    if (last.HasValue)
                    {
                        // k - 1 is the area's last column inside the image. Rows where no pixel
                        // was computed are left untouched.
                        canvas.DrawPoint(k - 1, y, last.Value);
                    }
                }
            });
        }

        /// <summary>
        /// 将某两个相近的颜色值替换为另外两个颜色值
        /// </summary>
        /// <param name="selectColor">最为匹配的颜色值</param>
        /// <param name="replaceColor">替换成的颜色值</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        public virtual ImageManager ReplaceColor(SKColor selectColor, SKColor replaceColor, int colorDistance = 0)
        {
            // With colorDistance 0, only exact RGB matches are replaced.
            ModifyImage((SKBitmap image) => ReplaceColor(image, selectColor, replaceColor, colorDistance));
            return this;
        }

        /// <summary>
        /// 将某两个相近的颜色值替换为另外两个颜色值
        /// </summary>
        /// <param name="selectColor">最为匹配的颜色值</param>
        /// <param name="replaceColor">替换成的颜色值</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        private static void ReplaceColor(SKBitmap skimg, SKColor selectColor, SKColor replaceColor, int colorDistance = 0)
        {
            ReplaceColor(skimg, selectColor, replaceColor, colorDistance, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 将某两个相近的颜色值替换为另外两个颜色值
        /// </summary>
        /// <param name="selectColor">最为匹配的颜色值</param>
        /// <param name="replaceColor">替换成的颜色值</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        public virtual ImageManager ReplaceColor(SKColor selectColor, SKColor replaceColor, int colorDistance, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => ReplaceColor(image, selectColor, replaceColor, colorDistance, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 将某两个相近的颜色值替换为另外两个颜色值
        /// </summary>
        /// <param name="selectColor">最为匹配的颜色值</param>
        /// <param name="replaceColor">替换成的颜色值</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        private static void ReplaceColor(SKBitmap skimg, SKColor selectColor, SKColor replaceColor, int colorDistance, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            ReplaceColor(skimg, selectColor, replaceColor, colorDistance, skPath);
        }

        /// <summary>
        /// 将某两个相近的颜色值替换为另外两个颜色值
        /// </summary>
        /// <param name="selectColor">最为匹配的颜色值</param>
        /// <param name="replaceColor">替换成的颜色值</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        public virtual ImageManager ReplaceColor(SKColor selectColor, SKColor replaceColor, int colorDistance, SKPath path)
        {
            ModifyImage((SKBitmap image) => ReplaceColor(image, selectColor, replaceColor, colorDistance, path));
            return this;
        }

        /// <summary>
        /// 将某两个相近的颜色值替换为另外两个颜色值
        /// </summary>
        /// <param name="selectColor">最为匹配的颜色值</param>
        /// <param name="replaceColor">替换成的颜色值</param>
        /// <param name="colorDistance">颜色的极限距离,取值为(0-255之间)</param>
        private static void ReplaceColor(SKBitmap skimg, SKColor selectColor, SKColor replaceColor, int colorDistance, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            // Distances above 255 are capped. A zero or negative distance leaves only exact RGB
            // matches.
            if (colorDistance > 255)
            {
                colorDistance = 255;
            }
            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                for (int y = minY; y < maxY; y++)
                {
                    for (int x = minX; x < maxX; x++)
                    {
                        var current = skimg.GetPixel(x, y);

                        // When the colour being selected is transparent, every transparent pixel
                        // is replaced outright, whatever its RGB.
                        if (selectColor.Alpha == 0 && current.Alpha == 0)
                        {
                            canvas.DrawPoint(x, y, replaceColor);
                            continue;
                        }

                        // Same root-mean-square RGB distance as SetColorTransparent.
                        double difference = Math.Sqrt((Math.Pow(current.Red - selectColor.Red, 2) + Math.Pow(current.Green - selectColor.Green, 2) + Math.Pow(current.Blue - selectColor.Blue, 2)) / 3);

                        // Exact RGB match: replaced with replaceColor regardless of the pixel's
                        // own alpha.
                        if (difference == 0)
                        {
                            canvas.DrawPoint(x, y, replaceColor);
                            continue;
                        }
                        // Pixels farther than the distance stay unchanged.
                        if (difference <= colorDistance)
                        {
                            // Near matches keep their offset from selectColor. Selecting (200, 0,
                            // 0) and replacing with (0, 0, 200), both opaque, turns (210, 10, 5)
                            // into (10, 10, 205) when colorDistance is at least 9.
                            canvas.DrawPoint(x, y, ColorHelper.FromArgb(GetColorValue(current.Alpha - selectColor.Alpha + replaceColor.Alpha), GetColorValue(current.Red - selectColor.Red + replaceColor.Red), GetColorValue(current.Green - selectColor.Green + replaceColor.Green), GetColorValue(current.Blue - selectColor.Blue + replaceColor.Blue)));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 调整图片宽度
        /// </summary>
        public virtual ImageManager ResizeWidth(int width)
        {
            // Keeps the aspect ratio; the height is derived from the width.
            ModifyImage((SKBitmap image) => ResizeWidth(image, width));
            return this;
        }

        /// <summary>
        /// 调整图片宽度
        /// </summary>
        private static SKBitmap ResizeWidth(SKBitmap skimg, int width)
        {
            // Resize raises the height of 0 to 1 and then recomputes it from the width, so the 0
            // has no effect.
            return Resize(skimg, width, 0, ImageResizeMode.ByWidth);
        }

        /// <summary>
        /// 调整图片高度
        /// </summary>
        public virtual ImageManager ResizeHeight(int height)
        {
            // Keeps the aspect ratio; the width is derived from the height.
            ModifyImage((SKBitmap image) => ResizeHeight(image, height));
            return this;
        }

        /// <summary>
        /// 调整图片高度
        /// </summary>
        private static SKBitmap ResizeHeight(SKBitmap skimg, int height)
        {
            return Resize(skimg, 0, height, ImageResizeMode.ByHeight);
        }

        /// <summary>
        /// 调整图片大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual ImageManager Resize(int width, int height, ImageResizeMode resizeMode = ImageResizeMode.Fixed, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, SKColor? bgColor = null)
        {
            // Fixed stretches to the exact size; the other modes keep the ratio. The worker
            // returns a new bitmap, which replaces Image.
            ModifyImage((SKBitmap image) => Resize(image, width, height, resizeMode, drawPosition, bgColor));
            return this;
        }

        /// <summary>
        /// 调整图片大小
        /// </summary>
        private static SKBitmap Resize(SKBitmap skimg, int width, int height, ImageResizeMode resizeMode, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, SKColor? bgColor = null)
        {
            if (!isCanEdit(skimg))
            {
                return skimg;
            }

            // Sizes below 1 become 1, so the ratios below never divide by zero.
            width = Math.Max(width, 1);
            height = Math.Max(height, 1);

            SKRect resizeRect = new SKRect(0, 0, width, height);

            // ByHeight and ByWidth keep the aspect ratio using integer arithmetic. 400x300 resized
            // by width to 200 gives 200x150, and 333x100 resized by height to 50 gives 166x50.
            if (resizeMode == ImageResizeMode.ByHeight)
            {
                width = (skimg.Width * height) / skimg.Height;
                resizeRect = new SKRect(0, 0, width, height);
            }
            else if (resizeMode == ImageResizeMode.ByWidth)
            {
                height = (skimg.Height * width) / skimg.Width;
                resizeRect = new SKRect(0, 0, width, height);
            }
            else if (resizeMode == ImageResizeMode.Cut)
            {
                // Cut fills the target completely and crops the overflow. 400x300 into 200x200 is
                // wider than the target, so it is scaled to 266x200 and then anchored.
                if (((float)skimg.Width / skimg.Height) > ((float)width / height))
                {
                    resizeRect = new SKRect(0, 0, (skimg.Width * height) / skimg.Height, height);
                }
                else
                {
                    resizeRect = new SKRect(0, 0, width, (skimg.Height * width) / skimg.Width);
                }

                // With the 中_中 anchor, the 266-wide image starts at x = (200 - 266) / 2 = -33, so
                // 33 columns are cut on each side.
                var localPot = CalculatePosition(width, height, (int)resizeRect.Width, (int)resizeRect.Height, drawPosition, 0, 0);

                resizeRect = new SKRect(localPot.X, localPot.Y, localPot.X + resizeRect.Width, localPot.Y + resizeRect.Height);
            }
            else if (resizeMode == ImageResizeMode.Padding)
            {
                // Padding fits the whole image inside the target and leaves bgColor around it.
                // 400x300 into 200x200 becomes 200x150.
                if (((float)skimg.Width / skimg.Height) > ((float)width / height))
                {
                    resizeRect = new SKRect(0, 0, width, (skimg.Height * width) / skimg.Width);
                }
                else
                {
                    resizeRect = new SKRect(0, 0, (skimg.Width * height) / skimg.Height, height);
                }
                // With the 中_中 anchor, the 150-high image starts at y = 25, leaving 25-pixel bands
                // of bgColor above and below.
                var localPot = CalculatePosition(width, height, (int)resizeRect.Width, (int)resizeRect.Height, drawPosition, 0, 0);

                resizeRect = new SKRect(localPot.X, localPot.Y, localPot.X + resizeRect.Width, localPot.Y + resizeRect.Height);
            }

            // The derived side can round down to 0, as when 1000x1 is resized by width to 10, so
            // it is raised to 1 here.
            width = Math.Max(1, width);
            height = Math.Max(1, height);


            int oWidth = skimg.Width;
            int oHeight = skimg.Height;

            // The result has the requested size. Fixed mode leaves resizeRect at the full target
            // and stretches without keeping the ratio.
            SKBitmap resultImg = new SKBitmap(new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul));

            using var canvas = new SKCanvas(resultImg);
            canvas.Clear(bgColor ?? ColorHelper.Transparent);
            // Scales the whole source into resizeRect over the bgColor background.
            canvas.DrawBitmap(skimg, new SKRect(0, 0, oWidth, oHeight), resizeRect);

            return resultImg;
        }

        /// <summary>
        /// 旋转图片,以图片左上角为原点顺时针旋转图片内容,不足部分被剪切,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager RotateInner(float angle, SKColor? bgColor = null)
        {
            // Keeps the image size; content turned out of the frame is lost.
            ModifyImage((SKBitmap image) => RotateInner(image, angle, bgColor));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片左上角为原点顺时针旋转图片内容,不足部分被剪切,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static void RotateInner(SKBitmap skimg, float angle, SKColor? bgColor = null)
        {
            // Turns the whole image about its centre, using integer halves: a 101-wide image turns
            // about x = 50.
            RotateInner(skimg, angle, skimg.Width / 2, skimg.Height / 2, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 旋转图片,以图片指点指点中心旋转图片,旋转后的图片大小和原图一致,可能要超出原图的内容会被剪切
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager RotateInner(float angle, float centerX, float centerY, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => RotateInner(image, angle, centerX, centerY, bgColor));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片指点指点中心旋转图片,旋转后的图片大小和原图一致,可能要超出原图的内容会被剪切
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static void RotateInner(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor = null)
        {
            RotateInner(skimg, angle, centerX, centerY, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 旋转图片,以图片左上角为原点顺时针旋转图片内容,不足部分被剪切,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager RotateInner(float angle, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => RotateInner(image, angle, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片左上角为原点顺时针旋转图片内容,不足部分被剪切,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static void RotateInner(SKBitmap skimg, float angle, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            RotateInner(skimg, angle, bgColor, skPath);
        }

        /// <summary>
        /// 旋转图片,以图片指点指点中心旋转图片,旋转后的图片大小和原图一致,可能要超出原图的内容会被剪切
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager RotateInner(float angle, float centerX, float centerY, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => RotateInner(image, angle, centerX, centerY, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片指点指点中心旋转图片,旋转后的图片大小和原图一致,可能要超出原图的内容会被剪切
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static void RotateInner(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            RotateInner(skimg, angle, centerX, centerY, bgColor, skPath);
        }

        /// <summary>
        /// 旋转图片,以图片左上角为原点顺时针旋转图片内容,不足部分被剪切,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager RotateInner(float angle, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => RotateInner(image, angle, bgColor, path));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片左上角为原点顺时针旋转图片内容,不足部分被剪切,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static void RotateInner(SKBitmap skimg, float angle, SKColor? bgColor, SKPath path)
        {
            // Rotates about the centre of the path's bounds.
            RotateInner(skimg, angle, (path.Bounds.Left + path.Bounds.Right) / 2, (path.Bounds.Top + path.Bounds.Bottom) / 2, bgColor, path);
        }

        /// <summary>
        /// 旋转图片,以图片指点指点中心旋转图片,旋转后的图片大小和原图一致,可能要超出原图的内容会被剪切
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager RotateInner(float angle, float centerX, float centerY, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => RotateInner(image, angle, centerX, centerY, bgColor, path));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片指点指点中心旋转图片,旋转后的图片大小和原图一致,可能要超出原图的内容会被剪切
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static void RotateInner(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int width = skimg.Width;
            int height = skimg.Height;

            // Copy of the original to draw from after the area has been cleared.
            using var oldImg = skimg.Copy();

            using var canvas = new SKCanvas(skimg);
            DrawBitmap(canvas, path, () =>
            {
                // Cleared before rotating. Clear ignores the rotation and fills the whole clipped
                // area, so uncovered corners show bgColor.
                canvas.Clear(bgColor ?? ColorHelper.Transparent);
                // Positive angles turn clockwise on screen, because Skia's y axis points down.
                canvas.RotateDegrees(angle, centerX, centerY);

                // Draws the area's rectangle of the copy through the rotation. The clip was set
                // before the rotation and still cuts the result to the path, so the image keeps
                // its size.
                canvas.DrawBitmap(oldImg, rect, rect);
            });
        }

        #region 自由旋转

        /// <summary>
        /// 旋转图片,以图片中心为原点顺时针旋转图片内容,不足部分使用背景色填充,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager Rotate(float angle, SKColor? bgColor = null)
        {
            // Unlike RotateInner, the turned content may spill outside the area.
            ModifyImage((SKBitmap image) => Rotate(image, angle, bgColor));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片中心为原点顺时针旋转图片内容,不足部分使用背景色填充,超出部分保留
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static void Rotate(SKBitmap skimg, float angle, SKColor? bgColor = null)
        {
            // Turns the whole image about its centre, using integer halves.
            Rotate(skimg, angle, skimg.Width / 2, skimg.Height / 2, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 旋转图片,以指定中心点顺时针旋转图片内容,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager Rotate(float angle, float centerX, float centerY, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => Rotate(image, angle, centerX, centerY, bgColor));
            return this;
        }

        /// <summary>
        /// 旋转图片,以指定中心点顺时针旋转图片内容,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static void Rotate(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor = null)
        {
            Rotate(skimg, angle, centerX, centerY, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager Rotate(float angle, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Rotate(image, angle, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static void Rotate(SKBitmap skimg, float angle, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Rotate(skimg, angle, bgColor, skPath);
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager Rotate(float angle, float centerX, float centerY, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Rotate(image, angle, centerX, centerY, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static void Rotate(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Rotate(skimg, angle, centerX, centerY, bgColor, skPath);
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager Rotate(float angle, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => Rotate(image, angle, bgColor, path));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static void Rotate(SKBitmap skimg, float angle, SKColor? bgColor, SKPath path)
        {
            Rotate(skimg, angle, (path.Bounds.Left + path.Bounds.Right) / 2, (path.Bounds.Top + path.Bounds.Bottom) / 2, bgColor, path);
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager Rotate(float angle, float centerX, float centerY, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => Rotate(image, angle, centerX, centerY, bgColor, path));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static void Rotate(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            // partImg ends up holding only the area's pixels and is transparent elsewhere.
            using var partImg = skimg.Copy();

            //取出要旋转的区域
            using (var partCanvas = new SKCanvas(partImg))
            {
                partCanvas.Clear(ColorHelper.Transparent);
                // The clip and draw copy only the path's pixels from the original into the cleared
                // copy.
                DrawBitmap(partCanvas, path, () => { partCanvas.DrawBitmap(skimg, rect, rect); });
            }

            using var canvas = new SKCanvas(skimg);

            // The area is cleared to bgColor inside the clip before the rotated part is drawn.
            DrawBitmap(canvas, path, () => { canvas.Clear(bgColor ?? ColorHelper.Transparent); });

            // This rotation is applied outside DrawBitmap, so no clip limits the next draw. The
            // canvas is disposed when the method ends, so the transform affects nothing else.
            canvas.RotateDegrees(angle, centerX, centerY);
            // Transparent parts of partImg leave the pixels underneath visible, so outside the
            // area only the turned content covers the image.
            canvas.DrawBitmap(partImg, rect, rect);
        }

        /// <summary>
        /// 旋转图片,以图片中心为原点顺时针旋转图片内容,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager RotateAll(float angle, SKColor? bgColor = null)
        {
            // The image grows so that none of the turned content is lost.
            ModifyImage((SKBitmap image) => RotateAll(image, angle, bgColor));
            return this;
        }

        /// <summary>
        /// 旋转图片,以图片中心为原点顺时针旋转图片内容,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static SKBitmap RotateAll(SKBitmap skimg, float angle, SKColor? bgColor = null)
        {
            // The result grows to hold the whole turned image.
            return RotateAll(skimg, angle, skimg.Width / 2, skimg.Height / 2, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 旋转图片,以指定中心点顺时针旋转图片内容,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager RotateAll(float angle, float centerX, float centerY, SKColor? bgColor = null)
        {
            ModifyImage((SKBitmap image) => RotateAll(image, angle, centerX, centerY, bgColor));
            return this;
        }

        /// <summary>
        /// 旋转图片,以指定中心点顺时针旋转图片内容,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static SKBitmap RotateAll(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor = null)
        {
            return RotateAll(skimg, angle, centerX, centerY, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager RotateAll(float angle, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => RotateAll(image, angle, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static SKBitmap RotateAll(SKBitmap skimg, float angle, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            return RotateAll(skimg, angle, bgColor, skPath);
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager RotateAll(float angle, float centerX, float centerY, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => RotateAll(image, angle, centerX, centerY, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static SKBitmap RotateAll(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            return RotateAll(skimg, angle, centerX, centerY, bgColor, skPath);
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        public virtual ImageManager RotateAll(float angle, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => RotateAll(image, angle, bgColor, path));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以区域中心为原点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="bgColor">旋转后背景色</param>
        private static SKBitmap RotateAll(SKBitmap skimg, float angle, SKColor? bgColor, SKPath path)
        {
            return RotateAll(skimg, angle, (path.Bounds.Left + path.Bounds.Right) / 2, (path.Bounds.Top + path.Bounds.Bottom) / 2, bgColor, path);
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        public virtual ImageManager RotateAll(float angle, float centerX, float centerY, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => RotateAll(image, angle, centerX, centerY, bgColor, path));
            return this;
        }

        /// <summary>
        /// 旋转图片指定区域,以指定中心点顺时针旋转,图片大小随旋转结果扩展,不足部分使用背景色填充
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="centerX">旋转中心点X坐标</param>
        /// <param name="centerY">旋转中心点Y坐标</param>
        /// <param name="bgColor">旋转背景颜色</param>
        private static SKBitmap RotateAll(SKBitmap skimg, float angle, float centerX, float centerY, SKColor? bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return skimg;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return skimg;
            }

            int width = skimg.Width;
            int height = skimg.Height;

            // Path over the whole image, used to split it into the part that stays and the part
            // that turns.
            using var allPath = new SKPath();
            allPath.AddRect(new SKRect(0, 0, width, height));
            allPath.Close();

            //未旋转的区域
            using var restPath = allPath.Op(path, SKPathOp.Difference);
            //旋转的区域
            using var rotatePath = path.Op(allPath, SKPathOp.Intersect);

            // The same rotation the canvas applies later, used here only to find where the turned
            // area lands.
            var matrix = SKMatrix.CreateRotationDegrees(angle, centerX, centerY);

            //旋转后的区域
            rotatePath.Transform(matrix);
            restPath.Close();
            // The union of the moved area and the unmoved rest sets the size of the result.
            rotatePath.AddPath(restPath);
            rotatePath.Close();

            // Empty when nothing remains to draw; the bitmap is then returned unchanged.
            if (!rotatePath.GetTightBounds(out SKRect resultRect))
            {
                return skimg;
            }

            // Example: turning a whole 100x100 image 45 degrees about (50, 50) gives bounds of
            // about (-20.7, -20.7, 120.7, 120.7), so the result is 141x141.
            int resultWidth = Math.Max(1, (int)resultRect.Width);
            int resultHeight = Math.Max(1, (int)resultRect.Height);

            var resultImg = new SKBitmap(new SKImageInfo(resultWidth, resultHeight, SKImageInfo.PlatformColorType, SKAlphaType.Premul));

            using (var canvas = new SKCanvas(resultImg))
            {
                // bgColor fills the corners that neither part covers.
                canvas.Clear(bgColor ?? ColorHelper.Transparent);

                //绘制未旋转的部分
                using (var restImg = skimg.Copy())
                using (var restCanvas = new SKCanvas(restImg))
                {
                    // In the rest copy, the turning area is cleared to bgColor.
                    DrawBitmap(restCanvas, path, () => { restCanvas.Clear(bgColor ?? ColorHelper.Transparent); });
                    // Shifted so the bounds' top-left lands at (0, 0). In the 45-degree example
                    // the rest moves by 20.7 each way.
                    canvas.DrawBitmap(restImg, allPath.Bounds, new SKRect(0 - resultRect.Left, 0 - resultRect.Top, width - resultRect.Left, height - resultRect.Top));
                }

                //绘制旋转的部分
                using (var partImg = skimg.Copy())
                {
                    using (var partCanvas = new SKCanvas(partImg))
                    {
                        partCanvas.Clear(ColorHelper.Transparent);
                        // Only the turning area is copied into partImg; the rest of partImg stays
                        // transparent.
                        DrawBitmap(partCanvas, path, () => { partCanvas.DrawBitmap(skimg, rect, rect); });
                    }

                    // The centre is moved into the new bitmap's coordinates, so the turn happens
                    // at the same place in the shifted image.
                    canvas.RotateDegrees(angle, centerX - resultRect.Left, centerY - resultRect.Top);
                    // The area is drawn at its shifted position, the rotation on the canvas turns
                    // it, and no clip limits where it lands.
                    canvas.DrawBitmap(partImg, rect, new SKRect(rect.Left - resultRect.Left, rect.Top - resultRect.Top, rect.Right - resultRect.Left, rect.Bottom - resultRect.Top));
                }
            }

            return resultImg;
        }

        #endregion

        /// <summary>
        /// 饱和度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Saturation(float adjustCount = 0)
        {
            // adjustCount runs from -100 (grey) through 0 (unchanged) to 100 (double saturation).
            ModifyImage((SKBitmap image) => Saturation(image, adjustCount));
            return this;
        }

        /// <summary>
        /// 饱和度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Saturation(SKBitmap skimg, float adjustCount = 0)
        {
            Saturation(skimg, adjustCount, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 饱和度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Saturation(float adjustCount, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Saturation(image, adjustCount, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 饱和度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Saturation(SKBitmap skimg, float adjustCount, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Saturation(skimg, adjustCount, skPath);
        }

        /// <summary>
        /// 饱和度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        public virtual ImageManager Saturation(float adjustCount, SKPath path)
        {
            ModifyImage((SKBitmap image) => Saturation(image, adjustCount, path));
            return this;
        }

        /// <summary>
        /// 饱和度调节
        /// </summary>
        /// <param name="adjustCount">调整值(-100 - 100)</param>
        private static void Saturation(SKBitmap skimg, float adjustCount, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            int bHeight = skimg.Height;
            int bWidth = skimg.Width;

            // -100 gives 0, 0 gives 1 and 100 gives 2.
            float saturation = (adjustCount + 100) / 100;

            // With s 1 the rows reduce to the identity (aR = 1, aG = 0). With s 0 every row
            // becomes (.213, .715, .072), a grey.
            float aR = (0.213f + 0.787f * saturation);
            float aG = (0.715f - 0.715f * saturation);
            // The blue term is whatever makes the row sum to 1, so greys keep their value at any
            // setting.
            float aB = (1 - (aR + aG));

            float bR = (0.213f - 0.213f * saturation);
            float bG = (0.715f + 0.285f * saturation);
            float bB = (1 - (bR + bG));

            float cR = (0.213f - 0.213f * saturation);
            float cG = (0.715f - 0.715f * saturation);
            float cB = (1 - (cR + cG));

            float dR = 1;

            float[] matrix =
            {
                aR,aG,aB,0,0,
                bR,bG,bB,0,0,
                cR,cG,cB,0,0,
                0,0,0,dR,0
            };

            using var canvas = new SKCanvas(skimg);
            using var filter = SKColorFilter.CreateColorMatrix(matrix);
            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.ColorFilter = filter;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () => { canvas.DrawBitmap(skimg, rect, rect, paint); });
        }

        /// <summary>
        /// 锐化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        public virtual ImageManager Sharpen(int intensity = 0)
        {
            // The default intensity of 0 does nothing.
            ModifyImage((SKBitmap image) => Sharpen(image, intensity));
            return this;
        }

        /// <summary>
        /// 锐化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        private static void Sharpen(SKBitmap skimg, int intensity = 0)
        {
            Sharpen(skimg, intensity, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 锐化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        public virtual ImageManager Sharpen(int intensity, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Sharpen(image, intensity, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 锐化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        private static void Sharpen(SKBitmap skimg, int intensity, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Sharpen(skimg, intensity, skPath);
        }

        /// <summary>
        /// 锐化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        public virtual ImageManager Sharpen(int intensity, SKPath path)
        {
            ModifyImage((SKBitmap image) => Sharpen(image, intensity, path));
            return this;
        }

        /// <summary>
        /// 锐化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        private static void Sharpen(SKBitmap skimg, int intensity, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            int bWidth = skimg.Width;
            int bHeight = skimg.Height;

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(bWidth, bHeight, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                // Checked inside the callback, so a zero or negative intensity leaves the area
                // untouched.
                if (intensity <= 0)
                {
                    return;
                }

                float a = -1;
                // The centre weight is 9 at intensity 1, so the kernel sums to 1 and flat areas
                // keep their value: 9 * 100 - 8 * 100 = 100. Higher intensities raise the centre
                // weight by up to 0.99.
                float b = 9 + (1f * (intensity - 1) / 100);

                float[] matrix =
                {
                        a,a,a,
                        a,b,a,
                        a,a,a
                    };

                // The convolution reads this copy, so results already written do not feed their
                // neighbours.
                using var oldImg = skimg.Copy();
                // The outer ring of the image is skipped, because the 3x3 window needs a neighbour
                // on every side.
                for (int y = Math.Max(minY, 1); y < maxY && y < bHeight - 1; y++)
                {
                    for (int x = Math.Max(minX, 1); x < maxX && x < bWidth - 1; x++)
                    {
                        var nowPixel = oldImg.GetPixel(x, y);

                        float r = 0;
                        float g = 0;
                        float b1 = 0;

                        int i = 0;
                        // i walks the kernel row by row, with j for rows and k for columns.
                        for (int j = -1; j <= 1; j++)
                        {
                            for (int k = -1; k <= 1; k++)
                            {
                                var pixel = oldImg.GetPixel(x + k, y + j);
                                r += pixel.Red * matrix[i];
                                g += pixel.Green * matrix[i];
                                b1 += pixel.Blue * matrix[i];
                                ++i;
                            }
                        }

                        // Alpha is taken from the centre pixel, and colour sums outside 0 to 255
                        // are clamped.
                        canvas.DrawPoint(x, y, ColorHelper.FromRgba(GetColorValue(r), GetColorValue(g), GetColorValue(b1), nowPixel.Alpha));
                    }
                }
            });
        }

        /// <summary>
        /// 柔化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        public virtual ImageManager Soften(int intensity = 1)
        {
            // Blurs with a 3x3 weighted kernel.
            ModifyImage((SKBitmap image) => Soften(image, intensity));
            return this;
        }

        /// <summary>
        /// 柔化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        private static void Soften(SKBitmap skimg, int intensity = 1)
        {
            Soften(skimg, intensity, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 柔化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        public virtual ImageManager Soften(int intensity, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => Soften(image, intensity, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 柔化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        private static void Soften(SKBitmap skimg, int intensity, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            Soften(skimg, intensity, skPath);
        }

        /// <summary>
        /// 柔化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        public virtual ImageManager Soften(int intensity, SKPath path)
        {
            ModifyImage((SKBitmap image) => Soften(image, intensity, path));
            return this;
        }

        /// <summary>
        /// 柔化图片
        /// </summary>
        /// <param name="intensity">强度(0-100)</param>
        private static void Soften(SKBitmap skimg, int intensity, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

            using var canvas = new SKCanvas(skimg);

            DrawBitmap(canvas, path, () =>
            {
                // An intensity of 0 or less returns before touching any pixel.
                if (intensity <= 0)
                {
                    return;
                }

                // At intensity 1 the weights are 1 at the corners, 2 at the edges and 4 at the
                // centre, summing to 16, which the division below cancels.
                float a = 4 + (1f * (intensity - 1) / 100);

                float[] matrix =
                {
                            1,a/2,1,
                            a/2,a,a/2,
                            1,a/2,1
                        };

                int bWidth = skimg.Width;
                int bHeight = skimg.Height;

                using var oldImg = skimg.Copy();

                // Skips the outer ring, where the 3x3 window would reach outside the image.
                for (int y = Math.Max(minY, 1); y < maxY && y < bHeight - 1; y++)
                {
                    for (int x = Math.Max(minX, 1); x < maxX && x < bWidth - 1; x++)
                    {
                        var nowPixel = oldImg.GetPixel(x, y);

                        float r = 0;
                        float g = 0;
                        float b = 0;

                        int i = 0;
                        for (int j = -1; j <= 1; j++)
                        {
                            for (int k = -1; k <= 1; k++)
                            {
                                var pixel = oldImg.GetPixel(x + k, y + j);
                                r += pixel.Red * matrix[i];
                                g += pixel.Green * matrix[i];
                                b += pixel.Blue * matrix[i];
                                ++i;
                            }
                        }
                        // Divides by 16, so at intensity 1 a flat area keeps its value.
                        r /= 16;
                        g /= 16;
                        b /= 16;

                        canvas.DrawPoint(x, y, ColorHelper.FromRgba(GetColorValue(r), GetColorValue(g), GetColorValue(b), nowPixel.Alpha));
                    }
                }
            });
        }

        #endregion

        #region 构造结构体

        /// <summary>
        /// 从图片地址构造一个DSImage对象
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static ImageManager From(string filePath)
        {
            // Same as new ImageManager(filePath).
            return new ImageManager(filePath);
        }

        /// <summary>
        /// 从图片构造一个DSImage对象
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static ImageManager From(SKImage img)
        {
            using (var skData = img.Encode())
            using (skData.AsStream())
            {
                // Builds the instance from img directly; the caller still owns img.
                return new ImageManager(img);
            }
        }

        /// <summary>
        /// 字节流构建
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static ImageManager From(byte[] bytes)
        {
            // Passes isCloseStream true, so the MemoryStream is disposed once decoding and drawing
            // are done.
            return From(new MemoryStream(bytes), true);
        }

        /// <summary>
        /// 字节流构建
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static ImageManager From(Stream stream, bool isCloseStream = false)
        {
            // The caller's stream is closed only when isCloseStream is true.
            return new ImageManager(stream, isCloseStream);
        }


        #endregion

        #region 字符处理

        /// <summary>
        /// 创建图片上当个点的定位
        /// </summary>
        /// <param name="imgWidth">原图宽度</param>
        /// <param name="imgHeight">原图高度</param>
        /// <param name="waterWidth">水印宽度</param>
        /// <param name="waterHeight">水印高度</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        /// <returns></returns>
        public static SKPoint CalculatePosition(int imgWidth, int imgHeight, int waterWidth, int waterHeight
        , ImageDrawPosition drawPosition, int offset_x, int offset_y)
        {
            // Anchors a waterWidth by waterHeight box inside the image, then adds the offsets. The
            // results can be negative when the box is larger than the image.
            int local_x = 0;
            int local_y = 0;
            // A value not listed keeps (0, 0) as the anchor, the same as 左_上.
            switch (drawPosition)
            {
                case ImageDrawPosition.左_上:
                    {
                        local_x = 0;
                        local_y = 0;
                    }
                    break;
                case ImageDrawPosition.中_上:
                    {
                        local_x = (imgWidth - waterWidth) / 2;
                        local_y = 0;
                    }
                    break;
                case ImageDrawPosition.右_上:
                    {
                        local_x = imgWidth - waterWidth;
                        local_y = 0;
                    }
                    break;
                case ImageDrawPosition.左_中:
                    {
                        local_x = 0;
                        local_y = (imgHeight - waterHeight) / 2;
                    }
                    break;
                case ImageDrawPosition.中_中:
                    {
                        local_x = (imgWidth - waterWidth) / 2;
                        local_y = (imgHeight - waterHeight) / 2;
                    }
                    break;
                case ImageDrawPosition.右_中:
                    {
                        local_x = imgWidth - waterWidth;
                        local_y = (imgHeight - waterHeight) / 2;
                    }
                    break;
                case ImageDrawPosition.左_下:
                    {
                        local_x = 0;
                        local_y = imgHeight - waterHeight;
                    }
                    break;
                case ImageDrawPosition.中_下:
                    {
                        local_x = (imgWidth - waterWidth) / 2;
                        local_y = imgHeight - waterHeight;
                    }
                    break;
                case ImageDrawPosition.右_下:
                    {
                        local_x = imgWidth - waterWidth;
                        local_y = imgHeight - waterHeight;
                    }
                    break;
            }

            // Example: a 50x20 box at 右_下 in a 300x200 image with offsets (-10, -10) lands at
            // (240, 170).
            return new SKPoint((local_x + offset_x), (local_y + offset_y));
        }


        /// <summary>
        /// 图片水印,指定大小,为图片添加水印
        /// </summary>
        /// <param name="waterPath">水印文件地址</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(string waterPath, int waterWidth, int waterHeight
        , ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            using SKImage water = SKImage.FromEncodedData(waterPath);
            // water is disposed when this method returns. ModifyImage runs synchronously, so
            // drawing has finished by then.
            return AddWaterMark(water, waterWidth, waterHeight, drawPosition, offset_x, offset_y);
        }

        /// <summary>
        /// 图片水印,指定大小,为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(Stream water, int waterWidth, int waterHeight
        , ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            using SKImage image = SKImage.FromEncodedData(water);
            return AddWaterMark(image, waterWidth, waterHeight, drawPosition, offset_x, offset_y);
        }

        /// <summary>
        /// 图片水印,指定大小,为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(byte[] water, int waterWidth, int waterHeight
        , ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            using MemoryStream ms = new MemoryStream(water);
            using SKImage image = SKImage.FromEncodedData(ms);
            return AddWaterMark(image, waterWidth, waterHeight, drawPosition, offset_x, offset_y);
        }

        /// <summary>
        /// 图片水印,指定大小,为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 

        public virtual ImageManager AddWaterMark(SKImage water, int waterWidth, int waterHeight
        , ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            // water stays owned by the caller and must remain undisposed until this call returns.
            ModifyImage((SKBitmap image) => AddWaterMark(image, water, waterWidth, waterHeight, drawPosition, offset_x, offset_y));
            return this;
        }
        /// <summary>
        /// 图片水印,指定大小,为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        private static void AddWaterMark(SKBitmap skimg, SKImage water, int waterWidth, int waterHeight, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            // The anchor is computed from the size the watermark is drawn at.
            var localPot = CalculatePosition(skimg.Width, skimg.Height, waterWidth, waterHeight, drawPosition, offset_x, offset_y);

            // The watermark is stretched to waterWidth by waterHeight at the anchor.
            canvas.DrawImage(water, new SKRect(localPot.X, localPot.Y, localPot.X + waterWidth, localPot.Y + waterHeight), null);
        }

        /// <summary>
        /// 图片水印,不指定大小(长宽为水印原始大小),为图片添加水印
        /// </summary>
        /// <param name="waterPath">水印文件地址</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(string waterPath, ImageDrawPosition drawPosition, int offset_x, int offset_y)
        {
            using SKImage water = SKImage.FromEncodedData(waterPath);
            return AddWaterMark(water, drawPosition, offset_x, offset_y);
        }

        /// <summary>
        /// 图片水印,不指定大小(长宽为水印原始大小),为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(Stream water, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            using SKImage image = SKImage.FromEncodedData(water);
            return AddWaterMark(image, drawPosition, offset_x, offset_y);
        }

        /// <summary>
        /// 图片水印,不指定大小(长宽为水印原始大小),为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(byte[] water, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            using MemoryStream ms = new MemoryStream(water);
            using SKImage image = SKImage.FromEncodedData(ms);
            return AddWaterMark(image, drawPosition, offset_x, offset_y);
        }

        /// <summary>
        /// 图片水印,不指定大小(长宽为水印原始大小),为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        public virtual ImageManager AddWaterMark(SKImage water, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            // Same ownership as the sized form: water must stay undisposed until this returns.
            ModifyImage((SKBitmap image) => AddWaterMark(image, water, drawPosition, offset_x, offset_y));
            return this;
        }

        /// <summary>
        /// 图片水印,不指定大小(长宽为水印原始大小),为图片添加水印
        /// </summary>
        /// <param name="water">水印</param>
        /// <param name="drawPosition">放置位置</param>
        /// <param name="offset_x">偏移量x</param> 
        /// <param name="offset_y">偏移量y</param> 
        private static void AddWaterMark(SKBitmap skimg, SKImage water, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            var localPot = CalculatePosition(skimg.Width, skimg.Height, water.Width, water.Height, drawPosition, offset_x, offset_y);

            // Drawn at its own size, with its top-left corner at the anchor.
            canvas.DrawImage(water, localPot, null);
        }

        /// <summary>
        /// 单行文本水印
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="textColor">文字颜色 + 透明度</param>
        /// <param name="textFont">文字字体</param>
        /// <param name="drawPosition">绘制位置，默认居中</param>
        /// <param name="offset_x">x偏移量</param>
        /// <param name="offset_y">y偏移量</param>
        public virtual ImageManager AddWaterMark(string text, SKColor textColor, SKFont font, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            // Draws one line of text in a single colour; font stays owned by the caller.
            ModifyImage((SKBitmap img) => AddWaterMark(img, text, textColor, font, drawPosition, offset_x, offset_y));
            return this;
        }

        /// <summary>
        /// 单行文本水印
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="textColor">文字颜色 + 透明度</param>
        /// <param name="textFont">文字字体</param>
        /// <param name="drawPosition">绘制位置，默认居中</param>
        /// <param name="offset_x">x偏移量</param>
        /// <param name="offset_y">y偏移量</param>
        private static void AddWaterMark(SKBitmap skimg, string text, SKColor textColor, SKFont font, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            // The paint takes its text settings from font.
            using var paint = new SKPaint(font);
            paint.IsAntialias = true;
            paint.Color = textColor;

            SKRect rect = new SKRect();

            // rect receives the ink bounds relative to the baseline origin, so Top is negative for
            // glyphs that rise above the baseline.
            paint.MeasureText(text, ref rect);

            // The box is as wide as the ink, and the drawing is shifted left by the ink's start so
            // the ink fills the box.
            int width = (int)Math.Ceiling(rect.Width);
            // Example: ink bounds with Top -18, Bottom 4 and Width 100.4 give width 101 and height
            // 22 + 18 = 40.
            int height = (int)(rect.Height - rect.Top);
            // Distance from the top of the ink to the baseline: 18 in the example.
            int offsetY = (int)(0 - rect.Top);

            var localPot = CalculatePosition(skimg.Width, skimg.Height, width, height, drawPosition, offset_x, offset_y);
            localPot.X -= rect.Left;

            // DrawText positions the baseline, which is placed 1.5 times that distance below the
            // anchor, so 18 becomes 27.
            localPot.Y += (offsetY * 1.5f);

            // Drawn once in textColor at the computed baseline point.
            canvas.DrawText(text, localPot, paint);
        }

        /// <summary>
        /// 单行混合文本水印
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="textColor">文字颜色 + 透明度</param>
        /// <param name="textFont">文字字体</param>
        /// <param name="drawPosition">绘制位置，默认居中</param>
        /// <param name="offset_x">x偏移量</param>
        /// <param name="offset_y">y偏移量</param>
        public virtual ImageManager AddWaterMark(SKFont font, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0, params (string, SKColor)[] textValues)
        {
            // Each pair is a piece of text and its colour, drawn in order on one line.
            ModifyImage((SKBitmap img) => AddWaterMark(img, font, drawPosition, offset_x, offset_y, textValues));
            return this;
        }

        /// <summary>
        /// 单行混合文本水印
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="textColor">文字颜色 + 透明度</param>
        /// <param name="textFont">文字字体</param>
        /// <param name="drawPosition">绘制位置，默认居中</param>
        /// <param name="offset_x">x偏移量</param>
        /// <param name="offset_y">y偏移量</param>
        private static void AddWaterMark(SKBitmap skimg, SKFont font, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0, params (string, SKColor)[] textValues)
        {
            // A null or empty list of pieces draws nothing.
            if (!isCanEdit(skimg) || textValues == null || !textValues.Any())
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint(font);
            paint.IsAntialias = true;

            SKRect rect = new SKRect();

            // Measures all pieces joined together, so the whole line is anchored as one block.
            paint.MeasureText(string.Join("", textValues.Select(x => x.Item1)), ref rect);

            int width = (int)Math.Ceiling(rect.Width);
            int height = (int)(rect.Height - rect.Top);
            int offsetY = (int)(0 - rect.Top);

            var localPot = CalculatePosition(skimg.Width, skimg.Height, width, height, drawPosition, offset_x, offset_y);
            localPot.X -= rect.Left;

            localPot.Y += (offsetY * 1.5f);

            // Each piece is drawn in its own colour at the running position.
            foreach ((string, SKColor) item in textValues)
            {
                paint.Color = item.Item2;

                canvas.DrawText(item.Item1, localPot, paint);

                // X moves on by the advance of each piece, so differently coloured pieces follow
                // each other on one baseline where the joined text would put them.
                localPot.X += paint.MeasureText(item.Item1);
            }
        }
        #endregion

        #region 效果

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlinds(int imgHeight, int blindHeight, int imgWidth, int blindWidth, SKColor? bgColor = null)
        {
            // Draws horizontal bars and then vertical bars in bgColor, each with its own spacing.
            ModifyImage((SKBitmap image) => WindowBlinds(image, imgHeight, blindHeight, imgWidth, blindWidth, bgColor));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        private static void WindowBlinds(SKBitmap skimg, int imgHeight, int blindHeight, int imgWidth, int blindWidth, SKColor? bgColor = null)
        {
            WindowBlinds(skimg, imgHeight, blindHeight, imgWidth, blindWidth, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlinds(int imgHeight, int blindHeight, int imgWidth, int blindWidth, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => WindowBlinds(image, imgHeight, blindHeight, imgWidth, blindWidth, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static void WindowBlinds(SKBitmap skimg, int imgHeight, int blindHeight, int imgWidth, int blindWidth, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            WindowBlinds(skimg, imgHeight, blindHeight, imgWidth, blindWidth, bgColor, skPath);
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlinds(int imgHeight, int blindHeight, int imgWidth, int blindWidth, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => WindowBlinds(image, imgHeight, blindHeight, imgWidth, blindWidth, bgColor, path));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        private static void WindowBlinds(SKBitmap skimg, int imgHeight, int blindHeight, int imgWidth, int blindWidth, SKColor? bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.Color = bgColor ?? ColorHelper.Transparent;
            paint.Style = SKPaintStyle.Fill;
            // Src makes the bars replace pixels, so the default transparent colour cuts
            // transparent bars instead of drawing nothing.
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () =>
            {
                blindHeight = Math.Abs(blindHeight);
                // One period is the visible strip plus the bar. When both are 0 the block is
                // skipped, which avoids dividing by zero.
                int heightCount = Math.Abs(imgHeight) + blindHeight;

                (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

                if (heightCount > 0)
                {
                    bool heightNagative = imgHeight < 0;
                    imgHeight = Math.Abs(imgHeight);

                    // A positive imgHeight leaves a strip before the first bar; a negative
                    // imgHeight starts with a bar at the top.
                    int startY = minY + (heightNagative ? 0 : imgHeight);
                    int count = maxY - minY;

                    if (count > 0)
                    {
                        // Ceiling of count / period. Example: area height 100, imgHeight 20,
                        // blindHeight 5 gives a period of 25 and 4 bars at y 20-25, 45-50, 70-75
                        // and 95-100.
                        int num = count % heightCount == 0 ? count / heightCount : count / heightCount + 1;

                        for (int i = 0; i < num; i++)
                        {
                            canvas.DrawRect(new SKRect(minX, startY, maxX, startY + blindHeight), paint);
                            startY += heightCount;
                        }
                    }
                }

                // Vertical bars follow the same rules across the width and are drawn after the
                // horizontal ones.
                blindWidth = Math.Abs(blindWidth);
                int widthCount = Math.Abs(imgWidth) + blindWidth;
                if (widthCount > 0)
                {
                    bool widthNagative = imgWidth < 0;
                    imgWidth = Math.Abs(imgWidth);

                    int startX = minX + (widthNagative ? 0 : imgWidth);
                    int count = maxX - minX;

                    if (count > 0)
                    {
                        int num = count % widthCount == 0 ? count / widthCount : count / widthCount + 1;

                        for (int i = 0; i < num; i++)
                        {
                            canvas.DrawRect(new SKRect(startX, minY, startX + blindWidth, maxY), paint);
                            startX += widthCount;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlindsX(int imgHeight, int blindHeight, SKColor? bgColor = null)
        {
            // Horizontal bars only, with the same spacing rules as WindowBlinds.
            ModifyImage((SKBitmap image) => WindowBlindsX(image, imgHeight, blindHeight, bgColor));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        private static void WindowBlindsX(SKBitmap skimg, int imgHeight, int blindHeight, SKColor? bgColor = null)
        {
            WindowBlindsX(skimg, imgHeight, blindHeight, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlindsX(int imgHeight, int blindHeight, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => WindowBlindsX(image, imgHeight, blindHeight, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static void WindowBlindsX(SKBitmap skimg, int imgHeight, int blindHeight, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            WindowBlindsX(skimg, imgHeight, blindHeight, bgColor, skPath);
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlindsX(int imgHeight, int blindHeight, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => WindowBlindsX(image, imgHeight, blindHeight, bgColor, path));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgHeight"></param>
        /// <param name="blindHeight"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        private static void WindowBlindsX(SKBitmap skimg, int imgHeight, int blindHeight, SKColor? bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.Color = bgColor ?? ColorHelper.Transparent;
            paint.Style = SKPaintStyle.Fill;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () =>
            {
                blindHeight = Math.Abs(blindHeight);
                int heightCount = Math.Abs(imgHeight) + blindHeight;

                // A zero period skips drawing, which avoids dividing by zero below.
                if (heightCount > 0)
                {
                    bool heightNagative = imgHeight < 0;
                    imgHeight = Math.Abs(imgHeight);

                    (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

                    int startY = minY + (heightNagative ? 0 : imgHeight);
                    int count = maxY - minY;

                    if (count > 0)
                    {
                        int num = count % heightCount == 0 ? count / heightCount : count / heightCount + 1;

                        for (int i = 0; i < num; i++)
                        {
                            canvas.DrawRect(new SKRect(minX, startY, maxX, startY + blindHeight), paint);
                            startY += heightCount;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlindsY(int imgWidth, int blindWidth, SKColor? bgColor = null)
        {
            // Vertical bars only, with the same spacing rules as WindowBlinds.
            ModifyImage((SKBitmap image) => WindowBlindsY(image, imgWidth, blindWidth, bgColor));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        private static void WindowBlindsY(SKBitmap skimg, int imgWidth, int blindWidth, SKColor? bgColor = null)
        {
            WindowBlindsY(skimg, imgWidth, blindWidth, bgColor, 0, 0, skimg.Width, skimg.Height);
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlindsY(int imgWidth, int blindWidth, SKColor? bgColor, int x, int y, int width, int height)
        {
            ModifyImage((SKBitmap image) => WindowBlindsY(image, imgWidth, blindWidth, bgColor, x, y, width, height));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static void WindowBlindsY(SKBitmap skimg, int imgWidth, int blindWidth, SKColor? bgColor, int x, int y, int width, int height)
        {
            using var skPath = GetLockPath(x, y, width, height, skimg.Width, skimg.Height);
            WindowBlindsY(skimg, imgWidth, blindWidth, bgColor, skPath);
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public virtual ImageManager WindowBlindsY(int imgWidth, int blindWidth, SKColor? bgColor, SKPath path)
        {
            ModifyImage((SKBitmap image) => WindowBlindsY(image, imgWidth, blindWidth, bgColor, path));
            return this;
        }

        /// <summary>
        /// 百叶窗效果
        /// </summary>
        /// <param name="imgWidth"></param>
        /// <param name="blindWidth"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        private static void WindowBlindsY(SKBitmap skimg, int imgWidth, int blindWidth, SKColor? bgColor, SKPath path)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.Color = bgColor ?? ColorHelper.Transparent;
            paint.Style = SKPaintStyle.Fill;
            paint.BlendMode = SKBlendMode.Src;

            if (!path.GetBounds(out SKRect rect))
            {
                return;
            }

            DrawBitmap(canvas, path, () =>
            {
                blindWidth = Math.Abs(blindWidth);
                int widthCount = Math.Abs(imgWidth) + blindWidth;
                // A zero period skips drawing, which avoids dividing by zero below.
                if (widthCount > 0)
                {
                    bool widthNagative = imgWidth < 0;
                    imgWidth = Math.Abs(imgWidth);

                    (int minX, int minY, int maxX, int maxY) = GetPixelsRect(skimg.Width, skimg.Height, rect);

                    int startX = minX + (widthNagative ? 0 : imgWidth);
                    int count = maxX - minX;

                    if (count > 0)
                    {
                        int num = count % widthCount == 0 ? count / widthCount : count / widthCount + 1;

                        for (int i = 0; i < num; i++)
                        {
                            canvas.DrawRect(new SKRect(startX, minY, startX + blindWidth, maxY), paint);
                            startX += widthCount;
                        }
                    }
                }
            });
        }

        #endregion


        #region 噪点、线条等干扰

        /// <summary>
        /// 添加点干扰作证码
        /// </summary>
        public virtual ImageManager AddDisposePixel(int x, int y, SKColor? color = null, int strokeWidth = 1)
        {
            // Draws one point at (x, y); a null colour uses ColorHelper.RandomColor.
            ModifyImage((SKBitmap img) => AddDisposePixel(img, strokeWidth, x, y, color));
            return this;
        }

        /// <summary>
        /// 添加点干扰作证码
        /// </summary>
        public virtual ImageManager AddDisposePixel(int count, Func<int, SKColor> creatColor = null, int strokeWidth = 1)
        {
            // Width and Height are read inside the lambda, under the lock, so they match the
            // bitmap being drawn on.
            ModifyImage((SKBitmap img) => AddDisposePixel(img, strokeWidth, count, Width, Height, creatColor));
            return this;
        }

        /// <summary>
        /// 添加单个点干扰作证码
        /// </summary>
        private static void AddDisposePixel(SKBitmap skimg, int strokeWidth, int x, int y, SKColor? color = null)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            // strokeWidth sets the size of each point.
            paint.StrokeWidth = strokeWidth;
            paint.IsAntialias = true;
            paint.Color = color ?? ColorHelper.RandomColor();
            canvas.DrawPoint(new SKPoint(x, y), paint);
        }

        /// <summary>
        /// 添加多个点干扰作证码
        /// </summary>
        private static void AddDisposePixel(SKBitmap skimg, int strokeWidth, int count, int width, int height, Func<int, SKColor> creatColor = null)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (count <= 0)
            {
                return;
            }

            // Seeded from a new Guid's hash, so calls made close together still get different
            // sequences.
            var random = new Random(Guid.NewGuid().GetHashCode());

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.StrokeWidth = strokeWidth;
            paint.IsAntialias = true;
            for (int i = 0; i < count; i++)
            {
                paint.Color = creatColor != null ? creatColor(i) : ColorHelper.RandomColor();
                // Points fall in columns 0 to width - 1 and rows 0 to height - 1. creatColor
                // receives the point's index.
                canvas.DrawPoint(new SKPoint(random.Next(width), random.Next(height)), paint);
            }
        }

        /// <summary>
        /// 画背景干扰线
        /// </summary>
        public virtual ImageManager AddDisposeDrawLine(int count, Func<int, SKColor> creatColor = null, int strokeWidth = 1)
        {
            // Draws count lines between random points inside the image.
            ModifyImage((SKBitmap img) => AddDisposeDrawLine(img, count, Width, Height, creatColor, strokeWidth));
            return this;
        }

        /// <summary>
        /// 画一条线
        /// </summary>
        public virtual ImageManager AddDrawLine(SKPoint start, SKPoint end, SKColor? color, int strokeWidth = 1)
        {
            ModifyImage((SKBitmap img) => AddDrawLine(img, start, end, color, strokeWidth));
            return this;
        }

        /// <summary>
        /// 画一条线
        /// </summary>
        private static void AddDrawLine(SKBitmap skimg, SKPoint start, SKPoint end, SKColor? color = null, int strokeWidth = 1)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.StrokeWidth = strokeWidth;
            paint.IsAntialias = true;
            // A null colour uses ColorHelper.RandomColor.
            paint.Color = color ?? ColorHelper.RandomColor();
            canvas.DrawLine(start, end, paint);
        }

        /// <summary>
        /// 用路径 画背景干扰线
        /// </summary>
        public virtual ImageManager AddDrawLine(SKPath path, SKColor? color, int strokeWidth = 1)
        {
            ModifyImage((SKBitmap img) => AddDrawLine(img, path, color, strokeWidth));
            return this;
        }

        /// <summary>
        /// 用路径 画背景干扰线
        /// </summary>
        private static void AddDrawLine(SKBitmap skimg, SKPath path, SKColor? color = null, int strokeWidth = 1)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.StrokeWidth = strokeWidth;
            paint.IsAntialias = true;
            paint.Color = color ?? ColorHelper.RandomColor();
            // Stroke outlines the path instead of filling it.
            paint.Style = SKPaintStyle.Stroke;
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// 添加多条线干扰作证码
        /// </summary>
        private static void AddDisposeDrawLine(SKBitmap skimg, int count, int width, int height, Func<int, SKColor> creatColor = null, int strokeWidth = 1)
        {
            if (!isCanEdit(skimg))
            {
                return;
            }

            if (count <= 0)
            {
                return;
            }

            // Seeded from a new Guid's hash, like the point version.
            var random = new Random(Guid.NewGuid().GetHashCode());

            using var canvas = new SKCanvas(skimg);

            using var paint = new SKPaint();
            paint.StrokeWidth = strokeWidth;
            paint.IsAntialias = true;
            for (int i = 0; i < count; i++)
            {
                paint.Color = creatColor != null ? creatColor(i) : ColorHelper.RandomColor();
                // Each line's ends are random points inside the image. creatColor receives the
                // line's index.
                canvas.DrawLine(random.Next(width), random.Next(height), random.Next(width), random.Next(height), paint);
            }
        }
        #endregion
    }
}
