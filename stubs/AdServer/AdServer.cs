// Stand-in for the house-ad server at apps.example that ShowOfflineAdd calls: it serves the files
// under www/, or under the folder a test gives, by request path (the ad list and its images). The
// game reaches it through the standard proxy setting, http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class AdServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Start(port);
        Console.WriteLine("ad server on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string root = null)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        root ??= Path.Combine(AppContext.BaseDirectory, "www");
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                string file = Path.Combine(root, context.Request.Url.LocalPath.TrimStart('/'));
                if (File.Exists(file))
                {
                    context.Response.OutputStream.Write(File.ReadAllBytes(file));
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}
