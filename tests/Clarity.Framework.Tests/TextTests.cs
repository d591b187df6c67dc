/*
 * Checks the text and value helpers: type conversion, measuring and cutting text, HTML stripping
 * and escaping, Chinese script and width conversion, pinyin, encodings, byte serialization and
 * random values. The small enums and Person are fixtures for the conversion and serialization
 * tests.
 */
using System.Globalization;
using System.Text;
using Clarity.Framework.Helper;

namespace Clarity.Framework.Tests;

/// <summary>
/// The byte underlying type checks conversions for an enum that is not int-based.
/// </summary>
public enum SmallEnum : byte { Zero, One, Two }

/// <summary>
/// Size starts at 1, so 0 is not one of its values.
/// </summary>
public enum Size { Small = 1, Large = 2 }

public class Person
{
    public string Name { get; set; }
    public int Age { get; set; }
}

public class TextTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test runs under the invariant culture,
    /// whatever the machine's locale.
    /// </summary>
    public TextTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public void Convert_TextAndValuesToTypes()
    {
        Assert.Equal(12, "12".ConvertToInt());
        // Text that does not parse gives null, or the supplied fallback when one is passed.
        Assert.Null("x".ConvertToInt());
        Assert.Equal(7, "x".ConvertToInt(7));
        Assert.Equal(123456789012L, "123456789012".ConvertToLong());
        Assert.Equal(1.5m, "1.5".ConvertToDecimal());
        Assert.Equal(2.25, "2.25".ConvertToDouble());
        Assert.True("TRUE".ConvertToBool());
        // Only true or false text converts; "1" gives null.
        Assert.Null("1".ConvertToBool());
        Assert.Equal(new DateTime(2024, 1, 31), "2024-01-31".ConvertToDateTime());
        // The GMT text is parsed to local time; ToUniversalTime brings it back to the stated UTC
        // instant.
        Assert.Equal(new DateTime(2024, 1, 31, 2, 50, 58), ConvertHelper.GMTConvertToDateTime("Wed, 31 Jan 2024 02:50:58 GMT").ToUniversalTime());
        Assert.Equal(DateTime.MinValue, ConvertHelper.GMTConvertToDateTime("not a date"));
        // Names match without regard to case, numeric text also converts, and unknown text falls
        // back to the default given.
        Assert.Equal(Size.Large, "large".ConvertToEnum<Size>());
        Assert.Equal(Size.Large, "2".ConvertToEnum(Size.Small));
        Assert.Equal(Size.Small, "none".ConvertToEnum(Size.Small));
        // Entries that do not parse are dropped, not turned into zero.
        Assert.Equal(new[] { 1, 2, 3 }, "1,2,x,3".GetIntList());
        Assert.Equal(new long[] { 4, 5 }, "4|5".ConvertToLongList('|'));
        Assert.Equal(new short[] { 6, 7 }, "6,7".ConvertToShortList(','));
        Assert.Equal(3, 3.0.ConvertToInt());
        Assert.Equal(Size.Large, 2.ConvertToEnum<Size, int>());
        Assert.Equal(Size.Large, "2".ConvertToEnum(typeof(Size)));
        Assert.Null("none".ConvertToEnum(typeof(Size)));
        // A non-integral number maps to no enum value and gives null.
        Assert.Null(1.5.ConvertToEnum(typeof(Size)));
    }

    [Fact]
    public void Convert_DecimalFromExponentNotation()
    {
        // The double 1E+20 prints in exponent form by default, yet it must still convert to the
        // exact 21-digit decimal.
        Assert.Equal(100000000000000000000m, 1E+20.ConvertToDecimal());
        Assert.Equal(100000000000000000000m, 1E+20.ConvertToDecimal(0m));
        Assert.Equal(1234.5m, 1234.5.ConvertToDecimal());
    }

    [Fact]
    public void Convert_EnumWithByteUnderlyingType()
    {
        Assert.Equal(SmallEnum.Two, "2".ConvertToEnum<SmallEnum>());
        Assert.Equal(SmallEnum.Two, "2".ConvertToEnum(SmallEnum.Zero));
        Assert.Equal(SmallEnum.Two, 2.ConvertToEnum<SmallEnum, int>());
        Assert.Equal(SmallEnum.Two, 2.ConvertToEnum(SmallEnum.Zero));
    }

    [Fact]
    public void Strings_MeasureCutPadTrimSplitExtract()
    {
        // Double length counts each Chinese character as 2: 2 + 2 × 2 = 6. GetLength counts
        // characters: 4.
        Assert.Equal(6, "ab中文".GetDoubleLength());
        Assert.Equal(4, "ab中文".GetLength());
        Assert.Equal("ab...", "abcdef".SubLength(2, true));
        // Padding uses double width: 中 counts 2, so two spaces reach width 4.
        Assert.Equal("  中", "中".PadLeftWhileDouble(4, ' '));
        Assert.Equal("中  ", "中".PadRightWhileDouble(4, ' '));
        Assert.Equal("name", "prefix_name".TrimStartPrefixes("prefix_"));
        Assert.Equal("file", "file.TXT".TrimEndPrefixes(".txt", true));
        Assert.Equal(new[] { "a", "b", "c" }, "a\r\nb\nc".SplitEnter());
        Assert.Equal("a-b", new[] { "a", "b" }.JoinToString("-"));
        Assert.True("abc123".Validate("^[a-z]+\\d+$"));
        Assert.Equal("value", "<a>value</a>".GetMiddleValue("<a>", "</a>"));
        // The delimiters are regular expressions, so the brackets are escaped.
        Assert.Equal(new[] { "1", "2" }, "[1][2]".GetMiddleValues("\\[", "\\]"));
        Assert.Equal("http://mail.qq.com", "me@qq.com".GetEmailPost());
        Assert.DoesNotContain("5678", "13812345678".HidePartString(4));
        Assert.Equal("\\u0041\\u4e2d\\u000a", "A中\n".ToUnicode());
        Assert.Equal("A中\n", UnicodeHelper.JsUnicodeToString("A中\n".ToUnicode()));
    }

    [Fact]
    public void Strings_SubDoubleLengthStopsAtTheWidth()
    {
        Assert.Equal("abc", "abcdef".SubDoubleLength(3));
        // A width of 3 fits 中 (2), but adding 文 would make 4.
        Assert.Equal("中", "中文字符".SubDoubleLength(3));
        Assert.Equal("中文", "中文字符".SubDoubleLength(4));
        // a (1) plus 中 (2) makes 3; adding 文 would make 5, more than 4, so the text is cut and
        // "..." is appended.
        Assert.Equal("a中...", "a中文".SubDoubleLength(4, true));
        Assert.Equal("abc", "abc".SubDoubleLength(3));
    }

    [Fact]
    public void Html_StripAndEscape()
    {
        Assert.Equal("Hello world", "<p>Hello <b>world</b></p>".NoHTML().Trim());
        Assert.DoesNotContain("<", "<div class=\"x\">text</div>".RemoveHTML());
        Assert.DoesNotContain("alert", "a<script>alert(1)</script>b".RemoveScript());
        // Each script block is removed on its own, so the "-" between two blocks survives.
        Assert.Equal("a-b", "a<script>x</script>-<script>y</script>b".RemoveScript());
        Assert.Equal("&quot;a&apos;", "\"a'".FormatToResult());
        Assert.Equal("\"a'", "&quot;a&apos;".FormatFromResult());
        Assert.Equal("a&lt;b&gt;&quot;", "a<b>\"".FormatFromTextArea());
        Assert.Equal("a <b>\n", "a&nbsp;&lt;b&gt;<br/>".FormatToTextArea());
        // A space becomes &nbsp; and a newline becomes <br/>.
        Assert.Equal("a&nbsp;b<br/>c", ("a b" + Environment.NewLine + "c").FormatFromTextArea());
        var typed = "x <y> & z" + Environment.NewLine + "&nbsp;";
        // A round trip through both directions gives back the typed text, including a literal
        // "&nbsp;".
        Assert.Equal(typed, typed.FormatFromTextArea().FormatToTextArea());
        Assert.Equal("&lt;a&gt;&amp;", "<a>&".HtmlEncode());
        Assert.Equal("<a>&", "&lt;a&gt;&amp;".HtmlDecode());
    }

    [Fact]
    public void Chinese_ScriptsAndWidths()
    {
        Assert.Equal("軟體開發", "软体开发".ConvertToTraditional());
        Assert.Equal("软体开发", "軟體開發".ConvertToSimplifiedChinese());
        // Full-width conversion covers letters, digits and the space, which becomes the
        // ideographic space.
        Assert.Equal("ＡＢ１　", "AB1 ".ToSBC());
        Assert.Equal("AB1 ", "ＡＢ１　".ToDBC());
    }

    [Fact]
    public void Chinese_SameInBothScriptsStaysItself()
    {
        // Characters with no other form stay as they are; converting 重叠 to traditional changes
        // only 叠.
        Assert.Equal("重叠", "重叠".ConvertToSimplifiedChinese());
        Assert.Equal("一二三", "一二三".ConvertToSimplifiedChinese());
        Assert.Equal("迭代", "迭代".ConvertToTraditional());
        Assert.Equal("重疊", "重叠".ConvertToTraditional());
    }

    [Fact]
    public void Pinyin_ReadingsLettersAndCharacters()
    {
        Assert.Equal("liu de hua", "刘德华".GetPinyin());
        Assert.Equal("LDH", "刘德华".GetPinyinFirstLetter());
        Assert.Equal("liu de hua", "劉德華".GetPinyin());
        // The separator follows each syllable, including the last.
        Assert.Equal("zhong-guo-", "中国".GetPinyin("-"));
        // Characters without a reading are kept as they are and spaced like syllables.
        Assert.Equal("A 1", "A1".GetPinyin());
        Assert.Contains("庄", "zhuang".GetChineseList());
        Assert.Contains("装", "zhuang".GetChineseList());
        // Surrounding spaces and upper case do not stop the lookup.
        Assert.Contains("壮", " Zhuang ".GetChineseList());
        Assert.Empty("xyz".GetChineseList());
    }

    [Fact]
    public void Encoding_UrlUriJsBase64AndCodePages()
    {
        // Space becomes "+", and the UTF-8 bytes use lowercase hex.
        Assert.Equal("a+b%e4%b8%ad", "a b中".UrlEncode());
        Assert.Equal("a b中", "a+b%e4%b8%ad".UrlDecode());
        // With GB2312, 中 encodes to two bytes instead of UTF-8's three.
        Assert.Equal("%D6%D0", "中".UrlEncode(EncodingHelper.GetGB2312()).ToUpper());
        Assert.Equal("a%20b", "a b".UriEscape());
        Assert.Equal("a b", "a%20b".UriUnEscape());
        Assert.Equal("中'", "中'".JsEscape().JsUnEscape());
        Assert.Equal("5Lit", "中".EncodeBase64());
        Assert.Equal("中", "5Lit".DecodeBase64());
        Assert.Equal("1tA=", "中".EncodeBase64(EncodingHelper.GetGBK()));
        Assert.Equal(new byte[] { 1, 2 }, "AQI=".DecodeByteBase64());
        // The data URI prefix is dropped before decoding, and the result is a MemoryStream.
        using var image = "data:image/png;base64,AQI=".Base64StringToImageStream();
        Assert.Equal(new byte[] { 1, 2 }, ((MemoryStream)image).ToArray());
        Assert.Equal("&#20013;", UnicodeHelper.StringToHtmlUnicode("中"));
        Assert.Equal("中", UnicodeHelper.HtmlUnicodeToString("&#20013;"));
        Assert.Equal("中", "中".ConvertEncoding(Encoding.UTF8, Encoding.UTF8));
    }

    [Fact]
    public void Encoding_UrlEncodeCaseKeepsSpaceAsPlus()
    {
        // Upper and Lower change only the hex case; the space stays "+", and "&" is encoded.
        Assert.Equal("a+b%26%E4%B8%AD", "a b&中".UrlEncodeUpper());
        Assert.Equal("a+b%26%e4%b8%ad", "a b&中".UrlEncodeLower());
        // The emoji is a surrogate pair, encoded as four UTF-8 bytes.
        Assert.Equal(("%F0%9F%98%80", "%f0%9f%98%80"), ("😀".UrlEncodeUpper(), "😀".UrlEncodeLower()));
    }

    [Fact]
    public void Bytes_JsonAndDataContractRoundTrip()
    {
        var person = new Person { Name = "张三", Age = 30 };
        var json = person.ToJsonByte().GetModelFromJsonByte<Person>();
        Assert.Equal(("张三", 30), (json.Name, json.Age));
        // The same encoding must be used to write and to read back.
        var gbk = person.ToJsonByte(EncodingHelper.GetGBK()).GetModelFromJsonByte<Person>(EncodingHelper.GetGBK());
        Assert.Equal("张三", gbk.Name);
        // Binary round trip through ToBytes and FromByte.
        var contract = person.ToBytes().FromByte<Person>();
        Assert.Equal(("张三", 30), (contract.Name, contract.Age));
    }

    [Fact]
    public void Random_ValuesInRange()
    {
        Assert.Matches("^[0-9A-Za-z]{12}$", RandomHelper.NextString(12));
        // RndNum(3, 5) stays within 3 and 4, so the upper bound is excluded.
        Assert.InRange(RandomHelper.RndNum(3, 5), 3, 4);
        Assert.InRange(RandomHelper.RndNumLength(6), 0, 999999);
        Assert.Matches("^[0-9a-f]{32}$", RandomHelper.GetGuidString());
        // The value starts with at least 14 digits.
        Assert.Matches("^\\d{14,}", RandomHelper.RndDateTimeNum());
    }
}
