// Stand-ins for the outside systems ConexaoNfe4 calls, in one program on the loopback port given
// on its command line (default 8091). State lives in memory while it runs.
using System.Net;
using Stubs;

var port = args.Length > 0 ? int.Parse(args[0]) : 8091;
var builder = WebApplication.CreateSlimBuilder(args);
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
var app = builder.Build();
Sefaz.Map(app);
app.Run();
