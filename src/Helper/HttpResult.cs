using System.Net;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Http请求返回结果
    /// </summary>
    [Serializable]
    public class HttpResult
    {
        /// <summary>
        /// Http请求状袄
        /// </summary>
        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

        /// <summary>
        /// 接收Cookie
        /// </summary>
        public CookieContainer Cookie { get; set; }

        /// <summary>
        /// 服务器返回头信怄
        /// </summary>
        public Dictionary<string, string> Head { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Http请求响应数捄
        /// </summary>
        public string Msg { get; set; } = string.Empty;
    }
}
