// Stand-in Qlik Sense server for local runs and tests (not Qlik's product): it answers the engine's
// QIX JSON-RPC over WebSocket and the QRS, proxy and cloud REST calls that Ixlalix makes, computed
// from the app documents in the apps folder. Bound to loopback only; any user or credential is accepted.
// Settings (command line or QLIKENGINE_* environment): --apps DIR, --port N (http, default 4848),
// --https-port N[,N...] (default 4747,4242; "none" for none), --cert-dir DIR, --desktop true|false.
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using QlikEngine;

var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddEnvironmentVariables("QLIKENGINE_");
var cfg = builder.Configuration;
var projectDir = typeof(AppStore).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
    .FirstOrDefault(a => a.Key == "ProjectDir")?.Value ?? AppContext.BaseDirectory;
var appsDir = Path.GetFullPath(cfg["apps"] ?? Path.Combine(projectDir, "apps"));
var certDir = Path.GetFullPath(cfg["cert-dir"] ?? Path.Combine(projectDir, "cert"));
var httpPort = int.Parse(cfg["port"] ?? "4848");
var httpsPorts = (cfg["https-port"] ?? "4747,4242").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
    .Where(p => p != "none" && p != "0").Select(int.Parse).ToList();

var store = new AppStore(appsDir) { DesktopMode = bool.TryParse(cfg["desktop"], out var d) && d };
builder.Services.AddSingleton(store);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Loopback, httpPort);
    if (httpsPorts.Count > 0)
    {
        var cert = LoadOrCreateCertificate(certDir);
        foreach (var p in httpsPorts) k.Listen(IPAddress.Loopback, p, o => o.UseHttps(cert));
    }
});

var app = builder.Build();
app.UseWebSockets();
app.Run(async ctx =>
{
    if (ctx.WebSockets.IsWebSocketRequest)
    {
        var segs = ctx.Request.Path.Value!.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var i = Array.FindIndex(segs, s => s.Equals("app", StringComparison.OrdinalIgnoreCase));
        var appId = i >= 0 && i + 1 < segs.Length ? Uri.UnescapeDataString(segs[i + 1]) : "engineData";
        using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
        await new QixSession(store, appId, UserOf(ctx)).RunAsync(ws, ctx.RequestAborted);
        return;
    }
    await Rest.HandleAsync(ctx, store, UserOf(ctx));
});
Console.WriteLine($"Qlik stand-in: apps {appsDir} ({store.Apps.Count}); http://localhost:{httpPort}" +
                  string.Concat(httpsPorts.Select(p => $", https://localhost:{p}")));
app.Run();

// The user a request acts as: the X-Qlik-User header ("UserDirectory=D; UserId=U"), a basic-auth
// user, or a default one. Every user is accepted.
static (string Dir, string Id) UserOf(HttpContext ctx)
{
    var h = ctx.Request.Headers["X-Qlik-User"].ToString();
    if (h.Length > 0)
    {
        var parts = h.Split(';').Select(p => p.Split('=', 2)).Where(p => p.Length == 2)
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
        return (parts.GetValueOrDefault("UserDirectory", "INTERNAL"), parts.GetValueOrDefault("UserId", h));
    }
    var auth = ctx.Request.Headers.Authorization.ToString();
    if (auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
    {
        var s = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(auth[6..])).Split(':')[0];
        var bs = s.Split('\\', 2);
        return bs.Length == 2 ? (bs[0], bs[1]) : ("STANDIN", s);
    }
    return ("STANDIN", "user");
}

// A self-signed certificate for localhost/127.0.0.1 kept in certDir (standin.crt + standin.key, PEM),
// made here on first start unless trust-cert.sh made it already.
static X509Certificate2 LoadOrCreateCertificate(string certDir)
{
    string crt = Path.Combine(certDir, "standin.crt"), key = Path.Combine(certDir, "standin.key");
    if (!File.Exists(crt) || !File.Exists(key))
    {
        Directory.CreateDirectory(certDir);
        using var rsa = RSA.Create(2048);
        var req = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddDnsName("localhost");
        san.AddIpAddress(IPAddress.Loopback);
        san.AddIpAddress(IPAddress.IPv6Loopback);
        req.CertificateExtensions.Add(san.Build());
        req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        using var made = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        File.WriteAllText(crt, made.ExportCertificatePem());
        File.WriteAllText(key, rsa.ExportPkcs8PrivateKeyPem());
    }
    using var pem = X509Certificate2.CreateFromPemFile(crt, key);
    // Kestrel on Linux needs the key in an exportable form.
    return X509CertificateLoader.LoadPkcs12(pem.Export(X509ContentType.Pkcs12), null);
}
