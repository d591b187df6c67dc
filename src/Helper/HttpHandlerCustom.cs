/*
 * Wraps the inner handler with a retry: a send whose status is not successful is repeated after a
 * one-second wait, for at most three sends, and the third response is returned whatever its
 * status.
 */
#region

using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Clarity.Framework.Helper;

///<summary>自定义Http客户端变量</summary>
public class HttpHandlerCustom : DelegatingHandler
{
    #region 函数

    ///<summary>实例化HttpHandlerCustom</summary>
    public HttpHandlerCustom(HttpMessageHandler innerHandler) : base(innerHandler)
    {
    }

    ///<inheritdoc />
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        for (int i = 0; i < 2; i++)
        {
            // A thrown exception, such as a connection failure, is not retried and leaves at once.
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);
            if (response.IsSuccessStatusCode)
            {
                return response;
            }

            // 等待1秒
            await Task.Delay(1000, cancellationToken);
        }

        // 最后一次尝试
        return await base.SendAsync(request, cancellationToken);
    }

    #endregion 函数
}
