/*
 * Keeps an animated image as an ordered list of bitmap frames, each with its own millisecond
 * delay, offset and disposal mode, on a canvas whose size is stored apart from the frames. The
 * constructors decode their input through Skia, encode it back to bytes and split it with
 * ImageMagick into coalesced full-canvas frames, while the add and insert methods fill the list
 * directly, and the first frame sets the canvas size if none was given. Saving runs the reverse
 * path, turning each frame into a PNG-backed ImageMagick image and writing the collection as a
 * GIF. The frame list and canvas size are shared state guarded by locking on the instance, and the
 * manager owns and disposes every frame bitmap it holds.
 */
using Clarity.Framework.Extensions;
using ImageMagick;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Clarity.Framework.Helper;


/// <summary>
/// Gif图片管理器
/// </summary>
public class GifManager : ImageManager
{
    #region 静态方法

    /// <summary>
    /// 从文件路径创建GIF管理器
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <returns>GIF管理器实例</returns>
    public static GifManager From(string filePath)
    {
        // Decoding happens inside the constructor, so a failure to read the file surfaces here
        // rather than at a later call.
        return new GifManager(filePath);
    }

    /// <summary>
    /// 从SKImage创建GIF管理器
    /// </summary>
    /// <param name="img">SKImage对象</param>
    /// <returns>GIF管理器实例</returns>
    public static GifManager From(SKImage img)
    {
        // The constructor decodes every frame before these using declarations end, so the encoded
        // data and its stream can be released on return.
        using var data = img.Encode();
        using var stream = data.AsStream();
        return new GifManager(stream);
    }

    /// <summary>
    /// 从字节数组创建GIF管理器
    /// </summary>
    /// <param name="bytes">字节数组</param>
    /// <returns>GIF管理器实例</returns>
    public static GifManager From(byte[] bytes)
    {
        // The stream wrapping the array is created here and belongs to no caller, so the manager
        // is told to close it once decoding is done.
        return From(new MemoryStream(bytes), true);
    }

    /// <summary>
    /// 从流创建GIF管理器
    /// </summary>
    /// <param name="stream">流对象</param>
    /// <param name="isCloseStream">是否关闭流</param>
    /// <returns>GIF管理器实例</returns>
    public static GifManager From(Stream stream, bool isCloseStream = false)
    {
        // With the default false the caller keeps ownership of the stream and must dispose it.
        return new GifManager(stream, isCloseStream);
    }

    #endregion

    #region 文件解码/编码

    /// <summary>
    /// 文件解码
    /// </summary>
    /// <param name="img">图像</param>
    void Decoder(SKImage img)
    {
        // A null image leaves the manager with no frames and whatever size the caller already set.
        if (img != null)
        {
            this._width = img.Width;
            this._height = img.Height;
            // An SKImage holds a single picture, so it is encoded back to bytes for ImageMagick to
            // read every frame of the animation.
            using (var data = img.Encode())
            {
                using (var stream = data.AsStream())
                {
                    using (MagickImageCollection collection = new MagickImageCollection(stream))
                    {
                        // Coalesce turns each frame into a full-canvas picture with earlier frames
                        // already composited in, so every decoded frame is stored at offset 0,0.
                        collection.Coalesce();
                        if (collection != null && collection.Any())
                        {
                            // The loop count is read from the first frame only; ImageMagick uses 0
                            // for endless looping, which matches the meaning of RepeatTimes.
                            RepeatTimes = (int)(collection[0].AnimationIterations);
                            foreach (var image in collection)
                            {
                                using (var iStream = new MemoryStream())
                                {
                                    image.Write(iStream);
                                    iStream.Position = 0;
                                    // Disposal modes map one to one onto GifInitializeFrame, and
                                    // any mode other than Previous or None, including an undefined
                                    // one, becomes Background.
                                    GifInitializeFrame _init = GifInitializeFrame.Background;
                                    if (image.GifDisposeMethod == GifDisposeMethod.Previous)
                                    {
                                        _init = GifInitializeFrame.Previous;
                                    }
                                    else if (image.GifDisposeMethod == GifDisposeMethod.None)
                                    {
                                        _init = GifInitializeFrame.None;
                                    }
                                    using (var skImg = SKImage.FromEncodedData(iStream))
                                    {
                                        // Each frame is redrawn onto a fresh premultiplied bitmap
                                        // in the platform color type over a transparent clear, so
                                        // all stored frames share one pixel layout. The new bitmap
                                        // goes to the frame list, which owns it, so it is not
                                        // disposed here.
                                        var overlayBitmap = new SKBitmap(new SKImageInfo(skImg.Width, skImg.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul));
                                        using (SKCanvas c = new SKCanvas(overlayBitmap))
                                        {
                                            c.Clear(ColorHelper.Transparent);
                                            using (var _bitmap = SKBitmap.FromImage(skImg))
                                            {
                                                c.DrawBitmap(_bitmap, 0, 0);
                                            }
                                        }
                                        // GIF delays are in hundredths of a second and are scaled
                                        // to milliseconds here: a stored delay of 7 becomes 70 ms.
                                        // The canvas size is already set, so AddFrame does not
                                        // change it.
                                        this.AddFrame(overlayBitmap, (int)image.AnimationDelay * 10, initializeFrame: _init);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no frames from ImageMagick the picture becomes one still frame
                            // shown for 1000 ms with endless looping.
                            RepeatTimes = 0;
                            var bitmap = new SKBitmap(new SKImageInfo(img.Width, img.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul));
                            using (var c = new SKCanvas(bitmap))
                            {
                                c.Clear(ColorHelper.Transparent);
                                using (var _bitmap = SKBitmap.FromImage(img))
                                {
                                    c.DrawBitmap(_bitmap, 0, 0);
                                }
                            }
                            this.AddFrame(bitmap, 1000);
                        }
                    }

                }


            }
        }
    }

    /// <summary>
    /// 文件编码
    /// </summary>
    Stream Encoder()
    {
        // The caller owns the returned stream and must dispose it; the position is reset to 0 so
        // it can be read straight away.
        var ms = new MemoryStream();
        this.Encoder(ms);
        ms.Position = 0;
        return ms;
    }

    /// <summary>
    /// 文件编码
    /// </summary>
    void Encoder(Stream resultStream)
    {
        // Writes GIF bytes into resultStream from its current position and leaves the stream open.
        // With no frames an empty collection is still optimized and written.
        using (var collection = new MagickImageCollection())
        {
            if (frames != null && frames.Any())
            {
                // RepeatTimes maps to ImageMagick iterations: positive values pass through, 0
                // stays 0 for endless looping, and any negative value becomes 1.
                uint repeatTimes = 0;
                if (RepeatTimes > 0)
                {
                    repeatTimes = (uint)RepeatTimes;
                }
                else if (RepeatTimes < 0)
                {
                    repeatTimes = 1;
                }
                foreach (var item in frames)
                {
                    if (item.Image != null)
                    {
                        // Frames go through lossless PNG bytes because ImageMagick reads encoded
                        // data rather than Skia bitmaps, and PNG keeps the alpha channel.
                        using (var data = item.Image.Encode(format: SKEncodedImageFormat.Png, quality: 100))
                        {
                            using (var stream = data.AsStream())
                            {
                                // Once added, the image belongs to the collection and is released
                                // when the collection's using block ends.
                                var image = new MagickImage(stream);
                                image.AnimationIterations = repeatTimes;
                                image.HasAlpha = true;
                                image.BackgroundColor = MagickColor.FromRgba(255, 255, 255, 0);
                                // Milliseconds become hundredths of a second by integer division:
                                // a frame delay of 125 ms gives 12. A frame delay of 0 falls back
                                // to the manager Delay, where 42 ms gives 4 and a negative value
                                // gives 0. Any value under 10 ms gives 0.
                                image.AnimationDelay = item.Delay > 0 ? item.Delay / 10 : ((uint)Math.Max(0, Delay)) / 10;
                                if (item.InitializeFrame == GifInitializeFrame.None)
                                {
                                    image.GifDisposeMethod = GifDisposeMethod.None;
                                }
                                else if (item.InitializeFrame == GifInitializeFrame.Previous)
                                {
                                    image.GifDisposeMethod = GifDisposeMethod.Previous;
                                }
                                else
                                {
                                    image.GifDisposeMethod = GifDisposeMethod.Background;
                                }
                                // Frame offsets and the canvas size are written into the frame's
                                // page geometry so a frame smaller than the canvas keeps its place.
                                image.Page = new MagickGeometry(item.X, item.Y, (uint)this.Width, (uint)this.Height);
                                // Pixels matching the fully transparent white background are made
                                // transparent in the written frame.
                                image.Transparent(image.BackgroundColor);
                                collection.Add(image);
                            }
                        }
                    }
                }
            }
            // OptimizeTransparency replaces pixels that do not change from the previous frame with
            // transparency, which shrinks the output without changing what is shown.
            collection.OptimizeTransparency();
            collection.Write(resultStream, MagickFormat.Gif);
        }
    }
    #endregion

    #region 构造函数

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    public GifManager(int width, int height)
    {
        // No frames are decoded. While both values stay positive, added frames keep this canvas;
        // otherwise the first added frame's size plus offset becomes the canvas.
        _width = width;
        _height = height;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="img">图片</param>
    public GifManager(SKImage img)
    {
        this._width = img.Width;
        this._height = img.Height;
        // The size is set before decoding, so the frames that Decoder adds never resize the
        // canvas.
        Decoder(img);
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="skImg">图片</param>
    public GifManager(SKBitmap skImg)
    {
        this._width = skImg.Width;
        this._height = skImg.Height;
        // The bitmap is wrapped as an image only for decoding; the wrapper is disposed afterwards
        // while the caller keeps skImg.
        using (var img = SKImage.FromBitmap(skImg))
        {
            Decoder(img);
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="filePath">图片路径</param>
    public GifManager(string filePath)
    {
        // The file is decoded by Skia first, and its size becomes the canvas before Decoder splits
        // the frames.
        using (var img = SKImage.FromEncodedData(filePath))
        {
            this._width = img.Width;
            this._height = img.Height;
            Decoder(img);
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data">图片数据</param>
    /// <param name="sKRect">部分图片数据</param>
    public GifManager(SKData data, SKRectI sKRect)
    {
        // Only the part of the data inside sKRect is decoded, so the canvas takes that rectangle's
        // size rather than the full image's.
        using (var img = SKImage.FromEncodedData(data, sKRect))
        {
            this._width = img.Width;
            this._height = img.Height;
            Decoder(img);
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data">图片数据</param>
    public GifManager(SKData data)
    {
        using (var img = SKImage.FromEncodedData(data))
        {
            this._width = img.Width;
            this._height = img.Height;
            Decoder(img);
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="bytes">图片字节数组</param>
    public GifManager(byte[] bytes)
    {
        using (var img = SKImage.FromEncodedData(bytes))
        {
            this._width = img.Width;
            this._height = img.Height;
            Decoder(img);
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="stream">图片数据流</param>
    /// <param name="isCloseStream">是否自动关闭和释放数据流</param>
    public GifManager(Stream stream, bool isCloseStream = false)
    {
        // Decoding finishes inside this using block, so the stream is closed only after every
        // frame has been copied into bitmaps.
        using (var img = SKImage.FromEncodedData(stream))
        {
            this._width = img.Width;
            this._height = img.Height;
            Decoder(img);
        }
        if (isCloseStream)
        {
            stream.Close();
            stream.Dispose();
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="stream">图片数据流</param>
    /// <param name="isCloseStream">是否自动关闭和释放数据流</param>
    public GifManager(SKStream stream, bool isCloseStream = false)
    {
        // For SKStream, disposal alone releases it when isCloseStream is true; with false the
        // caller still owns it.
        using (var img = SKImage.FromEncodedData(stream))
        {
            this._width = img.Width;
            this._height = img.Height;
            Decoder(img);
        }
        if (isCloseStream)
        {
            stream.Dispose();
        }
    }
    #endregion

    #region Gif 图像属性
    /// <summary>
    /// Frame list in playback order. The manager owns each frame and its bitmap, and edits to the
    /// list are made under lock(this). Methods still check for null and recreate the list before
    /// adding.
    /// </summary>
    private List<GifFrame>? frames = new List<GifFrame>();

    /// <summary>
    /// 宽度
    /// </summary>
    int _width = 0;
    /// <summary>
    /// Canvas size in pixels; it stays 0 until a constructor or the first added frame sets it.
    /// </summary>
    public override int Width => _width;

    /// <summary>
    /// 高度
    /// </summary>
    int _height = 0;
    public override int Height => _height;

    /// <summary>
    /// 帧间画面播放延时（每帧的播放延时=帧数据中的Delay + 画面的Delay）
    /// </summary>
    public int Delay { get; set; } = 0;

    /// <summary>
    /// 重复播放次数（0表示无限循环）
    /// </summary>
    public int RepeatTimes { get; set; } = 0;
    #endregion

    #region Gif 图像方法


    /// <summary>
    /// 设置帧间画面播放延时[毫秒]
    /// </summary>
    /// <param name="ms">毫秒数</param>
    /// <returns>当前图片管理器</returns>
    public GifManager SetDelay(int ms)
    {
        // Affects only frames added later without a delay of their own, and frames whose stored
        // delay is 0 at encode time; existing frame delays are kept.
        this.Delay = ms;
        return this;
    }

    /// <summary>
    /// 设置视频画面播放帧率
    /// </summary>
    /// <param name="fps">帧率（譬如24，16，等等）</param>
    /// <returns>当前图片管理器</returns>
    public GifManager SetFPS(float fps)
    {
        if (fps > 0)
        {
            // The delay is the frame period in milliseconds, rounded: 24 fps gives 1000/24 =
            // 41.67, stored as 42, and 16 fps gives 62.5, which Math.Round sends to the even value
            // 62.
            this.Delay = (int)Math.Round(1000f / fps);
        }
        else
        {
            // Zero or negative rates clear the delay instead of dividing by zero or storing a
            // negative period.
            this.Delay = 0;
        }
        return this;
    }

    /// <summary>
    /// 设置重复播放次数（0表示无限循环）
    /// </summary>
    /// <param name="repeatTimes">重复播放次数（0表示无限循环）</param>
    /// <returns>当前图片管理器</returns>
    public GifManager SetRepeat(int repeatTimes)
    {
        // 0 loops forever; a negative value is kept as given and turned into 1 only when encoding.
        this.RepeatTimes = repeatTimes;
        return this;
    }

    /// <summary>
    /// 获取帧数量
    /// </summary>
    public int FrameCount => frames?.Count ?? 0;

    /// <summary>
    /// 获取所有帧
    /// </summary>
    public List<GifFrame> GetFrames() => frames ?? new List<GifFrame>();

    /// <summary>
    /// 插入帧
    /// </summary>
    /// <param name="index">帧序号</param>
    /// <param name="image">帧图像</param>
    /// <param name="thisDelay">画面延时（每帧的播放延时=帧数据中的Delay + 画面的Delay）</param>
    /// <param name="x">帧图像在GIF图像中的X坐标</param>
    /// <param name="y">帧图像在GIF图像中的Y坐标</param>
    /// <param name="initializeFrame">清理方式</param>
    /// <returns>图片管理器</returns>
    public GifManager InsertFrame(int index, SKBitmap image, int? thisDelay = null, int x = 0, int y = 0, GifInitializeFrame initializeFrame = GifInitializeFrame.Background)
    {
        // The lock keeps the lazy list creation, the canvas sizing and the insertion together
        // against concurrent saves and edits. index must lie between 0 and FrameCount, or
        // List.Insert throws.
        lock (this)
        {
            if (this.frames == null)
            {
                frames = new List<GifFrame>();
            }
            // Canvas sizing applies only while either dimension is unset: a 100x50 bitmap at x 10,
            // y 5 makes a 110x55 canvas, and later frames never change it.
            if (this.Width <= 0 || this.Height <= 0)
            {
                this._width = image.Width + x;
                this._height = image.Height + y;
            }
            // The manager takes ownership of image. A null thisDelay uses the current Delay, and a
            // negative one is clamped to 0 by GifFrame.
            this.frames.Insert(index, new GifFrame(image, thisDelay ?? this.Delay, x, y, initializeFrame));
            return this;
        }
    }

    /// <summary>
    /// 插入帧
    /// </summary>
    /// <param name="index">帧序号</param>
    /// <param name="gifFrame">帧图像对象</param>
    /// <returns>图片管理器</returns>
    public GifManager InsertFrame(int index, GifFrame gifFrame)
    {
        // The frame object itself is stored, not copied, so the caller must not dispose it
        // afterwards.
        lock (this)
        {
            if (this.frames == null)
            {
                frames = new List<GifFrame>();
            }
            if (this.Width <= 0 || this.Height <= 0)
            {
                this._width = gifFrame.Width + gifFrame.X;
                this._height = gifFrame.Height + gifFrame.Y;
            }
            this.frames.Insert(index, gifFrame);
            return this;
        }
    }

    /// <summary>
    /// 添加帧
    /// </summary>
    /// <param name="image">帧图像</param>
    /// <param name="thisDelay">画面延时（每帧的播放延时=帧数据中的Delay + 画面的Delay）</param>
    /// <param name="x">帧图像在GIF图像中的X坐标</param>
    /// <param name="y">帧图像在GIF图像中的Y坐标</param>
    /// <param name="initializeFrame">清理方式</param>
    /// <returns>图片管理器</returns>
    public GifManager AddFrame(SKBitmap image, int? thisDelay = null, int x = 0, int y = 0, GifInitializeFrame initializeFrame = GifInitializeFrame.Background)
    {
        // Same sizing and ownership rules as InsertFrame, but the frame goes to the end of the
        // playback order.
        lock (this)
        {
            if (this.frames == null)
            {
                frames = new List<GifFrame>();
            }
            if (this.Width <= 0 || this.Height <= 0)
            {
                this._width = image.Width + x;
                this._height = image.Height + y;
            }
            this.frames.Add(new GifFrame(image, thisDelay ?? this.Delay, x, y, initializeFrame));
            return this;
        }
    }

    /// <summary>
    /// 添加帧
    /// </summary>
    /// <param name="gifFrame">帧图像对象</param>
    /// <returns>图片管理器</returns>
    public GifManager AddFrame(GifFrame gifFrame)
    {
        // The frame is stored as given and is disposed along with the manager.
        lock (this)
        {
            if (this.frames == null)
            {
                frames = new List<GifFrame>();
            }
            if (this.Width <= 0 || this.Height <= 0)
            {
                this._width = gifFrame.Width + gifFrame.X;
                this._height = gifFrame.Height + gifFrame.Y;
            }
            this.frames.Add(gifFrame);
            return this;
        }
    }

    /// <summary>
    /// 获取帧图像
    /// </summary>
    /// <param name="n">帧序号</param>
    /// <returns>帧图像对象</returns>
    public GifFrame? GetFrame(int n)
    {
        // Returns the stored frame itself, still owned by the manager, or null when the index is
        // out of range.
        if (n >= 0 && n < FrameCount)
        {
            return this.frames?[n];
        }
        return null;
    }

    /// <summary>
    /// 获取指定帧的延时时间（毫秒）
    /// </summary>
    /// <param name="n">帧号</param>
    /// <returns>延时时间毫秒数</returns>
    public uint GetDelay(int n)
    {
        if (n >= 0 && n < FrameCount)
        {
            // This is the frame's own delay; 0 means the manager Delay is used when encoding, and
            // an out-of-range index also gives 0.
            return (uint)(this.frames?[n].Delay ?? 0);
        }
        return 0;
    }

    #endregion


    #region 释放资源

    /// <summary>
    /// Release unmanaged and - optionally - managed resources.
    /// </summary>
    public override void Disposing()
    {
        // Disposing each frame disposes its bitmap, so frames obtained through GetFrame or
        // GetFrames are unusable afterwards. The list is then emptied before the base class
        // releases its own resources.
        if (this.frames != null)
        {
            this.frames.ForEach((f) =>
            {
                f.Dispose();
            });
        }
        this.frames?.Clear();
        base.Disposing();
    }

    #endregion

    #region 抽象方法实现
    /// <summary>
    /// 克隆当前图片管理器
    /// </summary>
    /// <returns>新的图片管理器实例</returns>
    public override ImageManager Clone()
    {
        // The clone starts with the same canvas size, so adding frames does not resize it. Each
        // bitmap is copied, so the two managers own separate pixels and disposing one leaves the
        // other intact. Frames with no image are skipped.
        var clone = new GifManager(this.Width, this.Height);
        clone.SetDelay(this.Delay);
        clone.SetRepeat(this.RepeatTimes);

        if (this.frames != null)
        {
            foreach (var frame in this.frames)
            {
                if (frame.Image != null)
                {
                    clone.AddFrame(new GifFrame(
                        frame.Image.Copy(),
                        frame.Delay,
                        frame.X,
                        frame.Y));
                }
            }
        }

        return clone;
    }

    /// <summary>
    /// 修改图像
    /// </summary>
    /// <param name="doAction">修改方法</param>
    public override void ModifyImage(Action<SKBitmap> doAction)
    {
        // A frame that is offset or not canvas-sized is rebuilt through Clip with its offset
        // negated and the canvas size, and its offset is reset to 0, so the action works on
        // bitmaps placed at the origin.
        lock (this)
        {
            if (this.frames.Any() && doAction != null)
            {
                foreach (var item in this.frames)
                {
                    if (item.Image != null)
                    {
                        if (item.X != 0 || item.Width != this.Width || item.Y != 0 || item.Height != this.Height)
                        {
                            // SetImage disposes the old bitmap once the clipped one replaces it.
                            item.SetImage(Clip(item.Image, 0 - item.X, 0 - item.Y, this.Width, this.Height));
                        }
                        item.X = 0;
                        item.Y = 0;
                        // The action edits the bitmap in place, and the canvas size is left
                        // unchanged.
                        doAction(item.Image);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 修改图像
    /// </summary>
    /// <param name="doFunc">修改方法</param>
    public override void ModifyImage(Func<SKBitmap, SKBitmap> doFunc)
    {
        lock (this)
        {
            if (this.frames.Any() && doFunc != null)
            {
                foreach (var item in this.frames)
                {
                    if (item.Image != null)
                    {
                        if (item.X != 0 || item.Width != this.Width || item.Y != 0 || item.Height != this.Height)
                        {
                            item.SetImage(Clip(item.Image, 0 - item.X, 0 - item.Y, this.Width, this.Height));
                        }
                        item.X = 0;
                        item.Y = 0;
                        // The returned bitmap replaces the frame's own, which SetImage disposes
                        // unless doFunc returned the same object.
                        item.SetImage(doFunc(item.Image));
                    }
                }
                // The canvas follows the first frame's new size, so a doFunc that resizes frames
                // resizes the whole animation; frames of other sizes keep their own size at offset
                // 0.
                this._width = this.frames[0].Width;
                this._height = this.frames[0].Height;
            }
        }
    }

    /// <summary>
    /// 保存到文件
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>是否保存成功</returns>
    public override async Task<bool> SaveAsync(string filePath, SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
    {
        // Any failure, whether creating the folder, creating the file or encoding, is reported as
        // false rather than thrown.
        try
        {
            // A path with no parent folder, such as a root directory, returns false at once.
            var dir = Directory.GetParent(filePath);
            if (dir == null)
            {
                return false;
            }
            if (!dir.Exists)
            {
                dir.Create();
            }
            // File.Create overwrites an existing file, and the file is closed only after the
            // awaited write completes.
            using (var stream = File.Create(filePath))
            {
                return await this.SaveAsync(stream, format, quality, cancellationToken);
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 保存到文件
    /// </summary>
    /// <param name="filePath"> 文件路径</param>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>是否保存成功</returns>
    public override bool Save(string filePath, SKEncodedImageFormat? format = null, int quality = 100)
    {
        // Blocks the calling thread until the asynchronous save finishes.
        return SaveAsync(filePath, format, quality).GetAwaiter().GetResult();
    }

    /// <summary>
    /// 保存到Stream流
    /// </summary>
    /// <param name="stream">Stream流对象</param>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>是否保存成功</returns>
    public override async Task<bool> SaveAsync(Stream stream, SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
    {
        // A null frame list means there is nothing to encode, so false is returned without
        // touching the stream.
        if (frames == null)
        {
            return false;
        }
        // The lock is taken on the worker started by TaskHelper.Run, so no frame can be added or
        // modified while the GIF is written.
        return await TaskHelper.Run(() =>
        {
            lock (this)
            {
                Encoder(stream);
            }
        }, cancellationToken);
    }

    /// <summary>
    /// 保存到Stream流
    /// </summary>
    /// <param name="stream">Stream流对象</param>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>是否保存成功</returns>
    public override bool Save(Stream stream, SKEncodedImageFormat? format = null, int quality = 100)
    {
        return SaveAsync(stream, format, quality).GetAwaiter().GetResult();
    }

    /// <summary>
    /// 获取字节数组
    /// </summary>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>字节数组</returns>
    public override async Task<(bool, byte[]?)> EncodeDataAsync(SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
    {
        if (frames == null)
        {
            return (false, null);
        }
        return await TaskHelper.Run(() =>
        {
            lock (this)
            {
                // Encoder builds the whole GIF in a memory stream, which is read out and disposed
                // here.
                using (var stream = Encoder())
                {
                    return stream.ReadAllBytes();
                }
            }
        }, cancellationToken);
    }

    /// <summary>
    /// 获取字节数组
    /// </summary>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>字节数组</returns>
    public override byte[]? EncodeData(SKEncodedImageFormat? format = null, int quality = 100)
    {
        // Blocks on the asynchronous call and returns only the bytes, which are null when there
        // are no frames.
        return EncodeDataAsync(format, quality).Result.Item2;
    }

    /// <summary>
    /// 获取字符串的BASE64
    /// </summary>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>BASE64字符串</returns>
    public override async Task<string> EncodeBase64Async(SKEncodedImageFormat? format = null, int quality = 100, CancellationToken? cancellationToken = null)
    {
        var result = await EncodeDataAsync(format, quality, cancellationToken);
        // An empty string is returned when encoding reports failure or gives no bytes.
        if (result.Item1 && result.Item2 != null)
        {
            return await EncryptHelper.GetImageBase64StringAsync(result.Item2);
        }
        return "";
    }

    /// <summary>
    /// 获取字符串的BASE64
    /// </summary>
    /// <param name="format">图像格式</param>
    /// <param name="quality">图像质量（仅对JPEG|WEBP图像有效）</param>
    /// <returns>BASE64字符串</returns>
    public override string EncodeBase64(SKEncodedImageFormat? format = null, int quality = 100)
    {
        // Blocks the calling thread until the asynchronous encoding finishes.
        return EncodeBase64Async(format, quality).Result;
    }

    /// <summary>
    /// 获取静态图像
    /// </summary>
    /// <returns>静态图像</returns>
    public override SKImage GetImage()
    {
        // The whole animation is encoded to GIF and decoded back by Skia into a single still
        // image; the temporary stream is disposed once decoding is done.
        using (var stream = Encoder())
        {
            return SKImage.FromEncodedData(stream);
        }
    }
    #endregion

    #region GIF资源帧
    /// <summary>
    /// GIF图像的帧资源类
    /// </summary>
    public class GifFrame : Disposable
    {
        /// <summary>
        /// 释放
        /// </summary>
        public override void Disposing()
        {
            // Clearing Image after disposal makes Width and Height report 0 and keeps a later
            // SetImage from disposing the bitmap twice.
            this.Image?.Dispose();
            this.Image = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 帧间延时（每帧的播放延时=帧数据中的Delay + 画面的Delay）
        /// </summary>
        public uint Delay { get; set; } = 0;

        /// <summary>
        /// 帧图像在GIF图像中的X坐标
        /// </summary>
        public int X { get; set; } = 0;

        /// <summary>
        /// 帧图像在GIF图像中的Y坐标
        /// </summary>
        public int Y { get; set; } = 0;

        /// <summary>
        /// 清理方式
        /// </summary>
        public GifInitializeFrame InitializeFrame { get; set; } = GifInitializeFrame.Background;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="image">帧图像</param>
        /// <param name="delay">帧间延时（毫秒）</param>
        /// <param name="x">帧图像在GIF图像中的X坐标</param>
        /// <param name="y"> 帧图像在GIF图像中的Y坐标</param>
        /// <param name="initializeFrame">清理方式</param>
        public GifFrame(SKBitmap image, int delay, int x = 0, int y = 0, GifInitializeFrame initializeFrame = GifInitializeFrame.Background)
        {
            // Negative delays are clamped to 0, so -5 ms is stored as 0 and the manager Delay
            // applies when encoding.
            this.Delay = (uint)Math.Max(0, delay);
            this.X = x;
            this.Y = y;
            this.InitializeFrame = initializeFrame;
            // The frame takes ownership of image from here on.
            this.SetImage(image);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="image">帧图像</param>
        /// <param name="delay">帧间延时（毫秒）</param>
        /// <param name="x">帧图像在GIF图像中的X坐标</param>
        /// <param name="y"> 帧图像在GIF图像中的Y坐标</param>
        /// <param name="initializeFrame">清理方式</param>
        public GifFrame(SKBitmap image, uint delay, int x = 0, int y = 0, GifInitializeFrame initializeFrame = GifInitializeFrame.Background)
        {
            this.Delay = delay;
            this.X = x;
            this.Y = y;
            this.InitializeFrame = initializeFrame;
            this.SetImage(image);
        }

        /// <summary>
        /// 构造函数(From方法)
        /// </summary>
        /// <param name="image">帧图像</param>
        /// <param name="delay">帧间延时（毫秒）</param>
        /// <param name="x">帧图像在GIF图像中的X坐标</param>
        /// <param name="y"> 帧图像在GIF图像中的Y坐标</param>
        /// <param name="initializeFrame">清理方式</param>
        public static GifFrame From(SKBitmap image, int delay, int x = 0, int y = 0, GifInitializeFrame initializeFrame = GifInitializeFrame.Background)
        {
            return new GifFrame(image, delay, x, y, initializeFrame);
        }
        /// <summary>
        /// 设置帧图像
        /// </summary>
        /// <param name="image">帧图像对象</param>
        /// <returns>当前帧资源对象</returns>
        public GifFrame SetImage(SKBitmap image)
        {
            // Setting a new image disposes the old one, so the previous bitmap must not be used
            // after this call. Setting the same bitmap again keeps it.
            if (!ReferenceEquals(this.Image, image)) this.Image?.Dispose();
            this.Image = image;
            return this;
        }

        /// <summary>
        /// 帧图像
        /// </summary>
        public SKBitmap Image { get; protected set; }

        /// <summary>
        /// 帧图像的宽度
        /// </summary>
        public int Width => this.Image?.Width ?? 0;

        /// <summary>
        /// 帧图像的高度
        /// </summary>
        public int Height => this.Image?.Height ?? 0;

        /// <summary>
        /// 帧清理方式
        /// </summary>
        /// <param name="initializeFrame">帧清理方式</param>
        /// <returns>当前帧资源对象</returns>
        public GifFrame SetInitializeFrame(GifInitializeFrame initializeFrame)
        {
            InitializeFrame = initializeFrame;
            return this;
        }
    }

    #endregion

    /// <summary>
    /// GIF清理方式
    /// </summary>
    public enum GifInitializeFrame : int
    {
        /// <summary>
        /// 不清理
        /// </summary>
        None = 0,
        /// <summary>
        /// 恢复背景（用背景/透明 覆盖当前帧占用的区域）
        /// </summary>
        Background = 1,
        /// <summary>
        ///  恢复前一刻（恢复到上一帧前画面）
        /// </summary>
        Previous = 2
    }


}
