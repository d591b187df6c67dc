/*
 * Serves HTTP on a loopback address, using a port found by briefly binding a TcpListener to port
 * 0. A background loop accepts each request and runs the handler on its own task. The response is
 * closed whether the handler succeeds or throws. Disposing closes the listener, and the pending
 * accept then fails, which ends the loop.
 */
using System.Net;
using System.Net.Sockets;

namespace Clarity.Framework.Tests;

/// <summary>
/// A small HTTP server on 127.0.0.1 and a free port, answering each request with the handler.
/// </summary>
public sealed class TestHttpServer : IDisposable
{
    private readonly HttpListener _listener = new();

    public string Url { get; }

    public TestHttpServer(Func<HttpListenerContext, Task> handler)
    {
        Url = $"http://127.0.0.1:{FreePort()}/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        _ = Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Once the listener is closed, the accept throws and the loop returns.
                try { context = await _listener.GetContextAsync(); }
                catch { return; }
                _ = Task.Run(async () =>
                {
                    // Closing in finally sends the response even if the handler throws.
                    try { await handler(context); }
                    finally { context.Response.Close(); }
                });
            }
        });
    }

    public static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    public static async Task Write(HttpListenerContext context, string text, string contentType = "text/plain; charset=utf-8")
    {
        var bytes = System.Text.Encoding.UTF8.GetBytes(text);
        context.Response.ContentType = contentType;
        await context.Response.OutputStream.WriteAsync(bytes);
    }

    public void Dispose() => _listener.Close();
}
