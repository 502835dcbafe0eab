// Stand-ins for the outside systems ConexaoNfe4 calls, in one program on the loopback port given
// on its command line (default 8091); given a certificate and its key (PEM), it also serves HTTPS on
// 127.0.0.1:443 for the hosts the code names. State lives in memory while it runs.
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Stubs;

var port = args.Length > 0 ? int.Parse(args[0]) : 8091;
var builder = WebApplication.CreateSlimBuilder();
builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"));
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Loopback, port);
    if (args.Length > 2)
        k.Listen(IPAddress.Loopback, 443, l => l.UseHttps(X509Certificate2.CreateFromPemFile(args[1], args[2])));
});
var app = builder.Build();
Sefaz.Map(app);
Gnre.Map(app);
BancoBrasil.Map(app);
Crm.Map(app);
Lojas.Map(app);
app.Run();
