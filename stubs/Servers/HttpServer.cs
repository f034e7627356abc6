// Stand-ins for outside servers: the shared HttpListener loop, bound to 127.0.0.1.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    internal static class HttpServer
    {
        /// <summary>Starts the listener on the port (a free one when 0) and serves each request on the
        /// thread pool; returns the base URL.</summary>
        public static string Start(HttpListener listener, int port, string path, Action<HttpListenerContext> handle)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            string url = $"http://127.0.0.1:{port}/{path}";
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { handle(context); }
                        catch (Exception e) { Reply(context, 500, "text/plain", e.Message); }
                    });
                }
            }) { IsBackground = true }.Start();
            return url;
        }

        public static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
