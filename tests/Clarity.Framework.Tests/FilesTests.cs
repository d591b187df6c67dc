using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using Clarity.Framework.Helper;

namespace Clarity.Framework.Tests;

public class XmlItem
{
    public string Name { get; set; }
    public int Count { get; set; }
}

public class Adder
{
    public static int Add(int a, int b) => a + b;
    public string Greet(string name) => "hi " + name;
}

public static class Doubler
{
    public static int Twice(int x) => x * 2;
}

public class FilesTests : IDisposable
{
    private readonly string _dir = "files-" + Guid.NewGuid().ToString("N");
    private string Root => FileHelper.MapPath(_dir);

    public void Dispose() => FileHelper.DeleteFolder(_dir);

    [Fact]
    public void Paths_MapSplitAndFilter()
    {
        var root = FileHelper.ApplicationRootDirectory;
        Assert.Equal(root + "a" + Path.DirectorySeparatorChar + "b.txt", FileHelper.MapPath("~/a/b.txt"));
        Assert.Equal(root + "a" + Path.DirectorySeparatorChar + "b.txt", FileHelper.MapPath("/a/b.txt"));
        Assert.Equal(root + "wwwroot" + Path.DirectorySeparatorChar + "css", FileHelper.MapPathWwwroot("/css"));
        Assert.Equal(FileHelper.MapPath("x/y"), FileHelper.MapPath(FileHelper.MapPath("x/y")));
        Assert.True(FileHelper.IsAbsolute(FileHelper.MapPath("x")));
        Assert.False(FileHelper.IsAbsolute("x/y"));
        Assert.Equal("b.txt", FileHelper.GetFileName("a/b.txt"));
        Assert.Equal("b", FileHelper.GetFileNameWithOutExtension("a/b.txt"));
        Assert.Equal(".jpg", FileHelper.GetFileExtension("img/a.jpg?v=2"));
        Assert.Equal(root + "a", FileHelper.GetDirectoryName("a/b.txt"));
        Assert.Equal("a/b_c.txt", PathHelper.FilterInvalidPathChars("a/b_c*?.txt"));
        Assert.Equal("1.5KB", FileHelper.GetSizeDisplayName(1536).Replace(',', '.'));
    }

    [Fact]
    public void Files_ReadWriteCreateAndDelete()
    {
        Assert.True(FileHelper.CreateFile(_dir + "/new/a.txt", "中文", Encoding.UTF8));
        Assert.Equal("中文", FileHelper.Read(_dir + "/new/a.txt"));
        Assert.True(FileHelper.CreateFile(_dir + "/new/a.txt", "x", Encoding.UTF8, false));
        Assert.True(FileHelper.Append(_dir + "/new/a.txt", "!"));
        Assert.Equal("中文x!", FileHelper.Read(_dir + "/new/a.txt"));
        Assert.True(FileHelper.Write(_dir + "/new/a.txt", "w", Encoding.UTF8));
        Assert.Equal("w", FileHelper.Read(_dir + "/new/a.txt", Encoding.UTF8));
        Assert.True(FileHelper.IsExist(_dir + "/new/a.txt"));
        Assert.True(FileHelper.CreatePath(_dir + "/p/q", true));
        Assert.True(Directory.Exists(Path.Combine(Root, "p", "q")));
        Assert.True(FileHelper.CreatePath(_dir + "/p/r/f.txt"));
        Assert.True(File.Exists(Path.Combine(Root, "p", "r", "f.txt")));
        Assert.True(FileHelper.CreateFolder(_dir + "/empty"));
        Assert.True(FileHelper.IsEmptyDirectory(_dir + "/empty"));
        FileHelper.EnsureParentDirectory("~/" + _dir + "/ensured/file.txt");
        Assert.True(Directory.Exists(Path.Combine(Root, "ensured")));
        using (var stream = FileHelper.ReadStream(_dir + "/new/a.txt")) Assert.Equal(4, stream.Length);
        Assert.Equal(4, FileHelper.GetFileInfo(_dir + "/new/a.txt").Length);
        Assert.True(FileHelper.DeleteFile(_dir + "/new/a.txt"));
        Assert.False(FileHelper.IsExist(_dir + "/new/a.txt"));
        Assert.False(FileHelper.DeletePath(_dir + "/p", true));
        Assert.True(FileHelper.DeletePath(_dir + "/p/q", true));
        Assert.False(FileHelper.IsExist(_dir + "/p/q", true));
        Assert.True(FileHelper.ClearDirectory(_dir));
        Assert.True(FileHelper.IsEmptyDirectory(_dir));
    }

    [Fact]
    public async Task Files_CopyMoveAndDownload()
    {
        FileHelper.CreateFile(_dir + "/src/a.txt", "a", Encoding.UTF8);
        FileHelper.CreateFile(_dir + "/src/sub/b.txt", "b", Encoding.UTF8);
        Assert.True(FileHelper.CopyFile(_dir + "/src/a.txt", _dir + "/src/c.txt"));
        Assert.True(FileHelper.CopyFolder("~/" + _dir + "/src", "~/" + _dir + "/copy"));
        Assert.Equal("b", File.ReadAllText(Path.Combine(Root, "copy", "src", "sub", "b.txt")));
        Assert.True(FileHelper.CopyChildFolder(_dir + "/src", _dir + "/children"));
        Assert.Equal("b", File.ReadAllText(Path.Combine(Root, "children", "sub", "b.txt")));
        Assert.True(FileHelper.MoveFile(_dir + "/src/c.txt", _dir + "/moved/c.txt"));
        Assert.True(File.Exists(Path.Combine(Root, "moved", "c.txt")));
        Assert.True(FileHelper.MoveFolder(_dir + "/children", _dir + "/movedDir"));
        Assert.True(File.Exists(Path.Combine(Root, "movedDir", "children", "sub", "b.txt")));
        Assert.True(FileHelper.MoveChildFolder(_dir + "/copy", _dir + "/flat"));
        Assert.True(File.Exists(Path.Combine(Root, "flat", "src", "a.txt")));
        FileHelper.CreateFile(_dir + "/keep/sub/k.txt", "new", Encoding.UTF8);
        FileHelper.CreateFile(_dir + "/held/keep/sub/k.txt", "old", Encoding.UTF8);
        Assert.False(FileHelper.CopyFolder(_dir + "/keep", _dir + "/held", false));
        Assert.False(FileHelper.MoveFolder(_dir + "/keep", _dir + "/held", false));
        Assert.Equal("new", File.ReadAllText(Path.Combine(Root, "keep", "sub", "k.txt")));

        using var server = new TestHttpServer(c => TestHttpServer.Write(c, "downloaded " + c.Request.Url.AbsolutePath));
        Assert.True(await FileHelper.DownLoadFileAsync(server.Url + "file.txt", _dir + "/dl/new/file.txt"));
        Assert.Equal("downloaded /file.txt", File.ReadAllText(Path.Combine(Root, "dl", "new", "file.txt")));
        Assert.True(await FileHelper.DownLoadFileAsync(_dir + "/src/a.txt", _dir + "/dl/local/a.txt"));
        Assert.False(await FileHelper.DownLoadFileAsync(_dir + "/missing.txt", _dir + "/dl/x.txt"));
    }

    [Fact]
    public void Folders_ListAndMeasure()
    {
        FileHelper.CreateFile(_dir + "/a.txt", "12345", Encoding.UTF8);
        FileHelper.CreateFile(_dir + "/sub/b.txt", "123", Encoding.UTF8);
        var a = new FileInfo(Path.Combine(Root, "a.txt")).Length;
        Assert.Equal(a + new FileInfo(Path.Combine(Root, "sub", "b.txt")).Length, FileHelper.GetDirectoryLength("~/" + _dir));
        Assert.Equal(a, FileHelper.GetFileLength(_dir + "/a.txt"));
        Assert.Equal(new[] { "a.txt" }, FileHelper.GetChildFile(_dir).Select(f => f.Name));
        var tree = FileHelper.FileTreeList(_dir);
        Assert.Contains(tree, x => x.File.Name == "b.txt" && x.Level == 1);
        Assert.Contains("<b>sub</b>", FileHelper.FileTreeString(_dir));
        Assert.Contains("b.txt", FileHelper.FileTreeString(_dir));
        Assert.Null(FileHelper.FileTreeList(_dir + "/missing"));
        Assert.False(FileHelper.IsEmptyDirectory(_dir));
    }

    [Fact]
    public async Task Watcher_ReportsCreatedFiles()
    {
        var created = new TaskCompletionSource<string>();
        var watcher = FileWatcherHelper.Start(Root, "*.txt", watcher_Created: (_, e) => created.TrySetResult(e.Name));
        File.WriteAllText(Path.Combine(Root, "w.txt"), "x");
        Assert.Equal("w.txt", await created.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        Assert.False(FileWatcherHelper.Stop(watcher).EnableRaisingEvents);
        FileWatcherHelper.Dispose(watcher);
    }

    [Fact]
    public void Xml_SerializeReadAndQuery()
    {
        var text = new XmlItem { Name = "n", Count = 2 }.SerializeXml();
        Assert.Equal(("n", 2), (XmlHelper.DeserializeXml<XmlItem>(text).Name, XmlHelper.DeserializeXml<XmlItem>(text).Count));
        Assert.Equal("2", XmlHelper.SelectSingleNode("<a><b>1</b><b>2</b></a>", "/a/b[2]").InnerText);
        Assert.Equal(2, XmlHelper.SelectNodes("<a><b>1</b><b>2</b></a>", "/a/b").Count);
        Assert.Equal("<b>1</b>", XmlHelper.ReadInnerXml("<a><b>1</b></a>"));
        Assert.Equal("1", XmlHelper.ReadInnerText("<a><b>1</b></a>"));
        Assert.Equal("a", XmlHelper.Read("<a x=\"1\"/>").Name);
        var doc = new XmlDocument();
        doc.LoadXml("<item><Name>m</Name><Count>3</Count></item>");
        Assert.Contains("<item>", doc.DocumentElement.SerializeXml("root"));
        Assert.Equal("m", doc.DocumentElement.DeserializeXml<XmlItem>("item").Name);
        var generated = AppDomain.CurrentDomain.GetAssemblies().Count(a => a.IsDynamic);
        for (var i = 0; i < 5; i++) doc.DocumentElement.DeserializeXml<XmlItem>("item");
        Assert.Equal(generated, AppDomain.CurrentDomain.GetAssemblies().Count(a => a.IsDynamic));
        Assert.Equal("x", Extensions.XmlExtension.GetAttributeValue(XmlHelper.Read("<a v=\"x\"/>"), "v"));
        var roundTrip = Extensions.XmlExtension.XmlDeserializer<XmlItem>(Extensions.XmlExtension.XmlSerialize(new XmlItem { Name = "k" }));
        Assert.Equal("k", roundTrip.Name);
        Assert.Equal("<![CDATA[a<b]]>", Extensions.XmlExtension.ToCDATA("a<b"));
    }

    [Fact]
    public void Xml_DocumentWithDeclarationSerializes()
    {
        var doc = new XmlDocument();
        doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><a><b>1</b></a>");
        var withDeclaration = doc.SerializeXml("root");
        Assert.Contains("<root>", withDeclaration);
        Assert.Contains("<b>1</b>", withDeclaration);
        Assert.DoesNotContain("<?xml", doc.SerializeXml("root", omitXmlDeclaration: true));
    }

    [Fact]
    public void Json_SerializeAndRead()
    {
        var json = new XmlItem { Name = "n", Count = 2 }.JsonSerializer();
        Assert.Equal("{\"Name\":\"n\",\"Count\":2}", json);
        Assert.Equal("n", json.JsonDeserializer<XmlItem>().Name);
        Assert.True(json.IsJsonString());
        Assert.False("{x".IsJsonString());
        Assert.Equal(2, "{\"a\":2}".JsonToDictionary<string, int>()["a"]);
        Assert.Contains("\n", json.FormatJsonString());
        Assert.Equal("{x", "{x".FormatJsonString());
        Assert.Null("".JsonDeserializer());
    }

    [Fact]
    public void Resources_ExtractEmbeddedFiles()
    {
        ResourceHelper.ExtractAllManifestResource(typeof(FilesTests).Assembly, Root);
        Assert.Equal("hello from a resource", File.ReadAllText(Path.Combine(Root, "Data", "hello.txt")).Trim());
        Assert.True(ResourceHelper.ExtractFileFromResx(new byte[] { 1, 2 }, Path.Combine(Root, "b.bin")));
        Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(Root, "b.bin")));
    }

    [Fact]
    public void Assemblies_LoadAndCreate()
    {
        var all = AssemblyHelper.GetBaseAssemblies();
        Assert.Contains(typeof(FileHelper).Assembly, all);
        Assert.IsType<Adder>(AssemblyHelper.CreateInstance<Adder>());
        Assert.IsType<Adder>(AssemblyHelper.CreateInstance(typeof(Adder)));
        Assert.Equal(typeof(FileHelper).Assembly, AssemblyHelper.Load(typeof(FileHelper).Assembly.Location));
        Assert.Equal(typeof(FileHelper).Assembly, AssemblyHelper.Load(typeof(FileHelper).Assembly.GetName()));
    }

    [Fact]
    public void Eval_CompileAndRun()
    {
        Assert.Equal(new KeyValuePair<bool, int>(true, 3), EvalHelper.Eval<int>("1+2"));
        Assert.Equal(30, EvalHelper.EvalValue<int>("int a = 10, b = 20;", "a+b"));
        Assert.False(EvalHelper.Eval<int>("nonsense(").Key);
        Assert.Equal(5, typeof(Adder).Execute("Add", 2, 3));
        Assert.Equal("hi x", new Adder().Execute("Greet", "x"));
        Assert.Equal(5, typeof(Adder).Assembly.Execute(typeof(Adder).FullName, "Add", 2, 3));
        Assert.Equal(8, typeof(Doubler).Assembly.Execute(typeof(Doubler).FullName, "Twice", 4));
        const string code = "namespace Dyn { public class Calc { public static int Twice(int x) => x * 2; } }";
        var bytes = EvalHelper.CreatBytes("DynBytes", code);
        Assert.Equal(8, Assembly.Load(bytes).GetType("Dyn.Calc").Execute("Twice", 4));
        using var stream = new MemoryStream();
        Assert.True(EvalHelper.CreatStream(stream, "DynStream", code).Success);
        var dll = Path.Combine(Root, "newA", "newB", "dyn.dll");
        Assert.True(EvalHelper.CreatDLL(dll, "DynDll", code));
        Assert.True(File.Exists(dll));
    }

    [Fact]
    public async Task System_MachineRuntimeAndNetworkFacts()
    {
        Assert.Equal(Environment.ProcessorCount, SystemHelper.GetCpuCount());
        Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), SystemHelper.GetExecutingPath());
        Assert.False(string.IsNullOrEmpty(SystemHelper.GetOSName()));
        Assert.Contains(".NET", SystemHelper.GetFrameworkDescription());
        Assert.True(SystemHelper.GetUsedMemoryBytes() > 0);
        Assert.True(SystemHelper.GetProcessStartTime() <= DateTime.Now);
        Assert.True(SystemHelper.GetTCPCount() >= 0);
        Assert.All(SystemHelper.GetAllNetworkInfos(), n => Assert.False(string.IsNullOrEmpty(n.Id)));
        Assert.Equal((0L, 0L), await SystemHelper.GetNetworkSpeedAsync("no-such-adapter"));
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal("1.50GB", new DiskInfo { TotalSize = 1536 }.TotalSizeString);
        Assert.Equal("12.35%", new DiskInfo { UsedRate = 12.345m }.UsedRateString);
        Assert.Equal("7.00%", new ComputerInfo { CPURate = 7 }.CPURateString);
    }

    [Fact]
    public void Time_DatesAndDurations()
    {
        var day = new DateTime(2024, 2, 10, 13, 45, 30);
        Assert.Equal(new DateTime(2024, 2, 10), day.StartOfDay());
        Assert.Equal(new DateTime(2024, 2, 1, 13, 45, 30), day.StartOfMonth());
        Assert.Equal(29, day.EndOfMonth().Day);
        Assert.True(day.IsLeapYear());
        Assert.Equal(10, day.DateDiffDays(new DateTime(2024, 2, 1)));
        Assert.Equal("星期六", day.GetDayOfWeekCn());
        Assert.Equal("Saturday", day.GetDayOfWeekEn());
        Assert.Equal(1707572730L, new DateTimeOffset(day, TimeSpan.Zero).UtcDateTime.DateTimeToUnixTimestamp());
        Assert.Equal("1:2'5\"", 3725L.SecondToTimeString2());
        Assert.Equal("2'5\"", 125L.SecondToTimeString2());
        Assert.Equal("刚刚", DateTime.Now.ConvertToSnsDateString());
    }

    [Fact]
    public void Time_WholeDaysCountAsHours()
    {
        Assert.Equal("24:0'0\"", 86400L.SecondToTimeString2());
        Assert.Equal("24:1'0\"", 86460L.SecondToTimeString2());
    }

    [Fact]
    public void Browser_OpensUrlsNotLocalFiles()
    {
        var stubs = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(stubs, "stubs"))) stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
        var log = Path.Combine(Root, "opened.log");
        Directory.CreateDirectory(Root);
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs") + ":" + path);
        Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
        try
        {
            File.WriteAllText(Path.Combine(Root, "local.html"), "x");
            Assert.False(BrowserHelper.OpenUrl(Path.Combine(Root, "local.html")));
            Assert.True(BrowserHelper.OpenUrl("http://127.0.0.1/page"));
            for (var i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(50);
            Assert.Equal(new[] { "http://127.0.0.1/page" }, File.ReadAllLines(log));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
