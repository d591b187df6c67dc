using Clarity.Framework.Helper;
using SkiaSharp;

namespace Clarity.Framework.Tests;

public class ExampleTests
{
    [Fact]
    public void CaptchaPngAndPinyin_AsTheReadmeExample()
    {
        var (png, answer) = VerificationCodeHelper.CreatPngBytes(VerificationCodeChar.NumberLetter);
        using var bitmap = SKBitmap.Decode(png);
        Assert.Equal((80, 24), (bitmap.Width, bitmap.Height));
        Assert.Matches("^[0-9A-Z]{4}$", answer);
        Assert.Equal("liu de hua", "刘德华".GetPinyin());
        Assert.Equal("LDH", "劉德華".GetPinyinFirstLetter());
    }
}
