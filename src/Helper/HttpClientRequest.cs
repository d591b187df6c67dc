/*
 * Sends HTTP requests through a lazily built HttpClient and packs each outcome into an HttpResult,
 * catching failures during the send. Every public request, upload and download overload wraps its
 * body in an HttpContent and calls the instance RequestAsync. That method passes the shared cookie
 * container, encoding and timeout to the static RequestAsync, which builds the message and sends
 * it through HttpHandlerCustom. The open response then goes to a callback that decodes text with
 * DecompressStream, reads bytes, or copies to a file or stream. Proxy and certificates are read
 * only when the client is first built, so they take effect after ResetClient or Disposing clears
 * it.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Clarity.Framework.Helper;

///<inheritdoc />
public class HttpClientRequest : IHttpRequest
{
    #region 实体

    ///<summary>HttpClient</summary>
    private Lazy<HttpClient> _httpClient;

    #endregion 实体

    #region 构造方法

    public HttpClientRequest()
    {
    }

    ///<summary>实例化HttpRequestHelper</summary>
    public HttpClientRequest(IWebProxy webProxy) : base(webProxy)
    {
    }

    #endregion 构造方法

    #region 属性

    ///<inheritdoc cref="HttpClient" />
    private HttpClient HttpClient
    {
        get
        {
            // The lambda reads WebProxy and ClientCertificates when Value is first evaluated.
            // Later changes to those properties do not reach an already built client until
            // ResetClient or Disposing clears _httpClient.
            _httpClient ??= new Lazy<HttpClient>(() => GetHttpClient(WebProxy, ClientCertificates));
            return _httpClient.Value;
        }
        set
        {
            if (value != _httpClient.Value)
            {
                _httpClient?.Value?.Dispose();
            }

            // The given client is wrapped in a Lazy so the getter returns it as-is instead of
            // building one from the proxy and certificates.
            _httpClient = new Lazy<HttpClient>(() => value);
        }
    }

    #endregion 属性

    #region 函数

    ///<inheritdoc />
    public override IHttpRequest ResetClient()
    {
        // The timeout goes back to 5 seconds, which RequestAsync turns into a cancellation
        // deadline for each request.
        base.TimeOut = 5;
        Encoding = HttpHelper.DefaultEncoding;
        WebProxy = null;
        ClientCertificates = null;
        // Disposing and nulling the lazy client makes the next HttpClient access build a fresh one
        // without proxy or certificates, matching the cleared values above.
        _httpClient?.Value?.Dispose();
        _httpClient = null;
        // A new empty container drops every cookie collected from earlier responses.
        SetCookie(new CookieContainer());
        return this;
    }

    #region 异步请求

    ///<inheritdoc cref="HttpClient" />
    private static HttpClient GetHttpClient(IWebProxy webProxy, X509Certificate2Collection certificates)
    {
        // UseCookies is off, so the handler neither adds nor stores cookies; RequestAsync writes
        // the Cookie header and reads Set-Cookie itself. A non-empty certificate collection
        // switches to Manual, so the certificates added below are the ones offered.
        HttpClientHandler httpClientHandler = new()
        {
            ClientCertificateOptions = certificates is { Count: > 0 } ? ClientCertificateOption.Manual : ClientCertificateOption.Automatic,
            UseProxy = webProxy != null, Proxy = webProxy, UseCookies = false
        };
        if (certificates is { Count: > 0 })
        {
            httpClientHandler.ClientCertificates.AddRange(certificates);
        }

        // Requests pass through HttpHandlerCustom, which may resend a failed request before any
        // response reaches RequestAsync.
        HttpClient client = new(new HttpHandlerCustom(httpClientHandler));
        // The client-wide timeout is disabled, so the per-request cancellation token built in
        // RequestAsync is the only deadline.
        client.Timeout = Timeout.InfiniteTimeSpan;
        // The user agent is fetched once, when the client is built, so every request from this
        // client sends the same value until it is rebuilt.
        client.DefaultRequestHeaders.Add("user-agent", HttpHelper.GetNormalRandomUserAgent());
        client.DefaultRequestHeaders.Add("KeepAlive", "false");
        return client;
    }

    ///<inheritdoc cref="HttpClient" />
    public async Task<HttpResult> RequestAsync(HttpMethod method, string url, HttpContent content
        , Func<HttpResult, HttpResponseMessage, Task> callBack, Action<Dictionary<string, string>> header = null,
        CancellationToken? cancellationToken = null)
    {
        // The container must exist because the static method stores Set-Cookie replies into this
        // same object, which carries them over to later calls.
        Cookies ??= new CookieContainer();
        ScopeCookies(url);
        // Encoding, TimeOut and Cookies are read on each call, so changing them between calls
        // affects the next request without rebuilding the client.
        return await RequestAsync(HttpClient, method, url, content, callBack, Encoding, TimeOut, header
            , Cookies, cancellationToken);
    }

    ///<inheritdoc cref="HttpClient" />
    private static async Task<HttpResult> RequestAsync(HttpClient client, HttpMethod method, string url
        , HttpContent content, Func<HttpResult, HttpResponseMessage, Task> callBack, Encoding encoding
        , int timeOut, Action<Dictionary<string, string>> header, CookieContainer cookieContainer
        , CancellationToken? cancellationToken)
    {
        IEnumerable<string> returnCookie = default;
        HttpResult result = new();
        // result.Cookie is the passed container itself, so cookies stored below update the
        // instance state.
        result.Cookie = cookieContainer ?? new CookieContainer();
        try
        {
            using CancellationTokenSource ctsForTimeout = new();
            // The deadline covers the whole send, including the resends and one-second waits in
            // HttpHandlerCustom. For example, a TimeOut of 5 cancels after 5 seconds, while 0 or a
            // negative value falls back to 100 seconds.
            ctsForTimeout.CancelAfter(TimeSpan.FromSeconds(timeOut > 0 ? timeOut : 100));
            Uri uri = new(url, UriKind.RelativeOrAbsolute);
            using HttpRequestMessage requestMessage = new(method ?? HttpMethod.Get, uri);
            // The configured encoding's web name is advertised as the accepted charset.
            requestMessage.Headers.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
            requestMessage.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue(encoding.WebName));
            // Cookies for this URI are copied into a header by hand, because the handler has its
            // own cookie handling turned off. Only name and value are sent.
            if (result.Cookie is { Count: > 0 })
            {
                // Only cookies whose domain and path match the uri are taken; with two matches
                // named a and b the header reads "a=1; b=2".
                requestMessage.Headers.Add("Cookie", result.Cookie.GetCookies(uri).Cast<Cookie>()
                    .Select(x => $"{x.Name}={x.Value}").JoinToString("; "));
            }

            // The caller fills an empty dictionary, and each non-blank key replaces any header of
            // that name already on the message, such as the charset headers above.
            if (header != null)
            {
                Dictionary<string, string> headerData = [];
                header(headerData);
                foreach (KeyValuePair<string, string> li in headerData)
                {
                    // Blank keys are skipped because the header collection rejects empty names.
                    if (string.IsNullOrWhiteSpace(li.Key))
                    {
                        continue;
                    }

                    if (requestMessage.Headers.Contains(li.Key))
                    {
                        requestMessage.Headers.Remove(li.Key);
                    }

                    // Names that belong on content, such as Content-Type, are rejected by the
                    // request header collection, and the exception ends in the catch below as a
                    // BadRequest result.
                    requestMessage.Headers.Add(li.Key, li.Value);
                }
            }

            if (content != null)
            {
                // A missing content type falls back to the form header; the overloads in this
                // class set a type beforehand and multipart content carries its own, so this
                // applies only when content arrives here without one.
                content.Headers.ContentType ??= HttpHelper.ContentType.FormHeader;
                // Content is attached only when its length is known and above zero. For example, a
                // null byte array becomes [] with length 0, and the request goes out with no body.
                if (content.Headers.ContentLength > 0)
                {
                    requestMessage.Content = content;
                }
            }

            // When a caller token is given, it is linked with the timeout token so either one
            // cancels the send. The linked source is disposed when the request ends.
            using CancellationTokenSource? linked = cancellationToken == null ? null
                : CancellationTokenSource.CreateLinkedTokenSource(ctsForTimeout.Token, cancellationToken.Value);
            // The response stays open while the callback, cookies and headers are handled, so the
            // callback can still read the body. The callback runs for any status, so an error body
            // also ends up in Msg, the byte array or the saved file.
            using (HttpResponseMessage response = await client.SendAsync(requestMessage
                       , linked?.Token ?? ctsForTimeout.Token))
            {
                result.Status = response.StatusCode;
                if (callBack != null)
                {
                    await callBack(result, response);
                }

                //设置返回的Cookie
                if (response.Headers?.TryGetValues("Set-Cookie", out returnCookie) ?? false)
                {
                    if (returnCookie != null)
                    {
                        foreach (string cookie in returnCookie)
                        {
                            // Each Set-Cookie line is parsed against the request uri, which gives
                            // cookies without Domain or Path their defaults; a malformed line
                            // raises CookieException and turns the whole result into BadRequest
                            // after the body was already read.
                            result.Cookie.SetCookies(uri, cookie ?? "");
                        }
                    }
                }

                //获取Header
                if (response.Headers != null)
                {
                    foreach (KeyValuePair<string, IEnumerable<string>> li in response.Headers)
                    {
                        // Repeated values of one header are joined with spaces, so Vary lines
                        // "Accept" and "Origin" become "Accept Origin". Content headers such as
                        // Content-Type are not part of response.Headers and are not copied.
                        result.Head[li.Key] = li.Value?.JoinToString(" ") ?? "";
                    }
                }
            }
        }
        catch (Exception ee)
        {
            // Any failure, including a timeout, caller cancellation, an invalid url or an
            // exception from the callback, is reported as BadRequest with the exception message in
            // Msg, overwriting the status set above.
            result.Status = HttpStatusCode.BadRequest;
            result.Msg = ee.Message;
        }


        return result;
    }

    ///<summary>解压缩流数据</summary>
    private static async Task<string> DecompressStream(HttpResponseMessage response, Encoding encoding)
    {
        // Content-Encoding is compared in lower case, and gzip wins when both tokens appear. The
        // handler built in GetHttpClient leaves AutomaticDecompression at its default, so
        // compressed bodies arrive raw and are unwrapped here with the given encoding.
        if (response.Content.Headers.ContentEncoding.Select(x => x.ToLower()).Contains("gzip"))
        {
            await using GZipStream stream =
                new(await response.Content.ReadAsStreamAsync(), CompressionMode.Decompress);
            using StreamReader reader = new(stream, encoding);
            return await reader.ReadToEndAsync();
        }

        if (response.Content.Headers.ContentEncoding.Select(x => x.ToLower()).Contains("deflate"))
        {
            await using DeflateStream stream =
                new(await response.Content.ReadAsStreamAsync(), CompressionMode.Decompress);
            using StreamReader reader = new(stream, encoding);
            return await reader.ReadToEndAsync();
        }

        // Uncompressed bodies are decoded by the library from the response charset, falling back
        // to UTF-8, so the encoding argument is not used on this path.
        return await response.Content.ReadAsStringAsync();
    }

    #endregion 异步请求

    #region 通用扩展

    /// <inheritdoc />
    public override void Disposing()
    {
        // Clearing the field after disposal lets a later access build a new client instead of
        // reaching the disposed one.
        _httpClient?.Value?.Dispose();
        _httpClient = null;
        base.Disposing();
    }

    #endregion 通用扩展

    #region 请求数据

    /// <inheritdoc />
    public override async Task<HttpResult> RequestAsync(HttpMethod method, string url, byte[] bodyParam,
        Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using ByteArrayContent content = new(bodyParam ?? []);
        // The type is set here, so the fallback in the static RequestAsync never applies to this
        // overload.
        content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
        return await RequestAsync(method, url,
            content,
            async (result, response) =>
            {
                // The body is decoded with the instance Encoding and stored as text in Msg,
                // whatever the status code.
                result.Msg =
                    await DecompressStream(response, Encoding);
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> RequestAsync(HttpMethod method, string url, string bodyParam,
        Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using StringContent content = new(bodyParam ?? string.Empty);
        // StringContent would otherwise declare text/plain; the form header replaces that, while
        // the body bytes stay UTF-8.
        content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
        return await RequestAsync(method, url,
            content,
            async (result, response) =>
            {
                result.Msg =
                    await DecompressStream(response, Encoding);
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> RequestAsync(HttpMethod method, string url,
        Dictionary<string, string> bodyParam,
        Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using FormUrlEncodedContent content = new(bodyParam ?? new Dictionary<string, string>());
        // Pairs are URL-encoded into the body; a null or empty dictionary yields zero length, so
        // RequestAsync sends no body at all.
        content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
        return await RequestAsync(method, url,
            content,
            async (result, response) =>
            {
                result.Msg =
                    await DecompressStream(response, Encoding);
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> UploadAsync(HttpMethod method, string url, string bodyParam,
        Action<HttpRequestFileParamCollection>
            fileParamsAction, Action<Dictionary<string, string>> header = null,
        CancellationToken? cancellationToken = null)
    {
        using MultipartFormDataContent content = new();
        // The string becomes one unnamed part, and a null bodyParam adds no part at all.
        if (bodyParam != null)
        {
            content.Add(new StringContent(bodyParam ?? string.Empty));
        }

        if (fileParamsAction != null)
        {
            HttpRequestFileParamCollection fileList = new();
            // The collection is filled by the caller, and each FileBytes delegate is awaited here
            // before the request starts, so an exception it throws is not turned into a BadRequest
            // result.
            fileParamsAction(fileList);
            foreach (HttpRequestFileParam li in fileList.GetFileParams())
            {
                if (li.FileBytes != null)
                {
                    // The part name is Key and the file name is the last segment of Value, so
                    // "./dir/a.jpg" gives "a.jpg"; a null byte result becomes an empty part.
                    content.Add(new ByteArrayContent(await li.FileBytes() ?? []), li.Key,
                        Path.GetFileName(li.Value) ?? "");
                }
                else
                {
                    // Without a FileBytes delegate the file still appears in the form under the
                    // same names, with an empty body.
                    content.Add(new ByteArrayContent([]), li.Key,
                        Path.GetFileName(li.Value) ?? "");
                }
            }
        }

        // No content type is set, so the multipart content keeps its own form-data type with its
        // boundary.
        return await RequestAsync(method, url,
            content,
            async (result, response) =>
            {
                result.Msg =
                    await DecompressStream(response, Encoding);
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> UploadAsync(HttpMethod method, string url,
        Dictionary<string, string> bodyParam, Action<HttpRequestFileParamCollection>
            fileParamsAction,
        Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using MultipartFormDataContent content = new();
        if (bodyParam != null)
        {
            foreach (KeyValuePair<string, string> li in bodyParam)
            {
                // Each dictionary entry becomes a named text part, in enumeration order, ahead of
                // the file parts.
                content.Add(new StringContent(li.Value), li.Key);
            }
        }

        if (fileParamsAction != null)
        {
            HttpRequestFileParamCollection fileList = new();
            fileParamsAction(fileList);
            foreach (HttpRequestFileParam li in fileList.GetFileParams())
            {
                if (li.FileBytes != null)
                {
                    content.Add(new ByteArrayContent(await li.FileBytes() ?? []), li.Key,
                        Path.GetFileName(li.Value) ?? "");
                }
                else
                {
                    content.Add(new ByteArrayContent([]), li.Key,
                        Path.GetFileName(li.Value) ?? "");
                }
            }
        }

        return await RequestAsync(method, url,
            content,
            async (result, response) =>
            {
                result.Msg =
                    await DecompressStream(response, Encoding);
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> UploadAsync(HttpMethod method, string url, byte[] bodyParam,
        Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null,
        CancellationToken? cancellationToken = null)
    {
        using MultipartFormDataContent content = new();
        if (bodyParam != null)
        {
            // The raw bytes become one unnamed part without a file name.
            content.Add(new ByteArrayContent(bodyParam ?? []));
        }

        if (fileParamsAction != null)
        {
            HttpRequestFileParamCollection fileList = new();
            fileParamsAction(fileList);
            foreach (HttpRequestFileParam li in fileList.GetFileParams())
            {
                if (li.FileBytes != null)
                {
                    content.Add(new ByteArrayContent(await li.FileBytes() ?? []), li.Key,
                        Path.GetFileName(li.Value) ?? "");
                }
                else
                {
                    content.Add(new ByteArrayContent([]), li.Key,
                        Path.GetFileName(li.Value) ?? "");
                }
            }
        }

        return await RequestAsync(method, url,
            content,
            async (result, response) =>
            {
                result.Msg =
                    await DecompressStream(response, Encoding);
            }, header, cancellationToken);
    }

    #endregion 请求数据

    #region 下载数据

    /// <inheritdoc />
    public override async Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url, byte[] bodyParam,
        Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using ByteArrayContent content = new(bodyParam ?? []);
        // The download header goes on the outgoing body; the reply is read as raw bytes without
        // decompression.
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        byte[] bytes = null;
        HttpResult result = await RequestAsync(method, url,
            content,
            async (a, response) => { bytes = await response.Content.ReadAsByteArrayAsync(); }, header, cancellationToken);
        return (result, bytes);
    }

    /// <inheritdoc />
    public override async Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url, string bodyParam,
        Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using StringContent content = new(bodyParam ?? string.Empty);
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        byte[] bytes = null;
        HttpResult result = await RequestAsync(method, url, content,
            async (a, response) => { bytes = await response.Content.ReadAsByteArrayAsync(); }, header, cancellationToken);
        return (result, bytes);
    }

    /// <inheritdoc />
    public override async Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url,
        Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null,
        CancellationToken? cancellationToken = null)
    {
        using FormUrlEncodedContent content = new(bodyParam ?? new Dictionary<string, string>());
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        byte[] bytes = null;
        HttpResult result = await RequestAsync(method, url, content,
            async (a, response) => { bytes = await response.Content.ReadAsByteArrayAsync(); }, header, cancellationToken);
        return (result, bytes);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, byte[] bodyParam,
        string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using ByteArrayContent content = new(bodyParam ?? []);
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        return await RequestAsync(method, url, content,
            async (result, response) =>
            {
                // The parent folder is created when missing, and File.Create then truncates any
                // existing file at filePath.
                if (Directory.GetParent(filePath)?.Exists != true)
                {
                    Directory.GetParent(filePath)?.Create();
                }

                await using var fileStream = File.Create(filePath);
                // The response body is copied unchanged, so a gzip-encoded reply is saved still
                // compressed.
                await response.Content.CopyToAsync(fileStream);
                // Closing flushes the file before Msg reports the path; the await using then
                // disposes an already closed stream, which is allowed.
                fileStream.Close();
                // Msg holds the saved path instead of body text, even for an error status.
                result.Msg = filePath;
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, string bodyParam,
        string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using StringContent content = new(bodyParam ?? string.Empty);
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        return await RequestAsync(method, url, content,
            async (result, response) =>
            {
                if (Directory.GetParent(filePath)?.Exists != true)
                {
                    Directory.GetParent(filePath).Create();
                }

                await using var fileStream = File.Create(filePath);
                await response.Content.CopyToAsync(fileStream);
                fileStream.Close();
                result.Msg = filePath;
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url,
        Dictionary<string, string> bodyParam, string filePath, Action<Dictionary<string, string>> header = null,
        CancellationToken? cancellationToken = null)
    {
        using FormUrlEncodedContent content = new(bodyParam ?? new Dictionary<string, string>());
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        return await RequestAsync(method, url, content,
            async (result, response) =>
            {
                if (Directory.GetParent(filePath)?.Exists != true)
                {
                    Directory.GetParent(filePath).Create();
                }

                await using var fileStream = File.Create(filePath);
                await response.Content.CopyToAsync(fileStream);
                fileStream.Close();
                result.Msg = filePath;
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, byte[] bodyParam,
        Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using ByteArrayContent content = new(bodyParam ?? []);
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        return await RequestAsync(method, url, content,
            async (result, response) =>
            {
                // The caller's stream is written from its current position and is neither rewound
                // nor disposed.
                await response.Content.CopyToAsync(saveStream);
                // Msg is emptied because the body lives in saveStream.
                result.Msg = "";
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, string bodyParam,
        Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null)
    {
        using StringContent content = new(bodyParam ?? string.Empty);
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        return await RequestAsync(method, url, content,
            async (result, response) =>
            {
                await response.Content.CopyToAsync(saveStream);
                result.Msg = "";
            }, header, cancellationToken);
    }

    /// <inheritdoc />
    public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url,
        Dictionary<string, string> bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null,
        CancellationToken? cancellationToken = null)
    {
        using FormUrlEncodedContent content = new(bodyParam ?? new Dictionary<string, string>());
        content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
        return await RequestAsync(method, url, content,
            async (result, response) =>
            {
                await response.Content.CopyToAsync(saveStream);
                result.Msg = "";
            }, header, cancellationToken);
    }

    #endregion 下载数据

    #endregion 函数
}
