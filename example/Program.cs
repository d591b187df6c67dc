using Clarity.Framework.Helper;

// Writes a captcha image and prints its answer, then prints the pinyin of a Chinese word.
var (png, answer) = VerificationCodeHelper.CreatPngBytes(VerificationCodeChar.NumberLetter);
File.WriteAllBytes("captcha.png", png);
Console.WriteLine($"captcha.png written ({png.Length} bytes), answer: {answer}");
Console.WriteLine($"刘德华: {"刘德华".GetPinyin()} ({"刘德华".GetPinyinFirstLetter()})");
