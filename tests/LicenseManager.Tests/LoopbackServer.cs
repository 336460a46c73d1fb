using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LicenseManager.Tests;

/// <summary>
/// Answers every request with one fixed raw HTTP response, on 127.0.0.1 and a free port chosen by
/// the system; stops when disposed.
/// </summary>
internal sealed class LoopbackServer : IDisposable
{
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly CancellationTokenSource _stop = new(TimeSpan.FromSeconds(30));
    private readonly byte[] _response;

    public LoopbackServer(string head, byte[]? body = null)
    {
        _response = Encoding.ASCII.GetBytes(head + "\r\nConnection: close\r\n\r\n").Concat(body ?? []).ToArray();
        _listener.Start();
        _ = ServeAsync();
    }

    public Uri Uri => new($"http://127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}/license");

    public static HttpClient Client() => new(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

    private async Task ServeAsync()
    {
        try
        {
            while (!_stop.IsCancellationRequested)
            {
                using var client = await _listener.AcceptTcpClientAsync(_stop.Token);
                var stream = client.GetStream();
                var buffer = new byte[4096];
                var request = new StringBuilder();
                while (!request.ToString().Contains("\r\n\r\n"))
                {
                    var read = await stream.ReadAsync(buffer, _stop.Token);
                    if (read == 0) break;
                    request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                }

                try
                {
                    await stream.WriteAsync(_response, _stop.Token);
                }
                catch (IOException)
                {
                    // The client may hang up early, e.g. once the size limit is passed.
                }
            }
        }
        catch (Exception ex) when (ex is OperationCanceledException or SocketException or ObjectDisposedException)
        {
        }
    }

    public void Dispose()
    {
        _stop.Cancel();
        _listener.Stop();
        _stop.Dispose();
    }
}
