using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace VelviMex.Tests;

/// <summary>
/// Servers on this machine for the jobs that call out: a static file server and the activation
/// server's stand-in, run as its own process.
/// </summary>
internal sealed class LoopbackServers : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly Dictionary<string, byte[]> _files = new();
    private Process _activationServer;

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Serves the given files by path until disposed; returns the base URL.
    /// </summary>
    public string ServeFiles(Dictionary<string, byte[]> files)
    {
        foreach (var file in files)
            _files[file.Key] = file.Value;
        var url = $"http://127.0.0.1:{FreePort()}/";
        _listener.Prefixes.Add(url);
        _listener.Start();
        Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                var context = await _listener.GetContextAsync();
                if (_files.TryGetValue(context.Request.Url.AbsolutePath, out var body))
                    await context.Response.OutputStream.WriteAsync(body);
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        });
        return url;
    }

    /// <summary>
    /// Starts stubs/ActivationServer and waits until it answers; returns its URL.
    /// </summary>
    public string StartActivationServer()
    {
        var url = $"http://127.0.0.1:{FreePort()}";
        _activationServer = Process.Start(new ProcessStartInfo("dotnet", $"ActivationServer.dll --urls {url}")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true,
        });
        using var client = new HttpClient();
        for (var i = 0; i < 100; i++)
        {
            try
            {
                client.GetAsync(url).Wait();
                return url;
            }
            catch (AggregateException)
            {
                Thread.Sleep(100);
            }
        }
        throw new TimeoutException("The activation server's stand-in did not start.");
    }

    public void Dispose()
    {
        if (_listener.IsListening)
            _listener.Stop();
        _activationServer?.Kill();
        _activationServer?.Dispose();
    }
}
