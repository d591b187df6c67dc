/*
 * Drives the HTTP, FTP, IP lookup and link helpers against local servers only. Each HTTP theory
 * runs once for HttpClientRequest and once for Helper.HttpWebRequest, built by Create from the
 * names in Clients. Most of them talk to a TestHttpServer whose handler echoes the request back as
 * a string for comparison. The proxy test stands up a raw TcpListener. The FTP and IP lookup tests
 * start python3 processes, wait for them before use and kill them in finally blocks.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Clarity.Framework.Helper;

namespace Clarity.Framework.Tests;

public class NetworkTests
{
    /// <summary>
    /// TheoryData holds names, not instances, so each theory case creates and disposes its own
    /// client. The Helper prefix is needed because System.Net also declares HttpWebRequest.
    /// </summary>
    public static TheoryData<string> Clients => new() { nameof(HttpClientRequest), nameof(Helper.HttpWebRequest) };

    private static IHttpRequest Create(string name) => name == nameof(HttpClientRequest) ? new HttpClientRequest() : new Helper.HttpWebRequest();

    /// <summary>Answers "METHOD path?query|cookie|body" and sets a cookie on /login.</summary>
    private static TestHttpServer EchoServer() => new(async c =>
    {
        // Reads the whole body before answering. /missing returns 404, /slow waits three seconds,
        // and every response carries X-Echo. An absent cookie or body leaves an empty field, so a
        // bare GET echoes as "GET /path||".
        var body = await new StreamReader(c.Request.InputStream).ReadToEndAsync();
        if (c.Request.Url.AbsolutePath == "/login") c.Response.AppendHeader("Set-Cookie", "sid=abc123; Path=/");
        if (c.Request.Url.AbsolutePath == "/missing") c.Response.StatusCode = 404;
        if (c.Request.Url.AbsolutePath == "/slow") await Task.Delay(3000);
        c.Response.AppendHeader("X-Echo", "yes");
        await TestHttpServer.Write(c, $"{c.Request.HttpMethod} {c.Request.Url.PathAndQuery}|{c.Request.Headers["Cookie"]}|{body}");
    });

    [Theory]
    [MemberData(nameof(Clients))]
    public async Task Http_VerbsBodiesHeadersAndTimeout(string name)
    {
        using var server = EchoServer();
        using var client = Create(name);
        var get = await client.GetAsync(server.Url + "a?x=1");
        Assert.Equal((HttpStatusCode.OK, "GET /a?x=1||"), (get.Status, get.Msg));
        Assert.Equal("yes", get.Head["X-Echo"]);
        // Form fields are URL-encoded, so the space in "v w" arrives as +.
        Assert.Equal("POST /p||k=v+w", (await client.PostAsync(server.Url + "p", new Dictionary<string, string> { ["k"] = "v w" })).Msg);
        // Setting UTF-8 before the PUT makes the CJK string body arrive as the same text.
        Assert.Equal("PUT /p||中文", (await client.SetEncoding(Encoding.UTF8).PutAsync(server.Url + "p", "中文")).Msg);
        Assert.Equal("DELETE /d||", (await client.DeleteAsync(server.Url + "d")).Msg);
        Assert.Equal("PATCH /p||ab", (await client.PatchAsync(server.Url + "p", Encoding.ASCII.GetBytes("ab"))).Msg);
        Assert.Equal(HttpStatusCode.OK, (await client.HeadAsync(server.Url + "h")).Status);
        // A 404 must come back as a status, not an exception.
        Assert.NotEqual(HttpStatusCode.OK, (await client.GetAsync(server.Url + "missing")).Status);
        // A timeout of 1 against the three-second /slow reply comes back as a BadRequest status
        // instead of a thrown exception.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.SetTimeOut(1).GetAsync(server.Url + "slow")).Status);
    }

    [Theory]
    [MemberData(nameof(Clients))]
    public async Task Http_CookiesAreSentOnce(string name)
    {
        using var server = EchoServer();
        using var client = Create(name);
        // The Set-Cookie from /login is kept and sent on the next request. ResetClient drops it,
        // so afterwards only the explicitly set cookie appears, once, with either the
        // Uri-and-Cookie or the name-and-value overload.
        await client.GetAsync(server.Url + "login");
        Assert.Equal("GET /next|sid=abc123|", (await client.GetAsync(server.Url + "next")).Msg);
        client.ResetClient().SetCookie(new Uri(server.Url), new Cookie("lang", "zh"));
        Assert.Equal("GET /next|lang=zh|", (await client.GetAsync(server.Url + "next")).Msg);
        client.ResetClient().SetCookie("id", "7");
        Assert.Equal("GET /next|id=7|", (await client.GetAsync(server.Url + "next")).Msg);
    }

    [Theory]
    [MemberData(nameof(Clients))]
    public async Task Http_ProxyIsUsedOnceSet(string name)
    {
        // Port 0 lets the system choose a free port. The listener reads the request line, skips
        // headers up to the blank line, and answers a fixed 200 whose Content-Length of 7 matches
        // "proxied".
        using var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        var requestLine = Task.Run(async () =>
        {
            using var socket = await proxy.AcceptTcpClientAsync();
            var stream = socket.GetStream();
            var reader = new StreamReader(stream);
            var line = await reader.ReadLineAsync();
            while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
            var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\nproxied");
            await stream.WriteAsync(reply);
            return line;
        });
        using var client = Create(name);
        client.SetWebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
        Assert.NotNull(client.WebProxy);
        // The .invalid host cannot be resolved, so a reply can only come through the listener. The
        // absolute URL in the request line shows the client sent a proxy-style request.
        var result = await client.GetAsync("http://proxied.invalid/page");
        Assert.Equal("proxied", result.Msg);
        Assert.Equal("GET http://proxied.invalid/page HTTP/1.1", await requestLine);
    }

    [Theory]
    [MemberData(nameof(Clients))]
    public async Task Http_ClientCertificatesStayAndRequestsStillWork(string name)
    {
        // A self-signed RSA certificate valid from a day before now to a day after.
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=client", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        using var server = EchoServer();
        using var client = Create(name);
        client.AddClientCertificate(certificate);
        Assert.Single(client.ClientCertificates);
        // Adding the same certificate again through the collection overload raises the count to 2,
        // so duplicates are kept. The plain HTTP request must still succeed with certificates
        // attached.
        client.AddClientCertificates(new X509Certificate2Collection(certificate));
        Assert.Equal(2, client.ClientCertificates.Count);
        Assert.Equal("GET /c||", (await client.GetAsync(server.Url + "c")).Msg);
    }

    [Theory]
    [MemberData(nameof(Clients))]
    public async Task Http_DownloadToBytesFileAndStream(string name)
    {
        // 100000 bytes cycling through 0..255, so any truncation or reordering shows. The same URL
        // is then fetched into memory, into a file and into a caller's stream.
        var payload = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();
        using var server = new TestHttpServer(c => c.Response.OutputStream.WriteAsync(payload).AsTask());
        using var client = Create(name);
        var (result, bytes) = await client.DownloadAsync(server.Url + "f.bin");
        Assert.Equal(HttpStatusCode.OK, result.Status);
        Assert.Equal(payload, bytes);
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
        Assert.Equal(HttpStatusCode.OK, (await client.DownloadSaveAsync(server.Url + "f.bin", file)).Status);
        Assert.Equal(payload, File.ReadAllBytes(file));
        File.Delete(file);
        using var saved = new MemoryStream();
        await client.DownloadSaveAsync(server.Url + "f.bin", saved);
        Assert.Equal(payload, saved.ToArray());
    }

    [Theory]
    [MemberData(nameof(Clients))]
    public async Task Http_UploadSendsEveryFieldAndFile(string name)
    {
        // The handler parses the multipart body itself. It takes the boundary from Content-Type,
        // splits on "--" plus the boundary, keeps parts that contain a header/body break, pulls
        // the name out of each part's headers and trims the trailing CRLF from each value. It
        // replies with name=value pairs in arrival order.
        using var server = new TestHttpServer(async c =>
        {
            var type = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(c.Request.ContentType);
            var boundary = type.Parameters.Single(p => p.Name == "boundary").Value.Trim('"');
            var body = Encoding.UTF8.GetString(await new StreamContent(c.Request.InputStream).ReadAsByteArrayAsync());
            var parts = body.Split("--" + boundary).Where(p => p.Contains("\r\n\r\n")).Select(p =>
            {
                var split = p.IndexOf("\r\n\r\n");
                var head = p[..split];
                var name = System.Text.RegularExpressions.Regex.Match(head, "name=\"?([^\";\r]+)").Groups[1].Value;
                return name + "=" + p[(split + 4)..].TrimEnd('\r', '\n');
            });
            await TestHttpServer.Write(c, type.MediaType + " " + string.Join("&", parts));
        });
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        File.WriteAllText(file, "file body");
        using var client = Create(name);
        // Form fields come first, then files in the order added. AddFile reads from a path, and
        // Add takes a file name and an async byte factory. The temp file is removed only after
        // UploadAsync completes.
        var result = await client.UploadAsync(server.Url + "up", new Dictionary<string, string> { ["title"] = "t1" },
            files => files.AddFile("doc", file).Add("raw", "raw.bin", () => Task.FromResult(Encoding.ASCII.GetBytes("raw body"))));
        File.Delete(file);
        Assert.Equal("multipart/form-data title=t1&doc=file body&raw=raw body", result.Msg);
    }

    [Fact]
    public async Task Http_HelperGivesAReadyClient()
    {
        using var server = EchoServer();
        // GetHttpClient needs no setup to reach the echo server, and the one user agent drawn must
        // be non-empty.
        using var client = HttpHelper.GetHttpClient();
        Assert.Equal("GET /x||", (await client.GetAsync(server.Url + "x")).Msg);
        Assert.False(string.IsNullOrEmpty(HttpHelper.GetNormalRandomUserAgent()));
    }

    [Fact]
    public async Task IpLookup_AgainstTheStandIn()
    {
        var port = TestHttpServer.FreePort();
        // Walks up from the output directory until it finds a folder containing stubs. It then
        // starts the python3 lookup script with a table file and a free port; reading "ready" from
        // its output waits until the script is listening.
        var stubs = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(stubs, "stubs"))) stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
        using var service = Process.Start(new ProcessStartInfo("python3")
        {
            ArgumentList = { Path.Combine(stubs, "stubs", "ip-api"), Path.Combine(AppContext.BaseDirectory, "ip-table.txt"), port.ToString() },
            RedirectStandardOutput = true,
        });
        try
        {
            Assert.Equal("ready", await service.StandardOutput.ReadLineAsync());
            // Points the helper at the local script through a static property.
            IPAddressHelper.IpApiUrl = $"http://127.0.0.1:{port}/json/";
            Assert.Equal("China Guangdong Shenzhen", await IPAddressHelper.GetAddressFromIpAsync("203.0.113.7"));
            var data = await IPAddressHelper.GetAddressDataFromIPAsync("203.0.113.7");
            Assert.Equal((22.5431m, "Asia/Shanghai", "Test ISP"), (data.Latitude, data.Timezone, data.Isp));
            // An address missing from the table gives an empty string, and text that is not an
            // address gives null data instead of an exception.
            Assert.Equal("", await IPAddressHelper.GetAddressFromIpAsync("198.51.100.1"));
            Assert.Null(await IPAddressHelper.GetAddressDataFromIPAsync("not-an-ip"));
            Assert.Equal(("127.0.0.1", "Loopland Loopback Localhost"), await IPAddressHelper.GetServiceIPAsync());
        }
        finally
        {
            service.Kill();
        }
    }

    [Fact]
    public async Task Ftp_ConnectUploadListDownloadAndRefuseAWrongPassword()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var port = TestHttpServer.FreePort();
        // Serves a fresh temporary directory with write access (-w) for one user. The probe below
        // retries the port up to 100 times, 100 ms apart, about ten seconds in all, until the
        // server accepts.
        using var server = Process.Start(new ProcessStartInfo("/usr/bin/python3")
        {
            ArgumentList = { "-m", "pyftpdlib", "-i", "127.0.0.1", "-p", port.ToString(), "-u", "user", "-P", "secret", "-d", dir, "-w" },
            RedirectStandardError = true,
        });
        try
        {
            using var probe = new TcpClient();
            for (var i = 0; i < 100 && !probe.Connected; i++)
            {
                try { await probe.ConnectAsync(IPAddress.Loopback, port); } catch { await Task.Delay(100); }
            }
            using var client = FtpClientHelper.GetClient("127.0.0.1", "user", "secret", port);
            client.Connect();
            Assert.Equal(FluentFTP.FtpStatus.Success, client.UploadBytes(Encoding.UTF8.GetBytes("ftp body"), "/a.txt"));
            Assert.Contains(client.GetListing("/"), x => x.Name == "a.txt");
            Assert.True(client.DownloadBytes(out var bytes, "/a.txt"));
            Assert.Equal("ftp body", Encoding.UTF8.GetString(bytes));
            client.Disconnect();

            // The NetworkCredential overload with the wrong password must make Connect throw.
            using var wrong = FtpClientHelper.GetClient("127.0.0.1", new NetworkCredential("user", "wrong"), port);
            Assert.ThrowsAny<Exception>(() => wrong.Connect());
        }
        finally
        {
            // The server is killed before its directory is deleted, whether or not the assertions
            // pass.
            server.Kill();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Links_HtmlTags()
    {
        // A bare "#" becomes an inert javascript:void link, and a root is joined with the path as
        // given.
        Assert.Equal("javascript:void(0);", LinkHelper.GetLinkUrl("#"));
        Assert.Equal("/root/a", LinkHelper.GetLinkUrl("/root", "/a"));
        // Ampersands are escaped in both href and text. The expected string fixes the exact
        // spacing, including the double space before title, so any change to attribute layout
        // fails here.
        Assert.Equal("<a href=\"/a?x=1&amp;y=2\" target=\"_blank\"  title=\"t\">A&amp;B</a>", LinkHelper.GetLink("A&B", "/a?x=1&y=2", Enums.Target._blank, tips: "t"));
        Assert.Contains("src=\"a.png\"", LinkHelper.GetImage("a.png"));
        // A second image adds an onMouseOver that swaps src, and width and height appear as
        // arguments to a DrawImage(this,10,20) call.
        Assert.Contains("onMouseOver=\"javascript:this.src='b.png';\"", LinkHelper.GetImage("a.png", "b.png"));
        Assert.Contains("DrawImage(this,10,20)", LinkHelper.GetImage("a.png", width: 10, height: 20));
    }
}
