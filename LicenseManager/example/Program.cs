using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using LicenseManager;
using Manager = LicenseManager.LicenseManager;

// Issues a token, then shows the manager refusing it on every path. The manager only ever gets
// the public half of a second key whose private half is thrown away unused, so nothing here
// holds a key that the manager trusts.
using var signingKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
var now = DateTimeOffset.UtcNow;
var token = LicenseToken.CreateEs256(
    new LicenseClaims
    {
        LicenseId = "example-license",
        ProductId = "example-product",
        Subject = "example-user",
        Issuer = "example-issuer",
        Audiences = new[] { "example-app" },
        IssuedAtUtc = now,
        ExpiresAtUtc = now.AddDays(30),
        Features = new[] { "basic" },
    },
    signingKey,
    keyId: "example-key");
Console.WriteLine($"Issued token:\n{token}\n");

string publicKeyPem;
using (var unrelatedKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
{
    publicKeyPem = unrelatedKey.ExportSubjectPublicKeyInfoPem();
}

var cacheDir = Directory.CreateTempSubdirectory("license-example-");
var cachePath = Path.Combine(cacheDir.FullName, "license.token");
using var http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };

Manager CreateManager(bool requireHttps) => new(
    new LicenseManagerOptions
    {
        PublicKeyPem = publicKeyPem,
        RequireHttps = requireHttps,
        CacheFilePath = cachePath,
    },
    http);

void Show(string path, LicenseValidationResult result) =>
    Console.WriteLine($"{path,-48} valid={result.IsValid} failure={result.Failure}"
        + (result.ErrorMessage is null ? "" : $" ({result.ErrorMessage})"));

try
{
    using var manager = CreateManager(requireHttps: true);
    Show("ValidateLicenseTokenAsync:", await manager.ValidateLicenseTokenAsync(token));

    // Stand-in licence server on 127.0.0.1 that answers every request with 403 Forbidden.
    var listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    var serverUri = new Uri($"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/license");
    var server = RefuseOneRequestAsync(listener);

    using (var plainHttpManager = CreateManager(requireHttps: false))
    {
        Show("ValidateLicenseAsync (server refuses):", await plainHttpManager.ValidateLicenseAsync(serverUri));
    }

    await server;
    listener.Stop();

    Show("ValidateLicenseAsync (http, HTTPS required):", await manager.ValidateLicenseAsync(serverUri));

    Show("ValidateCachedLicenseAsync (no cache file):", await manager.ValidateCachedLicenseAsync());

    await File.WriteAllTextAsync(cachePath, "not-a-license-token");
    Show("ValidateCachedLicenseAsync (bad cache file):", await manager.ValidateCachedLicenseAsync());
}
finally
{
    cacheDir.Delete(recursive: true);
}

static async Task RefuseOneRequestAsync(TcpListener listener)
{
    using var client = await listener.AcceptTcpClientAsync();
    var stream = client.GetStream();
    var buffer = new byte[4096];
    var request = new StringBuilder();
    while (!request.ToString().Contains("\r\n\r\n"))
    {
        var read = await stream.ReadAsync(buffer);
        if (read == 0) break;
        request.Append(Encoding.ASCII.GetString(buffer, 0, read));
    }

    await stream.WriteAsync(Encoding.ASCII.GetBytes(
        "HTTP/1.1 403 Forbidden\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
}
