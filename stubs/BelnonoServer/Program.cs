// Stand-in for the Belnono CRM server the app talks to: its REST API (/api/), its two SOAP 1.2
// services (/webservice/…), and the web app's pages, over the state kept in ServerState.
//   dotnet run --project stubs/BelnonoServer -- --urls http://127.0.0.1:5080 [--user NAME:PASSWORD[:TOTP]]…
//       [--request-token TOKEN]… [--files DIR] [--apis rest,soap3,soap1] [--legacy-auth]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BelnonoServer
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var app = await Server.StartAsync(args);
            await app.WaitForShutdownAsync();
        }
    }

    public static class Server
    {
        private const string LoginPage = "/mobile/login.awp";

        private class Credentials
        {
            public string Username { get; set; }

            public string Password { get; set; }

            public string Totp { get; set; }
        }

        private class PushRegistration
        {
            public string FirebaseToken { get; set; }
        }

        /// <summary>Builds and starts the server; app.Urls then holds the bound addresses (real ports).</summary>
        public static async Task<WebApplication> StartAsync(string[] args)
        {
            var state = new ServerState();
            var builder = WebApplication.CreateBuilder(state.ParseArguments(args).Append("--hostBuilder:reloadConfigOnChange=false").ToArray());
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(state);
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = CreateCertificate()));
            var app = builder.Build();

            // --apis: a service left out answers 404.
            app.Use(async (context, next) =>
            {
                string path = context.Request.Path.Value ?? "";
                string api = path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase) ? "rest"
                    : path.StartsWith("/webservice/BelnonoWebServiceV3.svc", StringComparison.OrdinalIgnoreCase) ? "soap3"
                    : path.StartsWith("/webservice/BelnonoWebService.svc", StringComparison.OrdinalIgnoreCase) ? "soap1" : null;
                if (api != null && !state.Apis.Contains(api))
                    context.Response.StatusCode = 404;
                else
                    await next();
                Console.WriteLine(context.Request.Method + " " + path + " " + context.Response.StatusCode);
                state.Requests.Enqueue(context.Request.Method + " " + context.Features.Get<IHttpRequestFeature>().RawTarget + " " + context.Response.StatusCode);
            });

            app.MapGet("/api/test", () => Results.Json(new { buildVersion = typeof(Server).Assembly.GetName().Version.ToString() }));
            app.MapPost("/api/authenticate", context => Authenticate(context, state));
            app.MapGet("/api/authenticate", (HttpContext context) =>
            {
                // The old API's sign-in, answered only with --legacy-auth (which refuses the POST).
                if (!state.LegacyAuth)
                    return Results.StatusCode(405);
                var user = state.Find(context.Request.Query["username"], context.Request.Query["password"]);
                return user == null ? Results.Unauthorized() : Results.Json(state.Issue(user.Name));
            });
            app.MapPost("/api/token/redeem/{token}", (string token) =>
                state.Redeem(token) is string identityToken ? Results.Json(identityToken) : Results.Json(new { message = "The request token is unknown or has been used." }, statusCode: 400));
            app.MapPost("/api/push-notification/register-firebase-token", async (HttpContext context) =>
            {
                string user = BearerUser(context, state);
                if (user == null)
                    return Results.Unauthorized();
                var registration = await ReadJson<PushRegistration>(context);
                if (String.IsNullOrWhiteSpace(registration?.FirebaseToken))
                    return Results.BadRequest(new { message = "FirebaseToken is required." });
                state.SetPushToken(user, registration.FirebaseToken, true);
                return Results.Ok();
            });
            app.MapPost("/api/push-notification/unregister-firebase-token", (HttpContext context) =>
            {
                string user = BearerUser(context, state);
                if (user == null)
                    return Results.Unauthorized();
                state.SetPushToken(user, null, false);
                return Results.Ok();
            });
            app.MapGet("/api/file/{**rest}", DownloadFile);

            app.MapPost("/webservice/BelnonoWebServiceV3.svc/Soap12", context =>
                Soap.Handle(context, state, "http://belnono.example/webservices/", "http://belnono.example/webservices/BelnonoWebServiceV3/", true));
            app.MapPost("/webservice/BelnonoWebService.svc/Soap12", context =>
                Soap.Handle(context, state, "http://tempuri.org/", "http://tempuri.org/IBelnonoWebService/", false));

            app.MapGet("/temp/{name}", (string name) =>
                state.FilePath(name) is string path && File.Exists(path) ? Results.File(path, ContentType(path)) : Results.NotFound());
            app.Map("/{**page}", (HttpContext context) => Page(context, state));

            await app.StartAsync();
            foreach (string url in app.Urls)
                Console.WriteLine("BelnonoServer listening on " + url);
            return app;
        }

        /// <summary>
        /// Version 1/2 sign in with Basic auth and get the token; version 3 posts JSON and gets the
        /// token, or {success, message, code} when the credentials fail or the user's TOTP is
        /// missing or wrong. Either way the token comes as a JSON string.
        /// </summary>
        private static async Task Authenticate(HttpContext context, ServerState state)
        {
            IResult result;
            string authorization = context.Request.Headers.Authorization;
            if (state.LegacyAuth)
            {
                result = Results.StatusCode(405);
            }
            else if (authorization?.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase) == true)
            {
                string[] pair;
                try
                {
                    pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(':', 2);
                }
                catch (FormatException)
                {
                    pair = new string[] { "" };
                }
                var user = state.Find(pair[0], pair.Length > 1 ? pair[1] : null);
                result = user == null ? Results.Unauthorized() : Results.Json(state.Issue(user.Name));
            }
            else
            {
                var credentials = await ReadJson<Credentials>(context) ?? new Credentials();
                var user = state.Find(credentials.Username, credentials.Password);
                // Codes as BelnonoApiAuthenticationResultCode: Fail 1, TotpRequired 2, TotpInvalid 3.
                if (user == null)
                    result = Results.Json(new { success = false, message = "Invalid user name or password.", code = 1 }, statusCode: 401);
                else if (user.Totp != null && String.IsNullOrEmpty(credentials.Totp))
                    result = Results.Json(new { success = false, message = "A verification code (TOTP) is required.", code = 2 }, statusCode: 401);
                else if (user.Totp != null && credentials.Totp.Trim() != user.Totp)
                    result = Results.Json(new { success = false, message = "The verification code (TOTP) is invalid.", code = 3 }, statusCode: 401);
                else
                    result = Results.Json(state.Issue(user.Name));
            }
            await result.ExecuteAsync(context);
        }

        /// <summary>
        /// Which file answers: the fileName query value when there is one (also inside an encoded
        /// custom URL), else the last path segment (the attachment id, or the custom URL's last
        /// segment); that name (its last part only) is looked up in the files folder.
        /// </summary>
        private static IResult DownloadFile(HttpContext context)
        {
            var state = context.RequestServices.GetRequiredService<ServerState>();
            if (BearerUser(context, state) == null)
                return Results.Unauthorized();

            string rawPath = context.Features.Get<IHttpRequestFeature>().RawTarget.Split('?')[0];
            string[] inner = WebUtility.UrlDecode(rawPath.Substring("/api/file/".Length)).Split('?', 2);
            string name = context.Request.Query["fileName"];
            if (String.IsNullOrEmpty(name) && inner.Length > 1)
                name = QueryHelpers.ParseQuery(inner[1])["fileName"];
            if (String.IsNullOrEmpty(name))
                name = inner[0].TrimEnd('/').Split('/').Last();

            string path = state.FilePath(name);
            if (path == null || !File.Exists(path))
                return Results.NotFound(new { message = "No file " + name + "." });
            context.Response.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment") { FileName = "\"" + Path.GetFileName(path) + "\"" }.ToString();
            return Results.File(path, ContentType(path));
        }

        /// <summary>
        /// A web app page: the login form at /mobile/login.awp; with a valid authToken cookie a page
        /// naming the path and the user; without one, .awp pages and /app/ go to the login page.
        /// </summary>
        private static IResult Page(HttpContext context, ServerState state)
        {
            string path = context.Request.Path.Value ?? "/";
            if (path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase) || path.StartsWith("/webservice/", StringComparison.OrdinalIgnoreCase))
                return Results.NotFound();

            string user = state.UserOf(context.Request.Cookies["authToken"]);
            if (path.Equals(LoginPage, StringComparison.OrdinalIgnoreCase))
            {
                return Html("Login", @"<form id=""FormLogin"" method=""post"" onsubmit=""return false;"">
<p><label>User name <input type=""text"" id=""pUsername"" name=""pUsername""></label></p>
<p><label>Password <input type=""password"" id=""pPassword"" name=""pPassword""></label></p>
<table><tr><td><label><input type=""checkbox"" id=""chkAutoLogin""> Stay signed in</label></td></tr></table>
<input type=""submit"" class=""button"" value=""Sign in"">
<p id=""loginMessage""></p>
</form>");
            }
            if (user == null && (path.EndsWith(".awp", StringComparison.OrdinalIgnoreCase) || (path + "/").StartsWith("/app/", StringComparison.OrdinalIgnoreCase)))
                return Results.Redirect(LoginPage);

            return Html(path, "<h1 id=\"page\">" + WebUtility.HtmlEncode(path) + "</h1>\n<p id=\"user\">" +
                (user == null ? "Not signed in" : "Signed in as " + WebUtility.HtmlEncode(user)) + "</p>");
        }

        private static IResult Html(string title, string body)
        {
            return Results.Content("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title></head>\n<body>\n" + body + "\n</body></html>\n", "text/html; charset=utf-8");
        }

        private static string BearerUser(HttpContext context, ServerState state)
        {
            string authorization = context.Request.Headers.Authorization;
            return authorization?.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) == true ? state.UserOf(authorization.Substring(7)) : null;
        }

        private static async Task<T> ReadJson<T>(HttpContext context) where T : class
        {
            try
            {
                return await context.Request.ReadFromJsonAsync<T>();
            }
            catch (Exception exception) when (exception is System.Text.Json.JsonException || exception is InvalidOperationException)
            {
                return null;
            }
        }

        private static string ContentType(string path)
        {
            return new FileExtensionContentTypeProvider().TryGetContentType(path, out string type) ? type : "application/octet-stream";
        }

        /// <summary>A self-signed certificate for localhost and the loopback addresses, made for each start.</summary>
        private static X509Certificate2 CreateCertificate()
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            names.AddIpAddress(IPAddress.IPv6Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        }
    }
}
