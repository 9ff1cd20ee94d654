// Stand-in for the identity server's system API, which the app calls before anyone is known (004 VersionComponent,
// TermsAndConditionsComponent, LogShipperComponent):
//   GET  /api/v1/version              Anonymous -> the configuration: the capabilities switched on, the links (an
//                                     UpgradePage link when ServerState.UpgradeUrl is set; none by default) and the alerts
//                                     (none by default)
//   GET  /api/v1/termsAndConditions   Anonymous -> {termsAndConditions: {url, version}}
//   POST /api/v1/logs                 Bearer, {producer, logDateTime, emailAddress, log, logType} -> 201; the log text is
//                                     written to a file of ServerState.LogFolder
// With IDENTITY_SERVER_TRACE=1 every request is printed with its answer's status (what a real server's access log keeps).
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace IdentityServer
{
    public static class SystemEndpoints
    {
        /// <summary>The body of a shipped log (013 LogShippingRequestModel).</summary>
        public class LogBody
        {
            public DateTime LogDateTime { get; set; }

            public string EmailAddress { get; set; }

            public string Log { get; set; }

            public string LogType { get; set; }
        }

        public static void MapSystem(this IEndpointRouteBuilder app, ServerState state)
        {
            if (Environment.GetEnvironmentVariable("IDENTITY_SERVER_TRACE") == "1" && app is IApplicationBuilder pipeline)
            {
                pipeline.Use(async (context, next) =>
                {
                    await next();
                    state.Output.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
                });
            }

            app.MapGet("/api/v1/version", () =>
            {
                var links = state.UpgradeUrl == null
                    ? new object[0]
                    : new[] { Api.Link(state.UpgradeUrl, "get", "None", "UpgradePage") };
                return Results.Json(new { links, capabilities = state.Capabilities.ToList(), alerts = state.Alerts.ToList() });
            });

            app.MapGet("/api/v1/termsAndConditions", () =>
                Results.Json(new { termsAndConditions = new { url = state.TermsUrl, version = state.TermsVersion } }));

            app.MapPost("/api/v1/logs", async (HttpContext context) =>
            {
                var identityId = Api.IdentityOf(context, state, TokenKind.Access);
                if (identityId == null)
                {
                    return Results.Unauthorized();
                }

                var body = await Api.ReadBody<LogBody>(context);
                if (string.IsNullOrEmpty(body?.Log))
                {
                    return Api.Error(StatusCodes.Status400BadRequest, null,
                        Api.Message("LOG000001", "No log", "The request has no log text."));
                }

                Directory.CreateDirectory(state.LogFolder);
                var file = Path.Combine(state.LogFolder, $"{identityId}-{DateTime.UtcNow:yyyyMMddHHmmssfff}.log");
                File.WriteAllText(file, body.Log);
                state.Output.WriteLine($"log of identity {identityId} ({body.LogType}, {body.EmailAddress}) written to {file}");
                return Results.Text("", statusCode: StatusCodes.Status201Created);
            });
        }
    }
}
