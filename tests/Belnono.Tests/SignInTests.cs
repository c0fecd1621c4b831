/*
 * Links the app to a web app and signs in against a TestServer shaped by its arguments: users with
 * passwords and optional codes, which APIs answer, request tokens and https. Tests send "open
 * belnono:..." commands and scan results, then read the scripts the app reports, whose last base64
 * argument Arg decodes. Some tests reach into the running MainActivity through AppOf, either to
 * read the identity token or to initialize a BelnonoWebServiceWrapper and call it directly. Call
 * turns a wrapper callback into a bounded wait. PushRegistered polls until the server holds the
 * device's current push token.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Belnono.Droid;
using Belnono.Droid.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Belnono.Tests
{
    // Linking the app to a web app and signing in, against the server stand-in.
    public class SignInTests
    {
        const string LoginMethodPage = "page file:///android_asset/html/choose_login_method.html";

        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// The key is prefixed with "general." and base64-encoded, so "invalidAddress" is sent as
        /// the encoding of "general.invalidAddress".
        /// </summary>
        static string ShowError(string key) => "script restoreLoginMethods(); showError('" + B64("general." + key) + "')";

        /// <summary>The last quoted argument of a reported script, base64-decoded.</summary>
        static string Arg(string line) => Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Matches(line, "'([^']*)'").Last().Groups[1].Value));

        /// <summary>
        /// The id "1" used by Login is what the resolve or reject line is matched on.
        /// </summary>
        static string Comms(string id, string command, object data) => "open belnono:nativeComms:" + B64(JsonConvert.SerializeObject(new { id, command, data }));

        /// <summary>A device already linked to the web app at url.</summary>
        static Action Linked(string url, WebServiceMethod method, bool deprecated = false) => () =>
        {
            Settings.BelnonoUrl = url;
            Settings.WebServiceMethodToUse = method;
            // Written straight into the settings store; true makes the app build the deprecated
            // SOAP client, as the rows of the SOAP login test show.
            Plugin.Settings.CrossSettings.Current.AddOrUpdateValue("web_services_key", deprecated);
        };

        /// <summary>The app's own BelnonoApp, as the running MainActivity holds it.</summary>
        static BelnonoApp AppOf()
        {
            // Needs a running MainActivity, which is reached through a weak reference.
            MainActivity.BelnonoAppActivity.TryGetTarget(out var activity);
            return activity.BelnonoApp;
        }

        /// <summary>A wrapper initialized with the running app's BelnonoApp, as the app initializes its own.</summary>
        static BelnonoWebServiceWrapper Wrapper(TestApp app)
        {
            // Waiting for the first page ensures the activity and its BelnonoApp exist before
            // Initialize uses them.
            app.WaitFor(line => line.StartsWith("page "));
            var wrapper = new BelnonoWebServiceWrapper();
            wrapper.Initialize(AppOf());
            return wrapper;
        }

        /// <summary>Starts a call and waits (bounded) for its callback's result and error message.</summary>
        static (T Result, string Error) Call<T>(Action<Action<T, string>> start)
        {
            // Running continuations asynchronously keeps the waiting test off the thread that runs
            // the callback; TrySetResult ignores any second callback.
            var done = new TaskCompletionSource<(T, string)>(TaskCreationOptions.RunContinuationsAsynchronously);
            start((result, error) => done.TrySetResult((result, error)));
            // Fails with "no callback" if nothing answers within 15 seconds.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(15)), "no callback");
            // The task has completed by this point, so Result returns at once.
            return done.Task.Result;
        }

        /// <summary>The web app signs in through nativeComms login (REST); answers the reported resolve or reject.</summary>
        static string Login(TestApp app, int version, string password, string totp = null)
        {
            // An absent code is serialized as null; the version selects the login protocol.
            app.Send(Comms("1", "login", new { username = "ann", password, totp, version }));
            // The app answers a login with either resolve or reject, and both count as the
            // outcome.
            return app.WaitFor(line => line.StartsWith("script belnono.nativeComms.resolve('1'") || line.StartsWith("script belnono.nativeComms.reject('1'"));
        }

        /// <summary>Waits (bounded) until the server holds the device's current push token for ann.</summary>
        static void PushRegistered(TestServer server, TestApp app) => Assert.True(SpinWait.SpinUntil(() =>
        {
            try
            {
                // Reads the token file on each poll, because the device may replace it.
                return server.State.PushTokens.TryGetValue("ann", out var tokens) && tokens.Contains(File.ReadAllText(Path.Combine(app.Device, "data", "firebase_token")));
            }
            catch (IOException)
            {
                // A file that is missing or being written counts as not yet registered, and
                // polling goes on.
                return false;
            }
        }, 15000), "push token not registered");

        /// <summary>
        /// Each row lists the APIs the server answers; the app tries REST, then SOAP v3, then SOAP
        /// v1, and keeps the first that answers. REST opens /app/?v= and SOAP opens activities.awp.
        /// </summary>
        [Theory]
        [InlineData("rest,soap3,soap1", WebServiceMethod.Rest, "/app/?v=")]
        [InlineData("soap3,soap1", WebServiceMethod.SoapV3, "/mobile/activities.awp")]
        [InlineData("soap1", WebServiceMethod.SoapV1, "/mobile/activities.awp")]
        public void AnAddressLinksTheFirstServiceThatAnswersRestThenSoapV3ThenSoapV1(string apis, WebServiceMethod method, string page)
        {
            using var server = new TestServer("--apis", apis);
            using var app = new TestApp();
            app.WaitFor(LoginMethodPage);
            app.Send("open belnono:loginManually:" + B64(server.Url));
            // The starting message comes before the app is started.
            app.WaitFor("script showMessage('" + B64("general.startingApp") + "')");
            Assert.StartsWith(server.Url + page, Arg(app.WaitFor("script startBelnonoApp(")));
            Assert.Equal(server.Url, Settings.BelnonoUrl);
            Assert.Equal(method, Settings.WebServiceMethodToUse);
        }

        [Theory]
        [InlineData("web app.example", null)]
        [InlineData("{0}", "{0}")]
        [InlineData("{1}", "https://{1}")]
        public void AMalformedOrUnreachableAddressIsAnInvalidAddress(string typed, string tested)
        {
            // Binding to port 0 and stopping at once leaves a free port that nobody listens on, so
            // any connection to it fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var hostAndPort = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using var app = new TestApp();
            app.Send("open belnono:loginManually:" + B64(string.Format(typed, "http://" + hostAndPort, hostAndPort)));
            if (tested != null)
                app.WaitFor("script showTestingConnection('" + B64(string.Format(tested, "http://" + hostAndPort, hostAndPort)) + "')");
            app.WaitFor(ShowError("invalidAddress"));
            // A failed link leaves no address kept.
            Assert.Equal("", Settings.BelnonoUrl);
        }

        [Theory]
        [InlineData("Acme-42 (main office)", "acme-42")]
        [InlineData("", null)]
        public void ACodeTriesItsNlThenItsEuWorkspaceAndAnEmptyOneIsRefused(string code, string kept)
        {
            using var app = new TestApp();
            // "Acme-42 (main office)" yields the workspace name acme-42, which is tried under the
            // nl host first and then the eu host.
            app.Send("open belnono:loginWithCode:" + B64(code));
            if (kept != null)
            {
                app.WaitFor("script showTestingConnection('" + B64("https://" + kept + ".workspace-nl.example") + "')");
                app.WaitFor("script showTestingConnection('" + B64("https://" + kept + ".workspace-eu.example") + "')");
            }
            // A larger wait bound, since both workspaces must fail before the error appears.
            app.WaitFor(ShowError("invalidAddress"), 60);
            // The cloud flag is set only when a non-empty code was tried.
            Assert.Equal(kept != null, Settings.UseBelnonoCloud);
        }

        [Theory]
        [InlineData("token")]
        [InlineData("login")]
        public void AQrUrlWithATokenSignsInAndOneWithALoginKeyLinks(string key)
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp();
            // A token the server already accepts for ann.
            var token = server.State.Issue("ann");
            app.Send("open belnono:loginWithQr");
            app.WaitFor("scanner open");
            // The scanned text reaches the app base64-encoded, as the scanner reports it.
            app.Send("scan " + B64(server.Url + "?" + key + "=" + token));
            Assert.StartsWith(server.Url + "/app/?v=", Arg(app.WaitFor("script startBelnonoApp(")));
            // A token= URL keeps the token as the identity token; a login= URL only links and
            // keeps none.
            Assert.Equal(key == "token" ? token : "", AppOf().IdentityToken);
            // The token never appears in the app's output.
            Assert.DoesNotContain(app.Lines, line => line.Contains(token));
            // Only a sign-in registers the push token.
            if (key == "token")
                PushRegistered(server, app);
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("no code!", "incorrectQrCode")]
        [InlineData("B64:{0}?user=ann", "incorrectQrCode")]
        [InlineData("B64:{0}", "incorrectQrCode")]
        [InlineData("B64:{{\"code\":\"acme\",\"token\":\"rt1\",\"region\":1}}", "invalidAddress", "https://acme.workspace-eu.example")]
        public void AQrCodeThatIsCancelledUnreadableOrLeadsNowhereIsReported(string seen, string error, string tested = null)
        {
            using var server = new TestServer("--request-token", "rt1");
            using var app = new TestApp();
            app.Send("open belnono:loginWithQr");
            // "B64:" rows are formatted with the server address and then encoded; "{{" and "}}"
            // are string.Format escapes for literal JSON braces. null stands for a cancelled scan.
            seen = seen?.StartsWith("B64:") == true ? B64(string.Format(seen.Substring(4), server.Url)) : seen;
            app.Send(seen == null ? "scan" : "scan " + seen);
            // The JSON code with region 1 leads to the eu workspace, which is tested and then
            // reported as an invalid address.
            if (tested != null)
                app.WaitFor("About to test the web service availability at " + tested);
            // A cancelled scan only hides messages and restores the methods, with no error.
            app.WaitFor(error == null ? "script hideMessages(); restoreLoginMethods();" : ShowError(error));
        }

        [Theory]
        [InlineData(WebServiceMethod.Rest)]
        [InlineData(WebServiceMethod.SoapV3)]
        public void ARequestTokenRedeemsOnceForAnIdentityToken(WebServiceMethod method)
        {
            // The server knows request token rt1 and user ann.
            using var server = new TestServer("--user", "ann:pw", "--request-token", "rt1");
            using var app = new TestApp(seed: () => Settings.WebServiceMethodToUse = method);
            var wrapper = Wrapper(app);
            (string, string) Redeem() => Call<string>(done => wrapper.RedeemIdentityToken(server.Url, "rt1", (ok, token, error) => done(ok ? token : "failed", error)));
            var (identityToken, error) = Redeem();
            // The identity token returned belongs to ann, and there is no error.
            Assert.Equal(("ann", null), (server.State.UserOf(identityToken), error));
            // The second redemption of the same token is refused with the server's message.
            Assert.Equal(("failed", "The request token is unknown or has been used."), Redeem());
        }

        [Theory]
        [InlineData(false, "Created new web service client: {0}/webservice/BelnonoWebServiceV3.svc/Soap12")]
        [InlineData(true, "Created new DEPRECATED web service client: {0}/webservice/BelnonoWebService.svc/Soap12")]
        public void TheLoginPageSignsInOverSoapAndOpensTheWebAppAsTheUser(bool deprecated, string client)
        {
            // The password contains "é" to test how it is encoded.
            using var server = new TestServer("--user", "ann:pé");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.SoapV3, deprecated));
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            // The login page must have wired its authenticate link before the test sends one.
            app.WaitFor("'belnono:authenticate:'");
            // The page's btoa encodes each character as one Latin-1 byte.
            app.Send("open belnono:authenticate:" + B64("ann") + ":" + Convert.ToBase64String(Encoding.Latin1.GetBytes("pé")));
            // The client type and endpoint depend on the deprecated flag.
            app.WaitFor(string.Format(client, server.Url));
            var url = Arg(app.WaitFor("script document.location.href = atob("));
            Assert.Equal(server.Url + "/mobile/activities.awp", url);
            Assert.DoesNotContain(app.Lines, line => line.Contains("Failed to authenticate"));
            var token = AppOf().IdentityToken;
            Assert.Equal("ann", server.State.UserOf(token));
            // The identity token is not kept as plain text in the settings file.
            Assert.DoesNotContain(token, File.ReadAllText(Path.Combine(app.Device, "data", "settings.json")));
            app.Send("open " + url);
            app.WaitFor("page " + url);
            // Opening the returned address shows a page signed in as ann.
            app.WaitFor("text /mobile/activities.awp Signed in as ann");
        }

        [Fact]
        public void ALoginPageSignInTheServerRefusesShowsItsMessage()
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.SoapV3));
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            app.Send("open belnono:authenticate:" + B64("ann") + ":" + B64("wrong"));
            // The server's refusal text is shown on the login page, and no token is kept.
            Assert.Equal("Invalid user name or password.", Arg(app.WaitFor("script $('#loginMessage').text(atob(")));
            Assert.Equal("", Settings.EncryptedIdentityToken);
        }

        [Theory]
        [InlineData(3, "123456", null)]
        [InlineData(1, null, null)]
        [InlineData(2, null, "--legacy-auth")]
        public void TheWebAppSignsInOverRestKeepsTheTokenAndResolves(int version, string totp, string legacy)
        {
            // Ann's third field is the code 123456; a null legacy flag is filtered out so no empty
            // argument reaches the server.
            using var server = new TestServer(new[] { "--user", "ann:pw:123456", legacy }.Where(a => a != null).ToArray());
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.Rest));
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            // A successful login resolves with the base64 of "null".
            Assert.Equal("script belnono.nativeComms.resolve('1', '" + B64("null") + "')", Login(app, version, "pw", totp));
            var token = AppOf().IdentityToken;
            Assert.Equal("ann", server.State.UserOf(token));
            // The web view's cookie store keeps the token as authToken under the server's host
            // name.
            Assert.Equal(token, (string)JObject.Parse(File.ReadAllText(Path.Combine(app.Device, "data", "app_webview", "cookies.json")))[new Uri(server.Url).Host]["authToken"]);
            PushRegistered(server, app);
        }

        [Theory]
        [InlineData(3, "pw", null, "A verification code (TOTP) is required.", 2)]
        [InlineData(1, "wrong", null, "Unauthorized", 1)]
        public void ARestSignInTheServerRefusesRejectsWithItsResult(int version, string password, string totp, string message, int code)
        {
            using var server = new TestServer("--user", "ann:pw:123456");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.Rest));
            var line = Login(app, version, password, totp);
            Assert.StartsWith("script belnono.nativeComms.reject('1'", line);
            var result = JObject.Parse(Arg(line));
            // The reject carries the server's result JSON with success, message and code.
            Assert.Equal((false, message, code), ((bool)result["success"], (string)result["message"], (int)result["code"]));
            Assert.Equal("", Settings.EncryptedIdentityToken);
        }

        [Fact]
        public void AMicrosoftAccessTokenSwitchesTheSignInAndRegistersPushWithIt()
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.Rest));
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            // The server stand-in accepts only tokens it issued, so one of those stands for the Microsoft access token.
            var accessToken = server.State.Issue("ann");
            // MSAL selects the access-token sign-in.
            app.Send(Comms("7", "updateAccessToken", new { authenticationMethod = "MSAL", accessToken }));
            app.WaitFor("script belnono.nativeComms.resolve('7'");
            // The method switches, the access token is kept and the encrypted identity token is
            // cleared.
            Assert.Equal((AuthenticationMethod.Microsoft, accessToken, ""), (Settings.AuthenticationMethod, Settings.MsalAccessToken, Settings.EncryptedIdentityToken));
            PushRegistered(server, app);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheIdentityTokenOutlivesARestartAndReadsAsEmptyOnceItsKeyIsGone(bool keyLost)
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.Rest));
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            // Signs in with password pw; the code is null.
            Login(app, 3, "pw");
            var token = AppOf().IdentityToken;
            PushRegistered(server, app);
            Assert.DoesNotContain(token, File.ReadAllText(Path.Combine(app.Device, "data", "settings.json")));
            if (keyLost)
                File.Delete(Path.Combine(app.Device, "data", "keystore", "BelnonoApp.p12"));
            app.Restart();
            if (keyLost)
                app.WaitFor("Failed to decrypt key! Reinitializing keystore.");
            app.WaitFor("page " + server.Url);
            // With the key lost, the stored token reads back as empty, and the page still loads.
            Assert.Equal(keyLost ? "" : token, AppOf().IdentityToken);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheWebServiceWrapperRunsEachOperationOverSoapV3OrV1(bool deprecated)
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.SoapV3, deprecated));
            var wrapper = Wrapper(app);
            var token = server.State.Issue("ann");
            // Adding history returns "1" with no error.
            Assert.Equal(("1", null), Call<string>(done => wrapper.AddHistory(token, "org-7", "Roof repair agreed", (r, e) => done(r, e))));
            Assert.Contains("Roof repair agreed", Call<string>(done => wrapper.Search(token, "roof", 1, 1, (r, e) => done(r, e))).Result);
            Assert.Contains("\"organisationId\":\"org-7\"", Call<string>(done => wrapper.GetActivities(token, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1), new[] { "ann" }, (r, e) => done(r, e))).Result);
            Assert.Equal("ann", server.State.UserOf(Call<string>(done => wrapper.GenerateWebAppToken(token, (r, e) => done(r, e))).Result));
            Assert.Equal((true, null), Call<bool>(done => wrapper.ValidateToken(token, (r, e) => done(r, e))));
            // StorePicture's callback takes only an error, so that error fills both slots.
            Assert.Null(Call<string>(done => wrapper.StorePicture(token, "c-1", "ann.jpg", new byte[] { 1, 2, 3 }, e => done(e, e))).Error);
            // The server saved the exact bytes under the given file name.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(server.Files, "ann.jpg")));
            // The log shows which client type served these calls.
            app.WaitFor(deprecated ? "DEPRECATED web service client: " : "Created new web service client: ");
            // The V3 client's presets: each binding takes its https address.
            foreach (var preset in Enum.GetValues<BelnonoWebServiceV3.BelnonoWebServiceV3Client.EndpointConfiguration>())
                Assert.NotNull(new BelnonoWebServiceV3.BelnonoWebServiceV3Client(preset).ChannelFactory.CreateChannel());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheWebServiceWrapperHandsAFaultToEachCallback(bool deprecated)
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp(seed: Linked(server.Url, WebServiceMethod.SoapV3, deprecated));
            var wrapper = Wrapper(app);
            // A refused token reaches each callback as the error text, with null, or false for
            // ValidateToken, as the result.
            Assert.Equal((null, "Invalid token"), Call<string>(done => wrapper.AddHistory("nope", "org-7", "x", (r, e) => done(r, e))));
            Assert.Equal((null, "Invalid token"), Call<string>(done => wrapper.Search("nope", "roof", 1, 1, (r, e) => done(r, e))));
            Assert.Equal((null, "Invalid token"), Call<string>(done => wrapper.GetActivities("nope", DateTime.UtcNow, DateTime.UtcNow, (r, e) => done(r, e))));
            Assert.Equal((null, "Invalid token"), Call<string>(done => wrapper.GenerateWebAppToken("nope", (r, e) => done(r, e))));
            Assert.Equal((false, "Invalid token"), Call<bool>(done => wrapper.ValidateToken("nope", (r, e) => done(r, e))));
            Assert.Equal("Invalid token", Call<string>(done => wrapper.StorePicture("nope", "c-1", "x.jpg", new byte[0], e => done(e, e))).Error);
        }
    }
}
