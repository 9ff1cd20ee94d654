// Stand-in for the identity server (pribeRel's back end), which can't be had here: a small working replacement with only
// the endpoints the app's business layer calls, answering in the shapes of the app's API models and doing the real work:
// it keeps identities, emails and their codes, documents and the identity strength they give, issues X.509 credentials
// from the app's PKCS#10, answers the OpenID token calls and queues device events such as log-in requests.
// It listens on https://127.0.0.1:<port> (setting: IDENTITY_SERVER_PORT, default 5443) with the Efix transport
// certificate (cert_efix.pfx), which the app pins. Codes a real server would e-mail are printed on the console; lines
// typed on the console are operator commands (see Operator.cs).
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace IdentityServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(Environment.GetEnvironmentVariable("IDENTITY_SERVER_PORT") ?? "5443");
            var app = Create(port, Console.Out);
            Operator.Listen(app.Services, Console.In);
            app.Run();
        }

        /// <summary>The server on 127.0.0.1:port, its messages (the e-mailed codes, ...) written to output.</summary>
        public static WebApplication Create(int port, System.IO.TextWriter output)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            var certificate = X509CertificateLoader.LoadPkcs12FromFile(
                System.IO.Path.Combine(AppContext.BaseDirectory, "cert_efix.pfx"), null);
            builder.WebHost.ConfigureKestrel(kestrel =>
                kestrel.Listen(IPAddress.Loopback, port, listen => listen.UseHttps(certificate)));
            var state = new ServerState(output);
            builder.Services.AddSingleton(state);
            var app = builder.Build();
            app.MapSystem(state);
            app.MapPoi(state);
            app.MapCredentials(state);
            app.MapOpenId(state);
            app.MapIdentities(state);
            return app;
        }
    }
}
