using System.ComponentModel;
using System.Reflection;
using System.Text;
using Clarity.Framework.Extensions;
using Clarity.Framework.Helper;

namespace Clarity.Framework.Tests;

public enum Color
{
    [Description("红")] Red = 1,
    Green = 2,
}

public class Model
{
    public string Name { get; set; }
    public int Age { get; set; }
    public Color Color { get; set; }
}

public class Holder
{
    public static Model Shared = new() { Name = "shared" };
    public int[] Numbers;
    public Tuple<int, string> Pair;
}

public class Counter : Disposable
{
    public int Disposed;
    public override void Disposing() => Disposed++;
}

public class ExtensionTests
{
    private class HeldContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) { }
    }

    [Fact]
    public void Assemblies_FilterReferenceAndFindExtensions()
    {
        var assemblies = new List<Assembly> { typeof(StringHelper).Assembly, typeof(object).Assembly, typeof(FactAttribute).Assembly };
        var kept = assemblies.GetAssembliesExcludePatterns("clarity", "xunit", "!xunit");
        Assert.Equal(new[] { typeof(StringHelper).Assembly }, kept);
        Assert.NotNull(typeof(StringHelper).Assembly.GetMetadataReference());
        Assert.Equal(3, assemblies.GetMetadataReferences().Count);
        Assert.Equal(typeof(StringHelper), assemblies.GetType("Clarity.Framework.Helper.StringHelper"));
        var methods = typeof(StringHelper).Assembly.GetExtensionMethods(typeof(string), "SubDoubleLength");
        Assert.Equal("SubDoubleLength", Assert.Single(methods).Name);
        Assert.Contains(typeof(StringHelper).Assembly.GetExtensionMethods(typeof(string)), m => m.Name == "GetPinyin");
    }

    [Fact]
    public void Dictionaries_TypedReadsAndUpserts()
    {
        var dict = new Dictionary<string, object> { ["n"] = "12", ["d"] = "1.5", ["b"] = "true", ["t"] = "2024-01-31", ["e"] = "Green" };
        Assert.Equal(12, dict.GetIntValue("n", 0));
        Assert.Equal(12L, dict.GetLongValue("n", 0));
        Assert.Equal(0, dict.GetIntValue("missing", 0));
        Assert.Equal(1.5m, dict.GetDecimalValue("d", 0));
        Assert.True(dict.GetBoolValue("b", false));
        Assert.Equal(new DateTime(2024, 1, 31), dict.GetDateTimeValue("t", DateTime.MinValue));
        Assert.Equal(Color.Green, dict.GetEnumValue("e", Color.Red));
        Assert.Equal("12", dict.GetStringValue("n"));
        Assert.Equal("x", dict.GetOrDefault("missing", "x"));
        dict.AddOrCover("n", 13).AddRangeOrCover(new Dictionary<string, object> { ["z"] = 1 });
        Assert.Equal((13, 1), ((int)dict["n"], (int)dict["z"]));
        var created = 0;
        dict.GetValueOrCreate("c", () => ++created);
        dict.GetValueOrCreate("c", () => ++created);
        Assert.Equal(1, created);
    }

    [Fact]
    public void Dictionaries_QueryStringsAndAsciiOrder()
    {
        var dict = new Dictionary<string, string> { ["b"] = "a b&中", ["a"] = "1", ["B"] = "2" };
        Assert.Equal("b=a+b%26%E4%B8%AD&a=1&B=2", dict.ToUrl(true, true));
        Assert.Equal("b=a+b%26%e4%b8%ad&a=1&B=2", dict.ToUrl());
        Assert.Equal("b=a+b%26%e4%b8%ad&a=1&B=2", dict.ToUtf8Url());
        Assert.Equal(new[] { "B", "a", "b" }, dict.SortAscii().Keys);
        Assert.Equal(new[] { "B", "a", "b" }, dict.ToSortedDictionary(new AsciiCompareStrings()).Keys);
    }

    [Fact]
    public void Enums_ListsAndDescriptions()
    {
        Assert.Equal("红", Color.Red.GetDescriptionAttribute());
        Assert.Equal("Green", Color.Green.GetDescriptionAttribute());
        Assert.Equal("5", ((Color)5).GetDescriptionAttribute());
        Assert.Equal(new[] { Color.Red, Color.Green }, Color.Red.GetAllList());
        Assert.Equal("1", Color.Red.GetNameValueStringList()["Red"]);
        Assert.Equal("Green", Color.Red.GetValueStringNameList()["2"]);
        Assert.Equal("红", Color.Red.GetValueDescriptionList()[Color.Red]);
        Assert.Equal("红", Color.Red.GetValueStringDescriptionList()["Red"]);
        Assert.Equal(Color.Green, Color.Red.GetNameValueList()["Green"]);
        Assert.Equal("Green", Color.Red.GetValueNameList()[Color.Green]);
    }

    [Fact]
    public void Members_AttributesAndNames()
    {
        Assert.Equal("红", typeof(Color).GetField("Red").GetMemberInfoEnumDescription());
        Assert.Equal("Green", typeof(Color).GetField("Green").GetMemberInfoEnumDescription());
        Assert.Equal("Name", typeof(Model).GetProperty("Name").GetMemberInfoEnumDescription());
        Assert.Equal("红", typeof(Color).GetField("Red").GetMemberInfoAttribute<DescriptionAttribute>().Description);
        Assert.Empty(typeof(Color).GetField("Green").GetMemberInfoAttributes<DescriptionAttribute>());
        Assert.Equal("红", typeof(Color).GetField("Red").GetMemberInfoDescription());
        var method = typeof(StringHelper).GetMethod(nameof(StringHelper.GetEmailPost));
        Assert.Contains("GetEmailPost", method.GetMethodFullName());
        Assert.True(typeof(Color).GetField("Red").IsDefined<DescriptionAttribute>());
        Assert.Single(typeof(Color).GetField("Red").GetCustomAttributes<DescriptionAttribute>());
    }

    [Fact]
    public async Task Collections_HelpersOverListsSetsAndSequences()
    {
        var list = new List<int> { 1, 2, 3 };
        list.AddBefore(x => x == 2, 9).AddAfter(x => x == 3, new[] { 7, 8 });
        Assert.Equal(new[] { 1, 9, 2, 3, 7, 8 }, list);
        Assert.Equal(2, list.FindIndex(x => x == 2));
        Assert.Equal(4, ((IList<int>)list).FindLastIndex(x => x > 5, 4));
        IList<string> names = new List<string> { "a" };
        names.AddNotNull(null).AddRangeNotNull(new[] { "b" }).AddRangeNotNull(null);
        Assert.Equal(new[] { "a", "b" }, names);
        ISet<int> set = new HashSet<int> { 1 };
        Assert.Equal(1, set.AddRange(new[] { 1, 2 }));
        Assert.Equal(new[] { 3, 1, 2 }, IEnumerableTExtensions.Append(new[] { 3 }, new[] { 1, 2 }));
        Assert.Equal(new[] { 1 }, new int?[] { 1 }.AppendNotNull(null).Select(x => x.Value));
        Assert.Equal(new[] { "ab", "c" }, new[] { "ab", "ac", "c" }.Distinct(x => x.Length));
        Assert.Equal(new[] { 1, 2, 3 }, new[] { 3, 1, 2 }.Sort((a, b) => (long)a - b));
        Assert.Equal(2, IEnumerableTExtensions.SingleOrDefault(new[] { 2 }));
        Assert.Equal(1, IEnumerableTExtensions.SingleOrDefault(new[] { 1, 2 }));
        var seen = new List<string>();
        new[] { "x", "y" }.ForEach((i, s) => seen.Add(i + s)).ToList();
        Assert.Equal(new[] { "0x", "1y" }, seen);
        Assert.Equal(new[] { 5, 6 }, await Numbers().ToList());
    }

    private static async IAsyncEnumerable<int> Numbers()
    {
        yield return 5;
        await Task.Yield();
        yield return 6;
    }

    [Fact]
    public void Collections_DistinctByDelegateUsesTheDelegate()
    {
        Func<string, string, bool> ignoreCase = (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        Assert.Equal(new[] { "a", "b" }, new[] { "a", "A", "b" }.Distinct(ignoreCase));
        IList<string> list = new List<string> { "a" };
        list.AddRangeDistinct(new[] { "A", "b", "B" }, ignoreCase);
        Assert.Equal(new[] { "a", "b" }, list);
    }

    [Fact]
    public void Models_PropertyBagsConversionAndCloning()
    {
        var model = new Model { Name = "n", Age = 3, Color = Color.Green };
        Assert.Equal("n", model.ToDictionary()["Name"]);
        model.SetProperty("Age", 4);
        Assert.Equal(4, model.GetProperty("Age", 0));
        Assert.Equal(2, model.GetProperty("Color"));
        Assert.Null(model.GetProperty("Missing"));
        Assert.Equal(5, "5".ConvertOrDefault(0));
        Assert.Equal(7, "x".ConvertOrDefault(7));
        Assert.Equal(Color.Green, "2".ConvertOrDefault(Color.Red));
        Assert.Equal(Color.Green, "green".ConvertOrDefault(Color.Red));
        Assert.Same(model, ((object)model).As<Model>());
        Assert.Null(((object)"s").As<Model>());
        Assert.True(((object)null).IsNull());
        Assert.True(((object)1).EqualsSupportsNull(1));
        var clone = model.CloneByReflect<Model>();
        Assert.Equal(("n", 4), (clone.Name, clone.Age));
        Assert.NotSame(model, clone);
        var shared = Holder.Shared;
        var holder = new Holder { Numbers = new[] { 1, 2 }, Pair = Tuple.Create(1, "a") };
        var copy = holder.CloneByReflect<Holder>();
        Assert.Same(shared, Holder.Shared);
        Assert.Equal(new[] { 1, 2 }, copy.Numbers);
        Assert.NotSame(holder.Numbers, copy.Numbers);
        Assert.Equal(Tuple.Create(1, "a"), copy.Pair);
    }

    [Fact]
    public void Types_CreateAndTest()
    {
        Assert.True(typeof(List<int>).IsIncludeType(typeof(IEnumerable<int>)));
        Assert.True(typeof(decimal).IsNumericType());
        Assert.False(typeof(string).IsNumericType());
        Assert.True(typeof(int?).IsNullableType());
        Assert.Equal(0, typeof(int).GetDefaultValue());
        Assert.Null(typeof(string).GetDefaultValue());
        Assert.Equal("aaa", typeof(string).New<string>('a', 3));
        Assert.IsType<Model>(typeof(Model).New());
    }

    [Fact]
    public async Task Streams_ReadWriteHashAndSniff()
    {
        var ms = new MemoryStream();
        ms.WriteShort(0x1234).WriteInt(300).WriteOneByte(7).WriteString("AB").WriteBytes(new byte[] { 9 });
        ms.Position = 0;
        Assert.Equal(0x1234, ms.ReadShort());
        Assert.Equal(44, ms.Read());
        Assert.Equal(new byte[] { 0x34, 0x12, 44, 7, 65, 66, 9 }, await ms.ReadAllBytesAsync());
        Assert.Equal("abc", new MemoryStream(Encoding.UTF8.GetBytes("abc")).ReadToEnd());
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new MemoryStream(Encoding.ASCII.GetBytes("abc")).GetMD5Hash());
        Assert.True(new MemoryStream(Encoding.ASCII.GetBytes("RIFF....WEBP")).IsWebPImage());
        Assert.False(new MemoryStream(Encoding.ASCII.GetBytes("RIFF....WAVE")).IsWebPImage());
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "xyz");
        using (var fs = File.OpenRead(file))
        {
            fs.Position = 1;
            Assert.Equal(Encoding.ASCII.GetBytes("xyz"), fs.ReadAllBytes());
            Assert.Equal(1, fs.Position);
        }
        // A caller on a single-threaded context that never runs posted work still gets its bytes.
        byte[] read = null;
        var caller = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new HeldContext());
            using var fs = File.OpenRead(file);
            read = fs.ReadAllBytes();
        }) { IsBackground = true };
        caller.Start();
        Assert.True(caller.Join(5000));
        Assert.Equal(Encoding.ASCII.GetBytes("xyz"), read);
        File.Delete(file);
    }

    [Fact]
    public async Task Streams_ReadAllBytesOfAStreamThatCannotSeek()
    {
        using var gzipped = new MemoryStream();
        using (var gzip = new System.IO.Compression.GZipStream(gzipped, System.IO.Compression.CompressionMode.Compress, true))
            gzip.Write(Encoding.ASCII.GetBytes("hello"));
        gzipped.Position = 0;
        using var unzip = new System.IO.Compression.GZipStream(gzipped, System.IO.Compression.CompressionMode.Decompress);
        Assert.Equal(Encoding.ASCII.GetBytes("hello"), await unzip.ReadAllBytesAsync());
    }

    [Fact]
    public void StringBuilders_HtmlFragments()
    {
        var sb = new StringBuilder().AppendFormatBr("{0}", 1).AppendBr("x").AppendTableColumn("a", "b");
        Assert.StartsWith("1<br />x<br /><table", sb.ToString());
        Assert.EndsWith("<tr><td style=\"vertical-align: text-top;\">a</td><td style=\"vertical-align: text-top;\">b</td></tr></table>", sb.ToString());
        var table = new StringBuilder().AppendTable(new List<Model> { new() { Name = "n" } }, m => ("名称", (object)m.Name)).ToString();
        Assert.Equal("<table><tr><td>名称</td></tr><tr><td>n</td></tr></table>", table);
    }

    [Fact]
    public void Disposable_RunsDisposingOnce()
    {
        var counter = new Counter();
        counter.Dispose();
        counter.Dispose();
        Assert.Equal(1, counter.Disposed);
    }
}
