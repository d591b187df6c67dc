/*
 * Checks the graphics helpers end to end against real SkiaSharp output: building GIFs and
 * round-tripping them through GifManager, format sniffing in ImageHelper, colour conversion in
 * ColorHelper, font loading in FontHelper and captcha generation in VerificationCodeHelper. Inputs
 * are made with Solid and, where an encoded file is needed, Png. ImageTests reuses both through a
 * static import. Each test builds its own objects, so no state passes between tests. The font
 * tests need the font file named in the constant, and an installed family, to exist on the
 * machine.
 */
using Clarity.Framework.Helper;
using SkiaSharp;

namespace Clarity.Framework.Tests;

public class GraphicsTests
{
    /// <summary>
    /// Absolute path to a bold serif TTF on the test machine; the file-based font tests fail if it
    /// is absent.
    /// </summary>
    private const string DejaVuSerifBold = "/usr/share/fonts/truetype/dejavu/DejaVuSerif-Bold.ttf";

    /// <summary>
    /// Returns a bitmap of the requested size with every pixel set to color; the caller owns the
    /// result.
    /// </summary>
    internal static SKBitmap Solid(int width, int height, SKColor color)
    {
        var bitmap = new SKBitmap(width, height);
        bitmap.Erase(color);
        return bitmap;
    }

    /// <summary>
    /// Encodes the bitmap to PNG bytes in memory, so loaders can be fed a real encoded file instead
    /// of a bitmap.
    /// </summary>
    internal static byte[] Png(SKBitmap bitmap) => SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100).ToArray();

    [Fact]
    public void Gif_BuildEditEncodeAndDecode()
    {
        using var gif = new GifManager(20, 10);
        // SetDelay sets the delay for frames added without one, so the first frame keeps its
        // explicit 200 and the second gets 100. AntiColor inverts every frame: red (255,0,0)
        // becomes (0,255,255) and blue becomes (255,255,0), as the decoded pixels below confirm.
        // The identity ModifyImage must leave those pixels unchanged.
        gif.SetDelay(100).SetRepeat(3);
        gif.AddFrame(Solid(20, 10, SKColors.Red), 200);
        gif.AddFrame(Solid(20, 10, SKColors.Blue));
        gif.AntiColor();
        gif.ModifyImage(b => b);

        var bytes = gif.EncodeData();
        using var decoded = GifManager.From(bytes);
        Assert.Equal((2, 20, 10, 3), (decoded.FrameCount, decoded.Width, decoded.Height, decoded.RepeatTimes));
        Assert.Equal((200u, 100u), (decoded.GetDelay(0), decoded.GetDelay(1)));
        Assert.Equal(new SKColor(0, 255, 255), decoded.GetFrame(0).Image.GetPixel(5, 5));
        Assert.Equal(new SKColor(255, 255, 0), decoded.GetFrame(1).Image.GetPixel(5, 5));
        // EncodeBase64 must carry exactly the bytes of EncodeData, so encoding an unchanged
        // manager is repeatable.
        Assert.Equal(bytes, Convert.FromBase64String(gif.EncodeBase64()));
    }

    [Fact]
    public void Gif_SmallFrameKeepsItsOffset()
    {
        using var gif = new GifManager(40, 30);
        gif.AddFrame(Solid(40, 30, SKColors.White), null, 0, 0, GifManager.GifInitializeFrame.None);
        // The 10x10 frame sits at offset (20,10) on a 40x30 canvas, covering x 20..29 and y
        // 10..19. Decoded, frame 1 is full size: (25,15) lies inside the small frame and is red,
        // while (5,5) outside it still shows the white of frame 0.
        gif.AddFrame(Solid(10, 10, SKColors.Red), null, 20, 10);
        using var decoded = GifManager.From(gif.EncodeData());
        var frame = decoded.GetFrame(1).Image;
        Assert.Equal(SKColors.Red, frame.GetPixel(25, 15));
        Assert.Equal(SKColors.White, frame.GetPixel(5, 5));
    }

    [Fact]
    public void ImageHelper_PicksTheManagerAndFormat()
    {
        var png = Png(Solid(8, 6, SKColors.Green));
        using var gif = new GifManager(8, 6);
        gif.AddFrame(Solid(8, 6, SKColors.Red));
        var gifBytes = gif.EncodeData();

        // ImageHelper.From sniffs the data instead of trusting the input type. PNG bytes give a
        // manager that is not a GifManager, while GIF data gives a GifManager whether it arrives
        // as a stream or as an already decoded SKImage.
        using var fromPng = ImageHelper.From(png);
        Assert.IsNotType<GifManager>(fromPng);
        Assert.Equal(SKColors.Green, fromPng.GetImage().PeekPixels().GetPixelColor(1, 1));
        using var fromGif = ImageHelper.From(new MemoryStream(gifBytes));
        Assert.IsType<GifManager>(fromGif);
        Assert.Equal(1, ((GifManager)fromGif).FrameCount);
        using var fromImage = ImageHelper.From(SKImage.FromEncodedData(gifBytes));
        Assert.IsType<GifManager>(fromImage);

        // A Guid file name keeps parallel runs from sharing the temp file; it is deleted after the
        // path loader's manager is disposed.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        File.WriteAllBytes(path, png);
        using (var fromPath = ImageHelper.From(path)) Assert.Equal(8, fromPath.Width);
        File.Delete(path);

        // GetExtension reads the leading bytes; three bytes that match no known header yield an
        // empty string instead of an exception.
        Assert.Equal("png", ImageHelper.GetExtension(new MemoryStream(png)));
        Assert.Equal("gif", ImageHelper.GetExtension(new MemoryStream(gifBytes)));
        Assert.Equal("", ImageHelper.GetExtension(new MemoryStream(new byte[] { 1, 2, 3 })));
        Assert.Equal(ImageMagick.MagickFormat.Jpeg, ImageHelper.AllImageFormats["jpg"]);
    }

    [Fact]
    public void Colors_ConvertAndBlend()
    {
        // The long overload reads 0xAARRGGBB: 0x80FF8000 splits into alpha 0x80 = 128, red 255,
        // green 0x80 = 128 and blue 0. The four-int FromArgb also takes alpha first, whereas
        // FromRgba takes it last.
        Assert.Equal(new SKColor(255, 128, 0, 128), ColorHelper.FromArgb(0x80FF8000L));
        Assert.Equal(new SKColor(1, 2, 3, 4), ColorHelper.FromArgb(4, 1, 2, 3));
        Assert.Equal(new SKColor(1, 2, 3, 4), ColorHelper.FromRgba(1, 2, 3, 4));
        Assert.Equal(new SKColor(1, 2, 3), ColorHelper.FromRgb(1, 2, 3));
        Assert.Equal(new SKColor(255, 165, 0), ColorHelper.HexToColor("#FFA500"));
        Assert.Equal("#FFA500", ColorHelper.Rgb2Hex(255, 165, 0));
        // An eight-digit hex string carries alpha first; Rgb2Hex drops it, so #80FFA500 comes back
        // as #FFA500.
        Assert.Equal("#FFA500", ColorHelper.Rgb2Hex(ColorHelper.HexToColor("#80FFA500")));
        // Argb2Rgb flattens a translucent colour onto white by default. Alpha 51 is 0.2, so red
        // and green become 255 × 0.8 = 204 and blue stays 255. Argb2Rgb2 must agree in both of its
        // overloads.
        Assert.Equal(new SKColor(204, 204, 255), ColorHelper.Argb2Rgb(new SKColor(0, 0, 255, 51)));
        Assert.Equal(new SKColor(204, 204, 255), ColorHelper.Argb2Rgb2(new SKColor(0, 0, 255, 51)));
        Assert.Equal(new SKColor(204, 204, 255), ColorHelper.Argb2Rgb2(0, 0, 255, 51));
        // Black at alpha 153 (0.6) over an explicit white background gives each channel 255 × 0.4
        // = 102.
        Assert.Equal(new SKColor(102, 102, 102), ColorHelper.Argb2Rgb(0, 0, 0, 153, ColorHelper.White));
        // Only one random draw is checked, so this asserts opacity, not any channel value.
        Assert.Equal(255, ColorHelper.RandomColor().Alpha);
    }

    [Fact]
    public void Colors_NamedValuesAreTheStandardOnes()
    {
        // Spot-checks several named colour fields against their exact RGB triples.
        Assert.Equal(new SKColor(102, 205, 170), ColorHelper.MediumAquamarine);
        Assert.Equal(new SKColor(123, 104, 238), ColorHelper.MediumSlateBlue);
        Assert.Equal(new SKColor(255, 228, 181), ColorHelper.Moccasin);
        Assert.Equal(new SKColor(176, 196, 222), ColorHelper.LightSteelBlue);
        Assert.Equal(new SKColor(245, 222, 179), ColorHelper.Wheat);
    }

    [Fact]
    public void Fonts_DefaultIsEmbeddedAndCoversCjk()
    {
        // An empty family name and a family not found on the system both resolve to the same
        // embedded typeface. GetGlyphs returns glyph 0 for any character the typeface cannot draw,
        // so the absence of 0 proves the mixed CJK, Latin, digit and symbol sample is fully
        // covered.
        using var blank = FontHelper.CreateFont("", 20);
        using var named = FontHelper.CreateFont("Alibaba PuHuiTi", 20, 700);
        Assert.Equal("WenQuanYi Micro Hei", blank.Typeface.FamilyName);
        Assert.Equal("WenQuanYi Micro Hei", named.Typeface.FamilyName);
        Assert.DoesNotContain((ushort)0, blank.Typeface.GetGlyphs("验证码AZ09×÷=?"));
    }

    [Fact]
    public void Fonts_LoadFromFileBytesAndStream()
    {
        // The path, byte array and stream overloads must all end at the same typeface. At size 40
        // the width of "WWW" is 135, or 45 per glyph, compared after rounding to whole units.
        using var fromPath = FontHelper.CreateFont(DejaVuSerifBold, 40);
        using var fromBytes = FontHelper.CreateFont(File.ReadAllBytes(DejaVuSerifBold), 40);
        using var fromStream = FontHelper.CreateFont(File.OpenRead(DejaVuSerifBold), 40);
        foreach (var font in new[] { fromPath, fromBytes, fromStream })
        {
            Assert.Equal("DejaVu Serif", font.Typeface.FamilyName);
            using var paint = new SKPaint(font);
            Assert.Equal(135, paint.MeasureText("WWW"), 0);
        }
    }

    [Fact]
    public void Fonts_InstalledFamilyMatchesWeightNotWidth()
    {
        // With no weight argument the match comes back at weight 400 and normal width; asking for
        // 700 returns a 700-weight face of the same family.
        using var small = FontHelper.CreateFont("DejaVu Sans", 4);
        using var bold = FontHelper.CreateFont("DejaVu Sans", 14, 700);
        Assert.Equal((int)SKFontStyleWidth.Normal, small.Typeface.FontWidth);
        Assert.Equal(400, small.Typeface.FontWeight);
        Assert.Equal(700, bold.Typeface.FontWeight);
    }

    [Fact]
    public void Captcha_EveryKindGivesImageAndAnswer()
    {
        // Maps each kind to the shape of its answer. The two arithmetic kinds answer with a result
        // of one to four digits, not the expression drawn, and the Chinese kind answers with four
        // CJK ideographs.
        var patterns = new Dictionary<VerificationCodeChar, string>
        {
            [VerificationCodeChar.Number] = "^[0-9]{4}$",
            [VerificationCodeChar.Letter] = "^[A-Z]{4}$",
            [VerificationCodeChar.NumberLetter] = "^[0-9A-Z]{4}$",
            [VerificationCodeChar.Chinese] = "^\\p{IsCJKUnifiedIdeographs}{4}$",
            [VerificationCodeChar.AddOrDiff] = "^[0-9]{1,4}$",
            [VerificationCodeChar.Calculation] = "^[0-9]{1,4}$",
        };
        // Each kind goes through all four entry points. With default arguments the PNG is 80x24
        // and the GIF has 4 frames. The stream variants write into the caller's stream and return
        // only the answer, so the written format is checked by sniffing.
        foreach (var (kind, pattern) in patterns)
        {
            var (png, answer) = VerificationCodeHelper.CreatPngBytes(kind);
            Assert.Matches(pattern, answer);
            using (var bitmap = SKBitmap.Decode(png)) Assert.Equal((80, 24), (bitmap.Width, bitmap.Height));

            var (gif, gifAnswer) = VerificationCodeHelper.CreatGifBytes(kind);
            Assert.Matches(pattern, gifAnswer);
            using (var decoded = GifManager.From(gif)) Assert.Equal(4, decoded.FrameCount);

            using var stream = new MemoryStream();
            Assert.Matches(pattern, VerificationCodeHelper.CreatPngStream(stream, ColorHelper.White, kind));
            Assert.Equal("png", ImageHelper.GetExtension(new MemoryStream(stream.ToArray())));
            using var gifStream = new MemoryStream();
            Assert.Matches(pattern, VerificationCodeHelper.CreatGifStream(gifStream, kind));
            Assert.Equal("gif", ImageHelper.GetExtension(new MemoryStream(gifStream.ToArray())));
        }
    }

    [Fact]
    public void Captcha_DrawsTheCodeInInk()
    {
        // Run with intDispose and intLine at 0. Pixels whose R+G+B is below 600, out of a possible
        // 765, count as ink, and more than 80 of them must appear.
        var (png, _) = VerificationCodeHelper.CreatPngBytes(VerificationCodeChar.Chinese, intDispose: 0, intLine: 0);
        using var bitmap = SKBitmap.Decode(png);
        var ink = bitmap.Pixels.Count(p => p.Red + p.Green + p.Blue < 600);
        Assert.True(ink > 80, $"only {ink} inked pixels");
    }
}
