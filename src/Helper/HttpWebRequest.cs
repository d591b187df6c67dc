/*
 * Carries out the HTTP helper's request, upload and download operations on the legacy
 * System.Net.HttpWebRequest. Each overload wraps its body in an HttpContent and calls the instance
 * RequestAsync. That method builds a fresh client with the instance's proxy and certificates, then
 * passes it and the shared cookie container to the static RequestAsync. The static method sets the
 * method, timeout and headers, writes the body and reads the response. An overload-specific
 * callback then decodes text, buffers bytes or copies the body to a file or stream. Exceptions
 * raised while sending or reading are reported as a BadRequest result.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Clarity.Framework.Extensions;
#pragma warning disable SYSLIB0014 // HttpWebRequest 已过时

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Http请求
    /// </summary>
    public class HttpWebRequest : IHttpRequest
    {
        /// <summary>
        /// Http请求
        /// </summary>
        [Obsolete("WebRequest, HttpWebRequest, ServicePoint, and WebClient are obsolete. Use HttpClient instead. Settings on ServicePointManager no longer affect SslStream or HttpClient.")]
        static HttpWebRequest()
        {
            //设置指定的ServicePointManager.SecurityProtocol枚袄
            HttpHelper.SetSecurityProtocol();
            // Raises the process-wide per-host connection limit. The static constructor runs once,
            // before the type is first used, so every instance shares these ServicePointManager
            // settings.
            ServicePointManager.DefaultConnectionLimit = 1000;
        }
        
        /// <summary>
        /// Http请求
        /// </summary>
        public HttpWebRequest()
        {
        }
        /// <summary>
        /// Http请求
        /// </summary>
        public HttpWebRequest(IWebProxy webProxy) 
            : base(webProxy)
        {
        }

        /// <summary>
        /// 重置会话
        /// </summary>
        /// <returns></returns>
        public override IHttpRequest ResetClient()
        {
            // Restores session defaults: the timeout is in seconds (5 becomes 5000 ms in the
            // static RequestAsync), the default encoding is used, no proxy or client certificates
            // are set, and a new empty cookie container drops cookies gathered by earlier
            // requests.
            TimeOut = 5;
            Encoding = HttpHelper.DefaultEncoding;
            WebProxy = null;
            ClientCertificates = null;
            SetCookie(new CookieContainer());
            return this;
        }

        /// <summary>
        /// 获取一个微软官方HttpWebRequest请求的对象
        /// </summary>
        /// <param name="url"></param>
        /// <param name="webProxy"></param>
        /// <param name="clientCertificates"></param>
        [Obsolete("WebRequest, HttpWebRequest, ServicePoint, and WebClient are obsolete. Use HttpClient instead. Settings on ServicePointManager no longer affect SslStream or HttpClient.")]
        private static System.Net.HttpWebRequest GetHttpClient(string url, IWebProxy webProxy, X509Certificate2Collection? clientCertificates)
        {
            // A new client is created for every call, because an HttpWebRequest object serves only
            // one response. This runs as an argument before the static RequestAsync's try block. A
            // url that cannot be turned into a request therefore throws to the caller instead of
            // coming back as a BadRequest result.
            System.Net.HttpWebRequest client = (System.Net.HttpWebRequest)WebRequest.Create(new Uri(url, UriKind.RelativeOrAbsolute));
            client.ProtocolVersion = HttpVersion.Version11;
            // Each request gets a User-Agent chosen by HttpHelper. Keep-alive is off, so the
            // connection is closed after each response; the static RequestAsync sets this again.
            client.UserAgent = HttpHelper.GetNormalRandomUserAgent();
            client.KeepAlive = false;
            client.Proxy = webProxy;
            // Client certificates are optional. With none configured, the client offers no
            // certificate during the TLS handshake.
            if (clientCertificates != null)
            {
                client.ClientCertificates.AddRange(clientCertificates);
            }
            return client;
        }

        /// <summary>
        /// 异步请求
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="content">Http请求内宄</param>
        /// <param name="callBack">下载类型的请求回调</param>
        /// <param name="header">设置请求头信怄[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public async Task<HttpResult> RequestAsync(HttpMethod method
            , string url
            , HttpContent content
            , Func<HttpResult, HttpWebResponse, Task> callBack
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            // The container is created lazily, so the static method always receives one. All
            // requests made through this instance then share the same cookies.
            Cookies ??= new CookieContainer();
            ScopeCookies(url);
            // The proxy and certificates are read at call time. A change made through ResetClient
            // or the setters therefore applies to the next request.
            return await RequestAsync(GetHttpClient(url, this.WebProxy, this.ClientCertificates)
                , method
                , url
                , content
                , callBack
                , Encoding
                , TimeOut
                , header
                , Cookies
                , cancellationToken);
        }

        /// <summary>
        /// 异步请求
        /// </summary>
        /// <param name="client"></param>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="content">Http请求内宄</param>
        /// <param name="callBack">下载类型的请求回调</param>
        /// <param name="encoding">编码格式</param>
        /// <param name="timeOut">超时时间</param>
        /// <param name="header">设置请求头信怄</param>
        /// <param name="cookieContainer">Cookie容器</param>
        /// <param name="cancellationToken">取消Token</param>
        private static async Task<HttpResult> RequestAsync(System.Net.HttpWebRequest client,
            HttpMethod method, 
            string url, 
            HttpContent? content, 
            Func<HttpResult, HttpWebResponse, Task>? callBack, 
            Encoding encoding, 
            int timeOut, 
            Action<Dictionary<string, string>>? header, 
            CookieContainer? cookieContainer, 
            CancellationToken? cancellationToken)
        {
            // The result reuses the caller's cookie container, so cookies set by the server stay
            // in the container the instance keeps for later requests. A new container is created
            // only when none is passed. The result starts with status OK and an empty Msg.
            HttpResult result = new HttpResult() { Cookie = cookieContainer ?? new CookieContainer() };
            try
            {
                // timeOut is taken as seconds and client.Timeout as milliseconds. For example, 5
                // becomes 5000 ms. Zero or a negative value falls back to 100 seconds.
                if (timeOut > 0)
                {
                    client.Timeout = timeOut * 1000;
                }
                else
                {
                    client.Timeout = 100 * 1000;
                }
                // The URI is parsed up front so response cookies can be filed under it once the
                // response arrives.
                Uri uri = new Uri(url, UriKind.RelativeOrAbsolute);
                // A null HttpMethod falls back to GET.
                client.Method = method?.Method ?? "GET";
                client.Accept = "*/*";
                client.KeepAlive = false;
                // Accept-Charset carries the WebName of the configured encoding, for example utf-8
                // for UTF-8.
                client.Headers.Add("Accept-Charset", new StringWithQualityHeaderValue(encoding.WebName).Value);
                client.Headers.Add("Accept-Encoding", new StringWithQualityHeaderValue(encoding.WebName).Value);
                // With the container attached, the client sends stored cookies that match this URL
                // and records cookies from the response.
                client.CookieContainer = result.Cookie;
                // The caller fills a fresh dictionary. Blank keys are skipped. An existing header
                // with the same name is removed first, because WebHeaderCollection.Add would
                // otherwise append the new value to the old one with a comma.
                if (header != null)
                {
                    Dictionary<string, string> headerData = new Dictionary<string, string>();
                    header.Invoke(headerData);
                    foreach (var li in headerData)
                    {
                        if (!string.IsNullOrWhiteSpace(li.Key))
                        {
                            if (client.Headers.AllKeys.Contains(li.Key))
                            {
                                client.Headers.Remove(li.Key);
                            }
                            client.Headers.Add(li.Key, li.Value);
                        }
                    }
                }
                // A null content sends no body at all.
                if (content != null)
                {
                    // The public overloads always set a type. Content that arrives here without
                    // one gets the form content type from HttpHelper.
                    if (content.Headers.ContentType == null)
                    {
                        content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
                    }
                    client.ContentType = content.Headers.ContentType.ToString();
                    // The length is computed by the HttpContent, and the request stream is opened
                    // only for a positive length. A null bodyParam therefore becomes zero bytes,
                    // or an empty string or form, and nothing is written.
                    if ((content.Headers.ContentLength ?? 0) > 0)
                    {
                        // GetRequestStream has to come after Method, ContentType and the headers
                        // are set, because HttpWebRequest rejects those changes once the request
                        // has started.
                        using (var myRequestStream = client.GetRequestStream())
                        {
                            await content.CopyToAsync(myRequestStream);
                            myRequestStream.Close();
                        }
                    }
                }

                //获取响应类容
                using (HttpWebResponse response = (HttpWebResponse)client.GetResponse())
                {
                    // GetResponse throws a WebException for error status codes. Those responses
                    // therefore end in the catch block as BadRequest, and only successful statuses
                    // are recorded here.
                    result.Status = response.StatusCode;
                    // The callback runs while the response is still open. This matters because
                    // every callback reads the response stream, and the stream is released when
                    // the using block ends.
                    if (callBack != null)
                    {
                        await callBack.Invoke(result, response);
                    }
                    // Response cookies are added to the result's container under the request URI,
                    // so the caller's shared container holds them afterwards.
                    if (response.Cookies != null)
                    {
                        result.Cookie.Add(uri, response.Cookies);
                    }
                    if (response.Headers != null)
                    {
                        // Response headers are flattened into Head, one string per header name. A
                        // null name or value becomes an empty string.
                        foreach (var li in response.Headers.Keys)
                        {
                            result.Head[li?.ToString() ?? ""] = response.Headers[li?.ToString() ?? ""] ?? "";
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any exception, including a timeout, a network failure or an error status, is
                // reported as BadRequest with the exception text in Msg. The cookie container is
                // still returned.
                result.Status = HttpStatusCode.BadRequest;
                result.Msg = ee.Message;
            }
            return result;
        }

        /// <summary>
        /// 解咄Http请求的相应数捄
        /// </summary>
        /// <param name="response">Http响应对象</param>
        /// <param name="encoding">解咄方式</param>
        private static async Task<string> DecompressStream(HttpWebResponse response, Encoding encoding)
        {
            // Decoding is chosen by substring matches on Content-Encoding. A header containing
            // gzip is checked first, then deflate. Any other value, or no header, reads the stream
            // without decompression.
            if ((response.Headers["Content-Encoding"] ?? "").IndexOf("gzip") > -1)
            {
                // The decompressing stream wraps the response stream, and the StreamReader turns
                // the bytes into text using the caller's encoding.
                using (GZipStream stream = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress))
                {
                    using (StreamReader reader = new StreamReader(stream, encoding))
                    {
                        return await reader.ReadToEndAsync();
                    }
                }
            }
            else if ((response.Headers["Content-Encoding"] ?? "").IndexOf("deflate") > -1)
            {
                using (DeflateStream stream = new DeflateStream(response.GetResponseStream(), CompressionMode.Decompress))
                {
                    using (StreamReader reader = new StreamReader(stream, encoding))
                    {
                        return await reader.ReadToEndAsync();
                    }
                }
            }
            else
            {
                return response.GetResponseStream().ReadToEnd();
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Disposing()
        {
            // Cleanup is passed straight to the base implementation; this class releases nothing
            // of its own here.
            base.Disposing();
        }

        /// <summary>
        /// 字节下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> RequestAsync(HttpMethod method
            , string url
            , byte[]? bodyParam
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using ByteArrayContent content = new ByteArrayContent(bodyParam ?? new byte[0]);
            // The form content type replaces the default type set by ByteArrayContent, and the
            // static RequestAsync copies it into client.ContentType.
            content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
            // The callback fills Msg with the decoded response text, using the instance Encoding
            // as it stands when the response is read.
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    result.Msg = await DecompressStream(response, this.Encoding);
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 文本下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> RequestAsync(HttpMethod method
            , string url
            , string? bodyParam
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using StringContent content = new StringContent(bodyParam ?? string.Empty);
            // StringContent's own text/plain type is overwritten with the form type. A null
            // bodyParam becomes an empty string, so no request body is written.
            content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    result.Msg = await DecompressStream(response, this.Encoding);
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 字典下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> RequestAsync(HttpMethod method
            , string url
            , Dictionary<string, string> bodyParam
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using FormUrlEncodedContent content = new FormUrlEncodedContent(bodyParam ?? new Dictionary<string, string>());
            // FormUrlEncodedContent's own type is overwritten with HttpHelper's form type. A null
            // dictionary becomes an empty form of length zero, so the request is sent without a
            // body.
            content.Headers.ContentType = HttpHelper.ContentType.FormHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // On success Msg holds the decompressed response text. On failure it holds the
                    // exception message instead.
                    result.Msg = await DecompressStream(response, this.Encoding);
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="fileParamsAction">要上传的文件</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> UploadAsync(HttpMethod method
            , string url
            , string? bodyParam
            , Action<HttpRequestFileParamCollection>? fileParamsAction
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using MultipartFormDataContent content = new MultipartFormDataContent();
            // The whole string becomes one unnamed text part. A null string adds no part.
            if (bodyParam != null)
            {
                content.Add(new StringContent(bodyParam ?? string.Empty));
            }

            // The caller fills a fresh collection. Each file's byte source is awaited here, before
            // the request starts and outside the static RequestAsync's try block. A read failure,
            // such as AddFile with a missing path, therefore propagates to the caller.
            if (fileParamsAction != null)
            {
                HttpRequestFileParamCollection fileList = new HttpRequestFileParamCollection();
                fileParamsAction.Invoke(fileList);
                foreach (var li in fileList.GetFileParams())
                {
                    if (li.FileBytes != null)
                    {
                        // Each file becomes a part named by its key, with only the file name of
                        // Value as the filename. For example, dir/a.txt is sent as a.txt. A null
                        // byte result becomes an empty part.
                        content.Add(new ByteArrayContent(await li.FileBytes.Invoke() ?? new byte[0]), li.Key, Path.GetFileName(li.Value) ?? "");
                    }
                    else
                    {
                        // An entry without a byte source still produces an empty part, so the
                        // field name is sent anyway.
                        content.Add(new ByteArrayContent(new byte[0]), li.Key, Path.GetFileName(li.Value) ?? "");
                    }
                    
                }
            }

            // MultipartFormDataContent carries its own multipart/form-data type with a boundary.
            // The static RequestAsync therefore keeps that type and does not apply the form
            // default.
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    result.Msg = await DecompressStream(response, this.Encoding);
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="fileParamsAction">要上传的文件</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> UploadAsync(HttpMethod method
            , string url
            , Dictionary<string, string>? bodyParam
            , Action<HttpRequestFileParamCollection>? fileParamsAction
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using MultipartFormDataContent content = new MultipartFormDataContent();
            // Each pair becomes a text part named by its key. Values must not be null, because
            // StringContent rejects null, and that exception is thrown before any request is made.
            if (bodyParam != null)
            {
                foreach (var li in bodyParam)
                {
                    content.Add(new StringContent(li.Value), li.Key);
                }
            }

            if (fileParamsAction != null)
            {
                HttpRequestFileParamCollection fileList = new HttpRequestFileParamCollection();
                fileParamsAction.Invoke(fileList);
                foreach (var li in fileList.GetFileParams())
                {
                    if (li.FileBytes != null)
                    {
                        content.Add(new ByteArrayContent(await li.FileBytes.Invoke() ?? new byte[0]), li.Key, Path.GetFileName(li.Value) ?? "");
                    }
                    else
                    {
                        content.Add(new ByteArrayContent(new byte[0]), li.Key, Path.GetFileName(li.Value) ?? "");
                    }
                }
            }

            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    result.Msg = await DecompressStream(response, this.Encoding);
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="fileParamsAction">要上传的文件</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> UploadAsync(HttpMethod method
            , string url
            , byte[]? bodyParam
            , Action<HttpRequestFileParamCollection>? fileParamsAction
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using MultipartFormDataContent content = new MultipartFormDataContent();
            // The raw bytes go in as one unnamed part ahead of the file parts.
            if (bodyParam != null)
            {
                content.Add(new ByteArrayContent(bodyParam ?? new byte[0]));
            }

            if (fileParamsAction != null)
            {
                HttpRequestFileParamCollection fileList = new HttpRequestFileParamCollection();
                fileParamsAction.Invoke(fileList);
                // File parts are added in the order GetFileParams returns them, with the same
                // naming and empty-part rules as the other upload overloads.
                foreach (var li in fileList.GetFileParams())
                {
                    if (li.FileBytes != null)
                    {
                        content.Add(new ByteArrayContent(await li.FileBytes.Invoke() ?? new byte[0]), li.Key, Path.GetFileName(li.Value) ?? "");
                    }
                    else
                    {
                        content.Add(new ByteArrayContent(new byte[0]), li.Key, Path.GetFileName(li.Value) ?? "");
                    }
                }
            }

            // The response is decoded to text into Msg, as for the plain request overloads.
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    result.Msg = await DecompressStream(response, this.Encoding);
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 字节下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<(HttpResult, byte[]?)> DownloadAsync(HttpMethod method
            , string url
            , byte[]? bodyParam
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using ByteArrayContent content = new ByteArrayContent(bodyParam ?? new byte[0]);
            // Download overloads mark the body with HttpHelper's download content type instead of
            // the form type.
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            // bytes stays null if the request fails before a response is read. The caller then
            // receives a BadRequest result paired with null.
            byte[]? bytes = null;
            HttpResult result = await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // The whole response body is buffered in memory exactly as received. Unlike
                    // the text overloads, no gzip or deflate decoding is applied.
                    bytes = await response.GetResponseStream().ReadAllBytesAsync(cancellationToken);
                }
                , header
                , cancellationToken);

            // Msg stays empty on success because this callback does not set it; the body is
            // returned only in bytes.
            return (result, bytes);
        }

        /// <summary>
        /// 文本下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<(HttpResult, byte[]?)> DownloadAsync(HttpMethod method
            , string url
            , string? bodyParam
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using StringContent content = new StringContent(bodyParam ?? string.Empty);
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            byte[]? bytes = null;
            HttpResult result = await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // As with the byte overload, the raw body is read fully into memory before the
                    // response is released.
                    bytes = await response.GetResponseStream().ReadAllBytesAsync(cancellationToken);
                }
                , header
                , cancellationToken);

            return (result, bytes);
        }

        /// <summary>
        /// 字典下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<(HttpResult, byte[]?)> DownloadAsync(HttpMethod method
            , string url
            , Dictionary<string, string> bodyParam
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using FormUrlEncodedContent content = new FormUrlEncodedContent(bodyParam ?? new Dictionary<string, string>());
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            byte[]? bytes = null;
            HttpResult result = await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    var responseStream = response.GetResponseStream();
                    // The stream is read to its end inside the callback, while the response is
                    // still open.
                    bytes = await responseStream.ReadAllBytesAsync();
                }
                , header
                , cancellationToken);

            // The tuple pairs the status, headers and cookies with the buffered body, which is
            // null on failure.
            return (result, bytes);
        }

        /// <summary>
        /// 字节下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="filePath">下载保存的物理路径</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method
            , string url
            , byte[]? bodyParam
            , string filePath
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using ByteArrayContent content = new ByteArrayContent(bodyParam ?? new byte[0]);
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // The parent directory is created when it is missing. GetParent returns null
                    // for a root path, and in that case nothing is created here.
                    if (Directory.GetParent(filePath)?.Exists != true)
                    {
                        Directory.GetParent(filePath)?.Create();
                    }
                    // File.Create truncates an existing file, so downloading to the same path
                    // again overwrites it.
                    using (var fileStream = File.Create(filePath))
                    {
                        await response.GetResponseStream().CopyToAsync(fileStream);
                        fileStream.Close();
                    }
                    // On success Msg carries the saved path instead of the body text.
                    result.Msg = filePath;
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 文本下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="filePath">下载保存的物理路径</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method
            , string url
            , string? bodyParam
            , string filePath
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using StringContent content = new StringContent(bodyParam ?? string.Empty);
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // Here the parent is dereferenced with !, which assumes filePath has a parent
                    // directory. A root path would throw inside the callback and be reported as
                    // BadRequest.
                    if (Directory.GetParent(filePath)?.Exists != true)
                    {
                        Directory.GetParent(filePath)!.Create();
                    }
                    // The response body is streamed straight to disk without being buffered in
                    // memory or decompressed.
                    using (var fileStream = File.Create(filePath))
                    {
                        await response.GetResponseStream().CopyToAsync(fileStream);
                        fileStream.Close();
                    }
                    result.Msg = filePath;
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 字典下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="filePath">下载保存的物理路径</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method
            , string url
            , Dictionary<string, string> bodyParam
            , string filePath
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using FormUrlEncodedContent content = new FormUrlEncodedContent(bodyParam ?? new Dictionary<string, string>());
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // The parent directory is created first, because File.Create fails when the
                    // directory does not exist.
                    if (Directory.GetParent(filePath)?.Exists != true)
                    {
                        Directory.GetParent(filePath)!.Create();
                    }
                    using (var fileStream = File.Create(filePath))
                    {
                        await response.GetResponseStream().CopyToAsync(fileStream);
                        fileStream.Close();
                    }
                    // Msg is set only after the copy finishes, so a failed write leaves the
                    // exception message there instead.
                    result.Msg = filePath;
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 字节下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="saveStream">下载流保桄到的地斄</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method
            , string url
            , byte[]? bodyParam
            , Stream saveStream
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using ByteArrayContent content = new ByteArrayContent(bodyParam ?? new byte[0]);
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // The caller owns saveStream. It is written from its current position and left
                    // open. Msg is cleared because no text is kept.
                    await response.GetResponseStream().CopyToAsync(saveStream);
                    result.Msg = "";
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 文本下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="saveStream">下载流保桄到的地斄</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method
            , string url
            , string? bodyParam
            , Stream saveStream
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using StringContent content = new StringContent(bodyParam ?? string.Empty);
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // The raw response bytes are copied as received, with no decompression, and
                    // saveStream is not disposed.
                    await response.GetResponseStream().CopyToAsync(saveStream);
                    result.Msg = "";
                }
                , header
                , cancellationToken);
        }

        /// <summary>
        /// 字典下载数据
        /// </summary>
        /// <param name="method">Http请求方式</param>
        /// <param name="url">Http请求路径</param>
        /// <param name="bodyParam">Http请求内容</param>
        /// <param name="saveStream">下载流保桄到的地斄</param>
        /// <param name="header">设置请求头信息[如果想最大化防止被识别应该在其中设置User-Agent和请求来源Referer]</param>
        /// <param name="cancellationToken">取消Token</param>
        public override async Task<HttpResult> DownloadSaveAsync(HttpMethod method
            , string url
            , Dictionary<string, string> bodyParam
            , Stream saveStream
            , Action<Dictionary<string, string>>? header = null
            , CancellationToken? cancellationToken = default)
        {
            using FormUrlEncodedContent content = new FormUrlEncodedContent(bodyParam ?? new Dictionary<string, string>());
            content.Headers.ContentType = HttpHelper.ContentType.DownloadHeader;
            return await RequestAsync(method
                , url
                , content
                , async (result, response) =>
                {
                    // Copies the response body into the caller's stream. A null form dictionary
                    // sends an empty body, as in the other form overloads.
                    await response.GetResponseStream().CopyToAsync(saveStream);
                    result.Msg = "";
                }
                , header
                , cancellationToken);
        }
    }
}
