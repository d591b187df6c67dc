using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using static Clarity.Framework.Helper.HttpHelper;

namespace Clarity.Framework.Helper
{
	/// <summary>
	/// HTTP 请求接口
	/// </summary>
	public abstract class IHttpRequest : Disposable
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public IHttpRequest() { }
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="webProxy">公开代理的统一资源标识符（URI）和凭据</param>
		public IHttpRequest(IWebProxy webProxy) => WebProxy = webProxy;

		/// <summary>
		/// 设置编码
		/// </summary>
		public IHttpRequest SetEncoding(Encoding encoding)
		{
			// Null is stored as given and replaces the DefaultEncoding set at construction. This
			// setter does not reset the client.
			Encoding = encoding;
			// This returns the same instance so settings can be chained, for example
			// SetEncoding(...).SetTimeOut(10).
			return this;
		}

		/// <summary>
		/// 编码
		/// </summary>
		public Encoding Encoding { get; set; } = DefaultEncoding;

		/// <summary>
		/// 设置 Cookie
		/// </summary>
		public IHttpRequest SetCookie(CookieContainer cookieContainer)
		{
			// This replaces the whole container, and cookies added earlier through the other
			// overloads are dropped from this object. Null is stored as given, and the next
			// single-cookie SetCookie call creates a new empty container.
			Cookies = cookieContainer;
			UnscopedCookies.Clear();
			// This does not call ResetClient, unlike the proxy and certificate setters.
			return this;
		}
		/// <summary>
		/// 设置 Cookie
		/// </summary>
		public IHttpRequest SetCookie(Cookie cookie)
		{
			// Cookies starts with an empty container, but both the setter and
			// SetCookie(CookieContainer) accept null. The container is recreated here so adding a
			// cookie still works after that.
			if (Cookies == null) { Cookies = new CookieContainer(); }
			// CookieContainer.Add(Cookie) takes the domain from the cookie itself, so the cookie
			// passed in must carry one.
			Cookies.Add(cookie);
			// This returns the same instance for chaining.
			return this;
		}
		/// <summary>
		/// 设置 Cookie
		/// </summary>
		public IHttpRequest SetCookie(Uri uri, Cookie cookie)
		{
			// The same null guard as in SetCookie(Cookie), since Cookies may have been set to
			// null.
			if (Cookies == null) { Cookies = new CookieContainer(); }
			// The uri supplies the scope for a cookie that has no domain of its own.
			Cookies.Add(uri, cookie);
			// This returns the same instance for chaining.
			return this;
		}
		/// <summary>
		/// 设置 Cookie
		/// </summary>
		/// <param name="key">键</param>
		/// <param name="value">值</param>
		public IHttpRequest SetCookie(string key, string value)
		{
			// The container is created even when the key turns out to be empty, so after this call
			// Cookies is never null.
			if (Cookies == null) { Cookies = new CookieContainer(); }
			// A null or empty key is skipped without error, and the call still returns this. For
			// example, SetCookie("", "x") adds nothing.
			if ((key?.Length ?? 0) > 0)
			{
				// A null value is stored as an empty string, so SetCookie("id", null) adds a
				// cookie named id with an empty value. No uri is given here, so the cookie is
				// kept aside and each request adds it to Cookies for its own url.
				UnscopedCookies.Add(new Cookie(key, value ?? string.Empty));
			}
			// This returns the same instance, so cookie calls can be chained with other setters.
			return this;
		}
		/// <summary>
		/// Cookies set by name and value, which have no domain until a request gives them its url.
		/// </summary>
		protected CookieCollection UnscopedCookies { get; } = new CookieCollection();
		/// <summary>
		/// Adds the cookies set by name and value to Cookies, scoped to the url about to be sent.
		/// </summary>
		protected void ScopeCookies(string url)
		{
			if (UnscopedCookies.Count > 0 && Uri.TryCreate(url, UriKind.Absolute, out var uri))
			{
				Cookies.Add(uri, UnscopedCookies);
			}
		}
		/// <summary>
		/// Cookies 容器
		/// </summary>
		public CookieContainer Cookies { get; set; } = new CookieContainer();

		/// <summary>
		/// 设置超时
		/// </summary>
		/// <param name="timeOut">超时值(秒)</param>
		public IHttpRequest SetTimeOut(int timeOut)
		{
			// The value is in seconds and is stored without range checks. Zero or negative numbers
			// are kept as they are, and the default is 5. For example, SetTimeOut(30) means thirty
			// seconds, not milliseconds.
			TimeOut = timeOut;
			// Unlike the proxy and certificate setters, this does not reset the client. Applying
			// the new value is left to the sending code.
			return this;
		}
		/// <summary>
		/// 超时值（秒）
		/// </summary>
		public int TimeOut { get; set; } = 5;

		/// <summary>
		/// 设置代理
		/// </summary>
		/// <param name="webProxy">公开代理的统一资源标识符（URI）和凭据</param>
		public IHttpRequest SetWebProxy(IWebProxy webProxy)
		{
			// Changing the proxy first calls ResetClient, so the abstract client is rebuilt and
			// picks up the new proxy. Encoding, cookies and timeout do not trigger a reset.
			ResetClient();
			// Null is accepted and stored as is. The default is also null, meaning no explicit
			// proxy is set on this object.
			WebProxy = webProxy;
			return this;
		}
		/// <summary>
		/// 设置代理
		/// </summary>
		/// <param name="host">主机名</param>
		/// <param name="port">端口号</param>
		public IHttpRequest SetWebProxy(string host, int port) => SetWebProxy(new WebProxy(host ?? string.Empty, port));
		/// <summary>
		/// 设置代理
		/// </summary>
		/// <param name="address">公开代理的 System.Uri 实例</param>
		/// <param name="bypassOnLocal">对本地 Intranet 地址绕过代理服务器</param>
		/// <param name="bypassList">包含 Internet 地址表达式的字符串数组,当发出请求时，要绕过的 Internet 资源</param>
		/// <param name="credentials">验证代理服务器凭据</param>
		public IHttpRequest SetWebProxy(string address, bool bypassOnLocal = false, string[] bypassList = null, ICredentials credentials = null)
			=> SetWebProxy(new WebProxy(address ?? string.Empty, bypassOnLocal, bypassList, credentials));
		/// <summary>
		/// 代理
		/// </summary>
		public IWebProxy WebProxy { get; protected set; } = null;

		/// <summary>
		/// 设置客户端证书
		/// </summary>
		/// <param name="clientCertificate">用于 SSL 连接的身份验证的客户端证书</param>
		public IHttpRequest SetClientCertificates(X509Certificate2Collection clientCertificate)
		{
			// The certificate set is part of the client setup, so every certificate change starts
			// with ResetClient. This keeps the next request from going out with the old
			// certificate set.
			ResetClient();
			// The collection is stored as given, and later AddClientCertificate or
			// AddClientCertificates calls append to that same collection. Passing null clears it,
			// and the next add then starts a fresh one.
			ClientCertificates = clientCertificate;
			return this;
		}
		/// <summary>
		/// 添加客户端证书
		/// </summary>
		/// <param name="clientCertificate">用于 SSL 连接的身份验证的客户端证书</param>
		public IHttpRequest AddClientCertificate(X509Certificate2 clientCertificate)
		{
			// ClientCertificates starts as null, unlike Cookies, so the collection is created on
			// first use. This lets adds work without an earlier SetClientCertificates.
			if (ClientCertificates == null) { ClientCertificates = new X509Certificate2Collection(); }
			// The new certificate is appended to any already held. Use SetClientCertificates to
			// replace the whole set instead.
			ClientCertificates.Add(clientCertificate);
			// Each single add resets the client. Adding several certificates one by one therefore
			// resets once per call, while AddClientCertificates adds them all with one reset.
			return SetClientCertificates(ClientCertificates);
		}
		/// <summary>
		/// 添加客户端证书
		/// </summary>
		/// <param name="clientCertificates">用于 SSL 连接的身份验证的一集客户端证书</param>
		public IHttpRequest AddClientCertificates(X509Certificate2Collection clientCertificates)
		{
			// The same lazy creation as in AddClientCertificate, because the property may still be
			// null or may have been set to null.
			if (ClientCertificates == null) { ClientCertificates = new X509Certificate2Collection(); }
			// Every certificate in the given collection is appended after those already held.
			ClientCertificates.AddRange(clientCertificates);
			// One reset covers the whole batch.
			return SetClientCertificates(ClientCertificates);
		}
		/// <summary>
		/// 客户端证书
		/// </summary>
		public X509Certificate2Collection ClientCertificates { get; protected set; } = null;


		#region HTTP 请求
		/// <summary>
		/// GET 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> GetAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await GetAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// GET 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> GetAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Get, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// GET 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> GetAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Get, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// GET 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> GetAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Get, url, bodyParam, header, cancellationToken);

		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<(HttpResult, byte[])> DownloadAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadAsync(HttpMethod.Get, url, (string)null, header, cancellationToken);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<(HttpResult, byte[])> DownloadAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadAsync(HttpMethod.Get, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<(HttpResult, byte[])> DownloadAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadAsync(HttpMethod.Get, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<(HttpResult, byte[])> DownloadAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadAsync(HttpMethod.Get, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadAsync(method, url, (string)null, header, cancellationToken);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<(HttpResult, byte[])> DownloadAsync(HttpMethod method, string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);

		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, (string)null, filePath, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, string bodyParam, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, bodyParam, filePath, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, byte[] bodyParam, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, bodyParam, filePath, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, Dictionary<string, string> bodyParam, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, bodyParam, filePath, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(method, url, (string)null, filePath, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, string bodyParam, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, byte[] bodyParam, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="filePath">文件保存路径</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, Dictionary<string, string> bodyParam, string filePath, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);

		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, (string)null, saveStream, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, string bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, bodyParam, saveStream, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, byte[] bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, bodyParam, saveStream, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(string url, Dictionary<string, string> bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(HttpMethod.Get, url, bodyParam, saveStream, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DownloadSaveAsync(method, url, (string)null, saveStream, header, cancellationToken);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, string bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, byte[] bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// 下载并保存
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="saveStream">要保存的流</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> DownloadSaveAsync(HttpMethod method, string url, Dictionary<string, string> bodyParam, Stream saveStream, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);

		/// <summary>
		/// DELETE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DeleteAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await DeleteAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// DELETE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DeleteAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Delete, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// DELETE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DeleteAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Delete, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// DELETE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> DeleteAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Delete, url, bodyParam, header, cancellationToken);

		/// <summary>
		/// HEAD 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> HeadAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await HeadAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// HEAD 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> HeadAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Head, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// HEAD 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> HeadAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Head, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// HEAD 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> HeadAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Head, url, bodyParam, header, cancellationToken);

		/// <summary>
		/// OPTIONS 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> OptionsAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Options, url, (string)null, header, cancellationToken);

		/// <summary>
		/// PATCH 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PatchAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await PatchAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// PATCH 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PatchAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(new HttpMethod("PATCH"), url, bodyParam, header, cancellationToken);
		/// <summary>
		/// PATCH 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PatchAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(new HttpMethod("PATCH"), url, bodyParam, header, cancellationToken);
		/// <summary>
		/// PATCH 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PatchAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(new HttpMethod("PATCH"), url, bodyParam, header, cancellationToken);

		/// <summary>
		/// POST 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PostAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await PostAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// POST 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PostAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Post, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// POST 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PostAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Post, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// POST 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PostAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Post, url, bodyParam, header, cancellationToken);

		/// <summary>
		/// PUT 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PutAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await PutAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// PUT 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PutAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Put, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// PUT 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PutAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Put, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// PUT 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> PutAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Put, url, bodyParam, header, cancellationToken);

		/// <summary>
		/// HTTP 请求
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> RequestAsync(HttpMethod method, string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(method, url, (string)null, header, cancellationToken);
		/// <summary>
		/// HTTP 请求
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> RequestAsync(HttpMethod method, string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// HTTP 请求
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> RequestAsync(HttpMethod method, string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// HTTP 请求
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> RequestAsync(HttpMethod method, string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);

		/// <summary>
		/// TRACE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> TraceAsync(string url, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await TraceAsync(url, (string)null, header, cancellationToken);
		/// <summary>
		/// TRACE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> TraceAsync(string url, string bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Trace, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// TRACE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> TraceAsync(string url, Dictionary<string, string> bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Trace, url, bodyParam, header, cancellationToken);
		/// <summary>
		/// TRACE 请求
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> TraceAsync(string url, byte[] bodyParam, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await RequestAsync(HttpMethod.Trace, url, bodyParam, header, cancellationToken);

		/// <summary>
		/// POST 上传
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> UploadAsync(string url, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await UploadAsync(HttpMethod.Post, url, (string)null, fileParamsAction, header, cancellationToken);
		/// <summary>
		/// POST 上传
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> UploadAsync(string url, string bodyParam, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await UploadAsync(HttpMethod.Post, url, bodyParam, fileParamsAction, header, cancellationToken);
		/// <summary>
		/// POST 上传
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> UploadAsync(string url, Dictionary<string, string> bodyParam, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await UploadAsync(HttpMethod.Post, url, bodyParam, fileParamsAction, header, cancellationToken);
		/// <summary>
		/// POST 上传
		/// </summary>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> UploadAsync(string url, byte[] bodyParam, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await UploadAsync(HttpMethod.Post, url, bodyParam, fileParamsAction, header, cancellationToken);
		/// <summary>
		/// HTTP 上传
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public virtual async Task<HttpResult> UploadAsync(HttpMethod method, string url, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null) => await UploadAsync(method, url, (string)null, fileParamsAction, header, cancellationToken);
		/// <summary>
		/// HTTP 上传
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> UploadAsync(HttpMethod method, string url, string bodyParam, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// HTTP 上传
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> UploadAsync(HttpMethod method, string url, Dictionary<string, string> bodyParam, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		/// <summary>
		/// HTTP 上传
		/// </summary>
		/// <param name="method">HTTP 方法</param>
		/// <param name="url">URL 地址</param>
		/// <param name="bodyParam">请求正文信息</param>
		/// <param name="fileParamsAction">上传文件参数</param>
		/// <param name="header">请求头信息</param>
		/// <param name="cancellationToken">用于取消操作的通知传播的取消令牌</param>
		public abstract Task<HttpResult> UploadAsync(HttpMethod method, string url, byte[] bodyParam, Action<HttpRequestFileParamCollection> fileParamsAction, Action<Dictionary<string, string>> header = null, CancellationToken? cancellationToken = null);
		#endregion

		/// <summary>
		/// 重置客户端
		/// </summary>
		public abstract IHttpRequest ResetClient();
	}
}
