/*
 * Exercises ImageManager on small images whose pixels are known in advance, mostly solid colours
 * from Solid or the red-left, blue-right Halves, and checks results by reading single pixels back.
 * Operations return an ImageManager, so each test applies one edit or a short chain and then
 * samples the result with At, InkColumns or InkSpan. Each of those helpers takes a fresh snapshot
 * through GetImage. Placement by ImageDrawPosition is verified through the exact pixels it lands
 * on. The text tests depend on FontHelper finding an installed family.
 */
using Clarity.Framework.Helper;
using SkiaSharp;
using static Clarity.Framework.Tests.GraphicsTests;

namespace Clarity.Framework.Tests;

public class ImageTests
{
    /// <summary>
    /// GetImage yields an immutable snapshot, and copying it into a bitmap is what allows GetPixel.
    /// Both are disposed on return, so the helper can be called any number of times.
    /// </summary>
    private static SKColor At(ImageManager image, int x, int y)
    {
        using var snapshot = image.GetImage();
        using var bitmap = SKBitmap.FromImage(snapshot);
        return bitmap.GetPixel(x, y);
    }

    /// <summary>Left half red, right half blue.</summary>
    private static ImageManager Halves(int width = 20, int height = 20)
    {
        var bitmap = Solid(width, height, SKColors.Red);
        using (var canvas = new SKCanvas(bitmap)) canvas.DrawRect(width / 2, 0, width - width / 2, height, new SKPaint { Color = SKColors.Blue });
        return new ImageManager(bitmap);
    }

    /// <summary>
    /// Counts columns in the inclusive range from..to that hold at least one pixel with red below
    /// 128, which on white means dark ink; pure red ink would not count.
    /// </summary>
    private static int InkColumns(ImageManager image, int from, int to)
    {
        using var snapshot = image.GetImage();
        using var bitmap = SKBitmap.FromImage(snapshot);
        var columns = Enumerable.Range(0, bitmap.Width).Where(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).Red < 128)).ToList();
        return columns.Count(x => x >= from && x <= to);
    }

    /// <summary>
    /// A looser threshold of 250 lets faint anti-aliased edges count. Min and Max throw on an image
    /// with no ink, so the image must have text drawn on it first.
    /// </summary>
    private static (int min, int max) InkSpan(ImageManager image)
    {
        using var bitmap = SKBitmap.FromImage(image.GetImage());
        var columns = Enumerable.Range(0, bitmap.Width).Where(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).Red < 250)).ToList();
        return (columns.Min(), columns.Max());
    }

    [Fact]
    public void Load_FromEverySource()
    {
        var png = Png(Solid(6, 4, SKColors.Green));
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        File.WriteAllBytes(path, png);
        // Eleven ways into the same 6x4 green PNG, through the constructors and the static From.
        // Each must report that size and a green bottom-right pixel at (5,3).
        var sources = new List<ImageManager>
        {
            new(SKImage.FromEncodedData(png)), new(SKBitmap.Decode(png)), new(path), new(SKData.CreateCopy(png)),
            new(png), new(new MemoryStream(png)), new(new SKMemoryStream(png)), ImageManager.From(png),
            ImageManager.From(path), ImageManager.From(new MemoryStream(png)), ImageManager.From(SKImage.FromEncodedData(png)),
        };
        foreach (var image in sources)
        {
            Assert.Equal((6, 4), (image.Width, image.Height));
            Assert.Equal(SKColors.Green, At(image, 5, 3));
        }
        // SKRectI takes left, top, right, bottom, so (0,0,3,2) keeps a 3x2 corner of the decoded
        // data.
        using var part = new ImageManager(SKData.CreateCopy(png), new SKRectI(0, 0, 3, 2));
        Assert.Equal((3, 2), (part.Width, part.Height));
        // A size-only manager starts fully transparent.
        using var blank = new ImageManager(5, 5);
        Assert.Equal(0, At(blank, 2, 2).Alpha);
        // The clone must not share pixels with its source: clearing the source to white leaves the
        // clone green.
        using var clone = sources[0].Clone();
        sources[0].Clear(SKColors.White);
        Assert.Equal(SKColors.Green, At(clone, 0, 0));
        // This lambda edits in place, since Erase returns nothing; the calls below instead pass a
        // function whose result becomes the kept bitmap.
        sources[1].ModifyImage(b => b.Erase(SKColors.Black));
        Assert.Equal(SKColors.Black, At(sources[1], 0, 0));
        SKBitmap replaced = null;
        // Returning a copy replaces the bitmap and disposes the one passed in, so replaced.Handle
        // reads zero. The identity call that follows returns the same bitmap, which must survive,
        // as the black pixel afterwards shows.
        sources[1].ModifyImage(b => (replaced = b).Copy());
        sources[1].ModifyImage(b => b);
        Assert.Equal((IntPtr.Zero, SKColors.Black), (replaced.Handle, At(sources[1], 0, 0)));
        File.Delete(path);
    }

    [Fact]
    public async Task Encode_SaveAndBase64()
    {
        using var image = new ImageManager(Solid(4, 3, SKColors.Blue));
        // The default encoding decodes back to the same blue, and both Base64 forms must carry
        // exactly these bytes.
        var bytes = image.EncodeData();
        Assert.Equal(SKColors.Blue, SKBitmap.Decode(bytes).GetPixel(1, 1));
        // The async encoder returns a success flag along with the data; sniffing reports JPEG data
        // with the extension "jpg".
        var (ok, jpeg) = await image.EncodeDataAsync(SKEncodedImageFormat.Jpeg, 90);
        Assert.True(ok);
        Assert.Equal("jpg", ImageHelper.GetExtension(new MemoryStream(jpeg)));
        Assert.Equal(bytes, Convert.FromBase64String(image.EncodeBase64()));
        Assert.Equal(bytes, Convert.FromBase64String(await image.EncodeBase64Async()));
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        Assert.True(image.Save(path));
        // The format is passed explicitly here; sniffing the written file then confirms WebP.
        Assert.True(await image.SaveAsync(path + ".webp", SKEncodedImageFormat.Webp));
        Assert.Equal("webp", ImageHelper.GetExtension(File.OpenRead(path + ".webp")));
        using var stream = new MemoryStream();
        // SaveAsync also writes to a stream, which is read back with ToArray; ToArray ignores the
        // stream position.
        Assert.True(await image.SaveAsync(stream));
        Assert.Equal((4, 3), (SKBitmap.Decode(File.ReadAllBytes(path)).Width, SKBitmap.Decode(stream.ToArray()).Height));
        File.Delete(path);
        File.Delete(path + ".webp");
    }

    [Fact]
    public void Resize_EveryModeAndCut()
    {
        // Default Resize stretches 40x20 to exactly 10x10. ByWidth and ByHeight ignore the zero
        // argument and keep the 2:1 aspect: width 20 gives height 20 × 20 / 40 = 10, and height 10
        // gives width 20. ResizeHeight(40) scales up by 2 to 80x40.
        Assert.Equal((10, 10), Size(new ImageManager(Solid(40, 20, SKColors.Red)).Resize(10, 10)));
        Assert.Equal((20, 10), Size(new ImageManager(Solid(40, 20, SKColors.Red)).Resize(20, 0, ImageResizeMode.ByWidth)));
        Assert.Equal((20, 10), Size(new ImageManager(Solid(40, 20, SKColors.Red)).Resize(0, 10, ImageResizeMode.ByHeight)));
        Assert.Equal((20, 10), Size(new ImageManager(Solid(40, 20, SKColors.Red)).ResizeWidth(20)));
        Assert.Equal((80, 40), Size(new ImageManager(Solid(40, 20, SKColors.Red)).ResizeHeight(40)));
        // Padding keeps the 2:1 picture whole inside 20x20 and fills the rest with white. That
        // leaves bands above and below, so (10,2) is fill and (10,10) is picture.
        var padded = new ImageManager(Solid(40, 20, SKColors.Red)).Resize(20, 20, ImageResizeMode.Padding, ImageDrawPosition.中_中, SKColors.White);
        Assert.Equal((SKColors.White, SKColors.Red), (At(padded, 10, 2), At(padded, 10, 10)));
        // With Cut and 左_中, the 10x10 result comes from the red left side of the 40x20 halves, so
        // even its last column, x = 9, is red.
        var cut = Halves(40, 20).Resize(10, 10, ImageResizeMode.Cut, ImageDrawPosition.左_中);
        Assert.Equal(SKColors.Red, At(cut, 9, 5));
        // Clip takes x, y, width and height: (5,0,10,20) keeps source columns 5..14. Local x 0..4
        // are therefore red, and local x 5, which is source column 10, is blue.
        var clipped = Halves().Clip(5, 0, 10, 20);
        Assert.Equal((10, 20, SKColors.Red, SKColors.Blue), (clipped.Width, clipped.Height, At(clipped, 4, 0), At(clipped, 5, 0)));
        // Cut with the same argument pattern returns a 10x20 image whose origin is blue, so it
        // does not behave like Clip on this rectangle.
        var cutOut = Halves().Cut(0, 0, 10, 20);
        Assert.Equal((10, 20, SKColors.Blue), (cutOut.Width, cutOut.Height, At(cutOut, 0, 0)));
        // CalculatePosition gives the top-left corner of a 200x100 box inside 800x600. With 中_中 it
        // is ((800 − 200) / 2, (600 − 100) / 2) = (300, 250). With 右_下 and offsets 1 and 2 it is
        // (800 − 200 + 1, 600 − 100 + 2) = (601, 502).
        Assert.Equal(new SKPoint(300, 250), ImageManager.CalculatePosition(800, 600, 200, 100, ImageDrawPosition.中_中, 0, 0));
        Assert.Equal(new SKPoint(601, 502), ImageManager.CalculatePosition(800, 600, 200, 100, ImageDrawPosition.右_下, 1, 2));
    }

    private static (int, int) Size(ImageManager image) => (image.Width, image.Height);

    [Fact]
    public void Rotate_AndFlip()
    {
        // FlipX mirrors left to right and brings blue to (0,0); FlipY mirrors top to bottom and
        // leaves (0,0) red.
        Assert.Equal(SKColors.Blue, At(Halves().FlipX(), 0, 0));
        Assert.Equal(SKColors.Red, At(Halves().FlipY(), 0, 0));
        Assert.Equal(SKColors.Blue, At(Halves().Flip(), 0, 0));
        // RotateAll grows the canvas to fit, so 20x10 becomes 10x20. Turning clockwise maps new
        // (x, y) to source (y, 9 − x), so (5,2) reads source (2,4), which is red; a
        // counter-clockwise turn would read blue there.
        var turned = Halves(20, 10).RotateAll(90);
        Assert.Equal((10, 20), Size(turned));
        Assert.Equal(SKColors.Red, At(turned, 5, 2));
        // A half turn swaps the halves in place, so (2,10) on the left reads blue. RotateInner
        // with an explicit centre of (10,10) must agree.
        Assert.Equal(SKColors.Blue, At(Halves().Rotate(180, SKColors.White), 2, 10));
        Assert.Equal(SKColors.Blue, At(Halves().RotateInner(180, 10, 10, SKColors.White), 2, 10));
    }

    [Fact]
    public void Colors_Adjustments()
    {
        // Builds a fresh 4x4 solid image, applies one edit and samples (1,1), so every check
        // starts from an untouched colour.
        SKColor After(Func<ImageManager, ImageManager> edit, SKColor color) => At(edit(new ImageManager(Solid(4, 4, color))), 1, 1);
        var sample = new SKColor(30, 60, 90);
        // Inversion is 255 minus each channel: (30,60,90) becomes (225,195,165).
        Assert.Equal(new SKColor(225, 195, 165), After(i => i.AntiColor(), sample));
        // Alpha 50 gives about 255 × 0.5 = 127.5, so the range allows either rounding plus a
        // little slack.
        Assert.InRange(After(i => i.Alpha(50), sample).Alpha, 126, 129);
        Assert.Equal(SKColors.Black, After(i => i.BlackAndWhite(), sample));
        Assert.True(After(i => i.Brightness(50), sample).Red > 30);
        Assert.NotEqual(sample, After(i => i.Contrast(50), sample));
        // Saturation −100 removes all colour, so the three channels match; the exact grey is not
        // fixed.
        var gray = After(i => i.Saturation(-100), sample);
        Assert.Equal((gray.Red, gray.Red), (gray.Green, gray.Blue));
        Assert.NotEqual(sample, After(i => i.Hue(90), sample));
        // Average mode gives (30 + 60 + 90) / 3 = 60 in every channel.
        Assert.Equal(new SKColor(60, 60, 60), After(i => i.Gray(GrayMode.Average), sample));
        var weighted = After(i => i.Gray(GrayMode.WeightAverage), sample);
        Assert.Equal((weighted.Red, weighted.Red), (weighted.Green, weighted.Blue));
        var mono = After(i => i.MonoChrome(), sample);
        Assert.Equal((mono.Red, mono.Red), (mono.Green, mono.Blue));
        // Red +255 and blue −255 turn (30,60,90) into (60,60,0); blue is driven to zero.
        Assert.Equal(new SKColor(60, 60, 0), After(i => i.FilterColor(r: 255, b: -255), sample));
        Assert.True(After(i => i.RedEnhance(50), sample).Red > 30);
        Assert.True(After(i => i.GreenEnhance(50), sample).Green > 60);
        Assert.True(After(i => i.BlueEnhance(50), sample).Blue > 90);
        // The whole image is the target colour here, so every pixel is made transparent or
        // replaced.
        Assert.Equal(0, After(i => i.SetColorTransparent(sample), sample).Alpha);
        Assert.Equal(SKColors.Yellow, After(i => i.ReplaceColor(sample, SKColors.Yellow), sample));
        // The background shows through where the image is transparent.
        Assert.Equal(SKColors.White, At(new ImageManager(Solid(4, 4, SKColors.Transparent)).AddBackgroundColor(SKColors.White), 1, 1));
        Assert.Equal(SKColors.Red, After(i => i.Clear(SKColors.Red), sample));
        // A cleared rectangle of x 0, y 0, 2 wide and 4 high covers only the first two columns:
        // column 1 turns red and column 3 keeps the sample.
        var part = new ImageManager(Solid(4, 4, sample)).Clear(0, 0, 2, 4, SKColors.Red);
        Assert.Equal((SKColors.Red, sample), (At(part, 1, 1), At(part, 3, 1)));
    }

    [Fact]
    public void Colors_GrayMaxAndGreenCoverEdges()
    {
        var sample = new SKColor(30, 60, 90);
        // Green mode copies the green channel, 60, and MaxValue copies the largest channel, 90.
        // Pixels on the first and last rows and columns are sampled to show the edges are
        // processed too.
        var green = new ImageManager(Solid(20, 20, sample)).Gray(GrayMode.Green);
        Assert.Equal((new SKColor(60, 60, 60), new SKColor(60, 60, 60)), (At(green, 0, 0), At(green, 19, 19)));
        var max = new ImageManager(Solid(20, 20, sample)).Gray(GrayMode.MaxValue);
        Assert.Equal((new SKColor(90, 90, 90), new SKColor(90, 90, 90)), (At(max, 0, 0), At(max, 0, 19)));
    }

    [Fact]
    public void Effects_Filters()
    {
        // A block size of 20 on a 20x20 image makes a single block, so opposite corners must
        // match.
        var pixelated = Halves().Pixelate(20);
        Assert.Equal(At(pixelated, 0, 0), At(pixelated, 19, 19));
        // Sharpening leaves a pixel far from the colour edge unchanged, while softening at
        // boundary column 10 mixes in both red and blue.
        Assert.Equal(SKColors.Red, At(Halves().Sharpen(1), 2, 2));
        var soft = At(Halves().Soften(1), 10, 5);
        Assert.True(soft.Red > 0 && soft.Blue > 0);
        // A flat grey relief comes out as the 128 passed in, sampled here mid-image.
        Assert.Equal(new SKColor(128, 128, 128), At(new ImageManager(Solid(40, 10, new SKColor(100, 100, 100))).Relief(128), 20, 5));
        // Oil painting a uniform image keeps its colour, and LightShine at 200 brightens the
        // centre of a dark grey square.
        Assert.Equal(SKColors.Red, At(new ImageManager(Solid(10, 10, SKColors.Red)).OilPainting(2), 5, 5));
        Assert.True(At(new ImageManager(Solid(20, 20, new SKColor(50, 50, 50))).LightShine(200), 10, 10).Red > 50);
        // Each blinds call must leave white stripes crossing the sampled line: WindowBlinds and
        // WindowBlindsX down column 0, WindowBlindsY along row 0.
        var blinds = new ImageManager(Solid(20, 20, SKColors.Red)).WindowBlinds(10, 5, 10, 5, SKColors.White);
        Assert.Contains(SKColors.White, Enumerable.Range(0, 20).Select(y => At(blinds, 0, y)));
        var blindsX = new ImageManager(Solid(20, 20, SKColors.Red)).WindowBlindsX(10, 5, SKColors.White);
        Assert.Contains(SKColors.White, Enumerable.Range(0, 20).Select(y => At(blindsX, 0, y)));
        var blindsY = new ImageManager(Solid(20, 20, SKColors.Red)).WindowBlindsY(10, 5, SKColors.White);
        Assert.Contains(SKColors.White, Enumerable.Range(0, 20).Select(x => At(blindsY, x, 0)));
    }

    [Fact]
    public void Effects_ReliefSetsTheLastColumn()
    {
        var relief = new ImageManager(Solid(40, 10, new SKColor(100, 100, 100))).Relief(128);
        // Samples the final column, x = 39, which the mid-image relief check never reaches.
        Assert.Equal(new SKColor(128, 128, 128), At(relief, 39, 5));
    }

    [Fact]
    public void Effects_AtomizeMovesWholePixels()
    {
        // At strength 1 the red/blue boundary between columns 9 and 10 survives on row 0. At 5
        // pixels are moved but not blended, so every pixel of row 3 is still pure red or pure
        // blue.
        var one = Halves().Atomize(1);
        Assert.Equal((SKColors.Red, SKColors.Blue), (At(one, 9, 0), At(one, 10, 0)));
        var many = Halves().Atomize(5);
        Assert.All(Enumerable.Range(0, 20), x => Assert.Contains(At(many, x, 3), new[] { SKColors.Red, SKColors.Blue }));
    }

    [Fact]
    public void Overlay_PasteAndImageWatermarks()
    {
        var water = Png(Solid(10, 10, SKColors.Black));
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        File.WriteAllBytes(path, water);
        var marks = new Func<ImageManager, ImageManager>[]
        {
            i => i.AddWaterMark(path, ImageDrawPosition.右_下, 0, 0),
            i => i.AddWaterMark(new MemoryStream(water), ImageDrawPosition.右_下),
            i => i.AddWaterMark(water, ImageDrawPosition.右_下),
            i => i.AddWaterMark(SKImage.FromEncodedData(water), ImageDrawPosition.右_下),
        };
        // A 10x10 black mark at 右_下 with zero offsets covers 30..39 on a 40x40 white image, so
        // (30,30) is black and (29,29) white. All four sources of the mark must give that result.
        foreach (var mark in marks)
        {
            var image = mark(new ImageManager(Solid(40, 40, SKColors.White)));
            Assert.Equal((SKColors.Black, SKColors.White), (At(image, 30, 30), At(image, 29, 29)));
        }
        // 中_中 with an x offset of 1 puts the mark at ((40 − 10) / 2 + 1, (40 − 10) / 2) = (16,
        // 15), so column 15 on that row stays white.
        var centered = new ImageManager(Solid(40, 40, SKColors.White)).AddWaterMark(water, ImageDrawPosition.中_中, 1, 0);
        Assert.Equal((SKColors.Black, SKColors.White), (At(centered, 16, 15), At(centered, 15, 15)));
        // Paste places the top-left corner at exactly (5,6). The overload with a size stretches
        // the 10x10 mark to 20x20, so (19,19) is covered.
        var pasted = new ImageManager(Solid(40, 40, SKColors.White)).Paste(SKImage.FromEncodedData(water), 5, 6);
        Assert.Equal((SKColors.Black, SKColors.White), (At(pasted, 5, 6), At(pasted, 4, 6)));
        var stretched = new ImageManager(Solid(40, 40, SKColors.White)).Paste(SKImage.FromEncodedData(water), 0, 0, 20, 20);
        Assert.Equal(SKColors.Black, At(stretched, 19, 19));
        File.Delete(path);
    }

    [Fact]
    public void Overlay_SizedWatermarkIsPlacedByItsDrawnSize()
    {
        var water = Png(Solid(10, 10, SKColors.Black));
        var marks = new Func<ImageManager, ImageManager>[]
        {
            i => i.AddWaterMark(water, 20, 20, ImageDrawPosition.右_下),
            i => i.AddWaterMark(new MemoryStream(water), 20, 20, ImageDrawPosition.右_下),
            i => i.AddWaterMark(SKImage.FromEncodedData(water), 20, 20, ImageDrawPosition.右_下),
        };
        foreach (var mark in marks)
        {
            // The mark is drawn at 20x20, and 右_下 must place it by that size, not the source's
            // 10x10. It covers 20..39, so (20,20) and (39,39) are black and (19,20) is white.
            var image = mark(new ImageManager(Solid(40, 40, SKColors.White)));
            Assert.Equal((SKColors.Black, SKColors.Black, SKColors.White), (At(image, 20, 20), At(image, 39, 39), At(image, 19, 20)));
        }
    }

    [Fact]
    public void Text_WatermarksDrawInk()
    {
        using var font = FontHelper.CreateFont("DejaVu Sans", 24);
        // With no position given the text starts at the left: "Hi" at size 24 must ink between 5
        // and 40 of columns 0..40 and none from column 60 on.
        var plain = new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark("Hi", SKColors.Black, font);
        Assert.InRange(InkColumns(plain, 0, 40), 5, 40);
        Assert.Equal(0, InkColumns(plain, 60, 199));
        // The empty family gives the embedded CJK-capable typeface. Two characters placed with 中_中
        // must ink more than 20 of columns 70..130 in a 200-wide image.
        using var cjk = FontHelper.CreateFont("", 24);
        var chinese = new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark("中文", SKColors.Black, cjk, ImageDrawPosition.中_中);
        Assert.True(InkColumns(chinese, 70, 130) > 20);
        // Each piece is drawn in its own colour, so a strongly red and a strongly blue pixel must
        // both exist.
        var mixed = new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark(font, ImageDrawPosition.左_上, 0, 0, ("A", SKColors.Red), ("B", SKColors.Blue));
        using var bitmap = SKBitmap.FromImage(mixed.GetImage());
        Assert.Contains(bitmap.Pixels, p => p.Red > 200 && p.Blue < 80 && p.Green < 80);
        Assert.Contains(bitmap.Pixels, p => p.Blue > 200 && p.Red < 80 && p.Green < 80);
    }

    [Fact]
    public void Text_RightPositionsKeepAllInkInside()
    {
        using var font = FontHelper.CreateFont("DejaVu Sans", 24);
        // The ink width must be the same at both positions. With 右_下 the rightmost ink must fall
        // within 196..199, still inside the 200-wide image.
        var left = InkSpan(new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark("Hi", SKColors.Black, font));
        var right = InkSpan(new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark("Hi", SKColors.Black, font, ImageDrawPosition.右_下));
        Assert.Equal(left.max - left.min, right.max - right.min);
        Assert.InRange(right.max, 196, 199);
    }

    [Fact]
    public void Text_MixedPiecesSitWhereTheJoinedTextWould()
    {
        using var font = FontHelper.CreateFont("DejaVu Sans", 24);
        // Drawing "A", " " and "B" as pieces must produce a PNG byte-identical to drawing "A B" at
        // once, so each piece begins where the previous one's advance ends, spaces included.
        var joined = new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark("A B", SKColors.Black, font);
        var pieces = new ImageManager(Solid(200, 60, SKColors.White)).AddWaterMark(font, ImageDrawPosition.左_上, 0, 0, ("A", SKColors.Black), (" ", SKColors.Black), ("B", SKColors.Black));
        Assert.Equal(Png(SKBitmap.FromImage(joined.GetImage())), Png(SKBitmap.FromImage(pieces.GetImage())));
    }

    [Fact]
    public void Shapes_LinesNoiseAndPaths()
    {
        // A 2-wide horizontal line at y = 10 covers (5,10) but not (5,2). A single noise pixel
        // only has to differ from white, since its exact colour is not fixed.
        var line = new ImageManager(Solid(20, 20, SKColors.White)).AddDrawLine(new SKPoint(0, 10), new SKPoint(20, 10), SKColors.Black, 2);
        Assert.Equal((SKColors.Black, SKColors.White), (At(line, 5, 10), At(line, 5, 2)));
        var dot = new ImageManager(Solid(20, 20, SKColors.White)).AddDisposePixel(3, 4, SKColors.Black);
        Assert.NotEqual(SKColors.White, At(dot, 3, 4));
        // These overloads place 50 pixels and 3 lines coloured by a function. Positions are not
        // fixed, so only some non-white pixel is required.
        using var noisy = SKBitmap.FromImage(new ImageManager(Solid(20, 20, SKColors.White)).AddDisposePixel(50, _ => SKColors.Black).AddDisposeDrawLine(3, _ => SKColors.Black).GetImage());
        Assert.Contains(noisy.Pixels, p => p != SKColors.White);
        // Clearing with a path stays inside the path: the circle of radius 5 around (10,10) covers
        // its centre but not (1,1).
        using var circle = ImageManager.CreatShapeCircle(10, 10, 5);
        var inCircle = new ImageManager(Solid(20, 20, SKColors.White)).Clear(circle, SKColors.Black);
        Assert.Equal((SKColors.Black, SKColors.White), (At(inCircle, 10, 10), At(inCircle, 1, 1)));
        // The right triangle (0,0), (20,0), (0,20) covers the upper-left half. AntiColor inside it
        // turns white to black at (2,2) and leaves (18,18) white, and the outline stroke touches
        // (5,0) on the top edge.
        using var triangle = ImageManager.CreatShapeTriangle(new SKPoint(0, 0), new SKPoint(20, 0), new SKPoint(0, 20));
        var inTriangle = new ImageManager(Solid(20, 20, SKColors.White)).AntiColor(triangle);
        Assert.Equal((SKColors.Black, SKColors.White), (At(inTriangle, 2, 2), At(inTriangle, 18, 18)));
        var outline = new ImageManager(Solid(20, 20, SKColors.White)).AddDrawLine(triangle, SKColors.Black);
        Assert.NotEqual(SKColors.White, At(outline, 5, 0));
        using var bitmap = Solid(4, 4, SKColors.White);
        // DrawBitmap clips the canvas to the path while the callback runs. The circle of radius 2
        // at the origin covers (0,0) but not (3,3), which lies more than 4 away.
        using (var canvas = new SKCanvas(bitmap)) ImageManager.DrawBitmap(canvas, ImageManager.CreatShapeCircle(0, 0, 2), () => canvas.Clear(SKColors.Black));
        Assert.Equal((SKColors.Black, SKColors.White), (bitmap.GetPixel(0, 0), bitmap.GetPixel(3, 3)));
    }
}
