using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Belnono.Tests
{
    // The web app's bridge (nativeComms and belnono: links) and page hooks, against the server stand-in.
    public class BridgeTests
    {
        const string LoginMethodPage = "page file:///android_asset/html/choose_login_method.html";
        /// <summary>
        /// Prefix of a reported VIEW intent. The tests append the expected URI and, for a stored
        /// file, its type.
        /// </summary>
        const string View = "intent android.intent.action.VIEW ";

        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        static string Decode(string base64) => Encoding.UTF8.GetString(Convert.FromBase64String(base64));

        /// <summary>
        /// For example, Comms("all", "getAppSettings") sends open belnono:nativeComms: followed by
        /// the base64 of {"id":"all","command":"getAppSettings","data":null}.
        /// </summary>
        static string Comms(string id, string command, object data = null) => "open belnono:nativeComms:" + B64(JsonConvert.SerializeObject(new { id, command, data }));

        /// <summary>
        /// A seed that stores the server address and the Rest method before the app starts, as a
        /// finished link would.
        /// </summary>
        static Action Linked(string url) => () =>
        {
            Settings.BelnonoUrl = url;
            Settings.WebServiceMethodToUse = WebServiceMethod.Rest;
        };

        /// <summary>
        /// Polls for up to 20 seconds. On failure the message lists every line reported so far,
        /// which shows where the app stopped.
        /// </summary>
        static void Until(TestApp app, Func<bool> condition) =>
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(20)), "Not within 20 s. Lines:\n" + string.Join("\n", app.Lines));

        /// <summary>The JSON the page gets for request id through belnono.nativeComms.resolve (or reject).</summary>
        static JToken Answer(TestApp app, string id, string kind = "resolve")
        {
            // For example, the line script belnono.nativeComms.resolve('get', 'eyJ...') gives back
            // the JSON encoded in eyJ....
            var start = "script belnono.nativeComms." + kind + "('" + id + "', '";
            string line = null;
            // Takes the first matching line, so ids must differ within a test; reusing an id would
            // return the earlier answer.
            Until(app, () => (line = app.Lines.FirstOrDefault(l => l.StartsWith(start))) != null);
            // Base64 never contains a quote or a parenthesis, so TrimEnd strips only the closing
            // "')" of the call.
            return JToken.Parse(Decode(line.Substring(start.Length).TrimEnd('\'', ')')));
        }

        /// <summary>Ann signs in through the web app's login page: nativeComms login version 3; both push registrations settle.</summary>
        static void LogIn(TestApp app)
        {
            // Only lines after this point are counted, so registration lines from an earlier
            // sign-in cannot satisfy the wait.
            var from = app.Lines.Length;
            app.Send(Comms("in", "login", new { username = "ann", password = "pw", version = 3 }));
            Answer(app, "in");
            Until(app, () => app.Lines.Skip(from).Count(line => line.Contains("Firebase token registration result: True")) >= 2);
        }

        /// <summary>Links the app by address as the login-method page does, opens the web app (its login page), and signs in.</summary>
        static void SignIn(TestApp app, TestServer server)
        {
            // Sends the server address the way the login-method page does. The app answers with a
            // startBelnonoApp script whose first quoted argument is the base64 of the URL to open.
            app.Send("open belnono:loginManually:" + B64(server.Url));
            // Splitting on quotes puts that first argument at index 1. The decoded URL is opened
            // as if the page had followed it.
            app.Send("open " + Decode(app.WaitFor("script startBelnonoApp('").Split('\'')[1]));
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            LogIn(app);
        }

        [Fact]
        public void AnAttachmentDownloadsWithTheBearerTokenIntoMediaStoreAndOpens()
        {
            using var server = new TestServer("--user", "ann:pw");
            File.WriteAllText(Path.Combine(server.Files, "report.pdf"), "%PDF report");
            using var app = new TestApp();
            SignIn(app, server);
            app.Send(Comms("get", "downloadAttachment", new { attachmentType = "correspondence", id = "42", filename = "report.pdf" }));
            // The answer comes first; the request is then looked for in the server's log, which
            // needs polling.
            var stored = Answer(app, "get");
            // 200: the server took the bearer token (without one it answers 401).
            Until(app, () => server.State.Requests.Contains("GET /api/file/correspondence-attachment/42?fileName=report.pdf 200"));
            var uri = (string)stored["Filename"];
            // On the default SDK level the file goes to the media store, so the answer names a
            // content URI, not a path.
            Assert.StartsWith("content://media/external/downloads/", uri);
            Assert.Equal(uri.Split('/').Last(), (string)stored["RelativeFilename"]);
            // Exactly one media row is expected. Its display name and MIME type come from the
            // request, and its _data file holds the downloaded bytes.
            var row = JArray.Parse(File.ReadAllText(Path.Combine(app.Device, "media.json"))).Single();
            Assert.Equal(("report.pdf", "application/pdf"), ((string)row["_display_name"], (string)row["mime_type"]));
            Assert.Equal("%PDF report", File.ReadAllText((string)row["_data"]));

            app.Send(Comms("open", "openStoredFile", new { filename = uri }));
            app.WaitFor(View + uri + " type=application/pdf");
            Answer(app, "open");

            // A missing file is rejected with the server's status text as Error.
            app.Send(Comms("gone", "downloadAttachment", new { attachmentType = "sales", id = "missing.doc" }));
            Assert.Equal("Not Found", (string)Answer(app, "gone", "reject")["Error"]);
        }

        [Fact]
        public void EachAttachmentKindReachesItsServerPathEncodedAndIsStoredApart()
        {
            using var server = new TestServer("--user", "ann:pw");
            // The space becomes + and the & becomes %26 in the encoded name. The id 7/8 is kept as
            // one path segment as 7%2F8.
            const string name = "a b&c.txt", encoded = "a+b%26c.txt";
            File.WriteAllText(Path.Combine(server.Files, name), "kinds");
            using var app = new TestApp();
            SignIn(app, server);
            var kinds = new (string Kind, object Data, string Target)[]
            {
                ("correspondence", new { id = "7/8", filename = name }, "correspondence-attachment/7%2F8?fileName=" + encoded),
                ("organization", new { id = name }, "organization-attachment/" + encoded),
                ("contact", new { id = name }, "contact-attachment/" + encoded),
                ("object", new { id = name }, "object-attachment/" + encoded),
                ("activity", new { id = name }, "appointment-attachment/" + encoded),
                ("sales", new { id = name }, "sales-attachment/" + encoded),
                ("mpm", new { filename = name }, "mpm-attachment?fileName=" + encoded),
                ("custom", new { url = "custom/list?fileName=a%20b%26c.txt" }, "custom%2Flist%3FfileName%3Da%2520b%2526c.txt")
            };
            // All at once, as a page may ask: each answer names its own stored file.
            foreach (var kind in kinds)
            {
                // Each request uses the kind as its id, so every answer below can be found
                // separately.
                var data = JObject.FromObject(kind.Data);
                data["attachmentType"] = kind.Kind;
                app.Send(Comms(kind.Kind, "downloadAttachment", data));
            }
            // The custom kind's whole URL is escaped as one segment, so its own %20 and %26 turn
            // into %2520 and %2526.
            var stored = kinds.Select(kind => (string)Answer(app, kind.Kind)["Filename"]).ToList();
            foreach (var kind in kinds)
                Until(app, () => server.State.Requests.Contains("GET /api/file/" + kind.Target + " 200"));
            // Distinct URIs show that no two downloads overwrote each other.
            Assert.Equal(kinds.Length, stored.Distinct().Count());
            var rows = JArray.Parse(File.ReadAllText(Path.Combine(app.Device, "media.json")));
            // A row is matched to its URI by the _id at the URI's end, and each stored file must
            // hold the server's content.
            Assert.All(stored, uri => Assert.Equal("kinds", File.ReadAllText((string)rows.Single(row => uri.EndsWith("/" + row["_id"]))["_data"])));
        }

        [Fact]
        public void BeforeAndroid10AnAttachmentGoesToTheDownloadsFolderWithPermissionAndTheDownloadManager()
        {
            using var server = new TestServer("--user", "ann:pw");
            File.WriteAllText(Path.Combine(server.Files, "report.pdf"), "%PDF report");
            // SDK 28 is Android 9. Here storage permission is requested and the file is saved by
            // path in Download.
            using var app = new TestApp(new[] { "--sdk", "28" });
            SignIn(app, server);
            var path = Path.Combine(app.Device, "Download", "report.pdf");
            app.Send(Comms("get", "downloadAttachment", new { attachmentType = "mpm", filename = "report.pdf" }));
            app.WaitFor("permission granted android.permission.READ_EXTERNAL_STORAGE,android.permission.WRITE_EXTERNAL_STORAGE");
            // 11 is the byte length of "%PDF report".
            app.WaitFor("download report.pdf " + path + " application/pdf 11 bytes");
            Assert.Equal(path, (string)Answer(app, "get")["Filename"]);
            Assert.Equal("%PDF report", File.ReadAllText(path));

            app.Send(Comms("open", "openStoredFile", new { filename = path }));
            // Opening a plain path still gives a content URI, one that ends with /root followed by
            // the file's path.
            app.WaitFor(line => line.StartsWith(View + "content://") && line.EndsWith("/root" + path + " type=application/pdf"));
        }

        [Fact]
        public void SettingsFromTheWebAppAreStoredAppliedAndAnswered()
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp();
            SignIn(app, server);
            // A text zoom of 130 is applied to the view, reported as textzoom 130, and stored.
            app.Send(Comms("zoom", "changeSetting", new { name = "TextZoom", value = "130" }));
            app.WaitFor("textzoom 130");
            Answer(app, "zoom");
            Assert.Equal(130, Settings.TextZoom);

            // The server's token set for ann is shared with the server's threads, so the test
            // locks it each time it reads it.
            var pushTokens = server.State.PushTokens["ann"];
            app.Send(Comms("off", "changeSetting", new { name = "PushNotifications", value = "false" }));
            Answer(app, "off");
            lock (pushTokens)
                Assert.Empty(pushTokens);
            app.Send(Comms("on", "changeSetting", new { name = "PushNotifications", value = "true" }));
            // Turning push back on reports a new token. The wait ends only when the server holds
            // that exact token.
            var token = app.WaitFor("push token ").Substring("push token ".Length);
            Answer(app, "on");
            Until(app, () =>
            {
                lock (pushTokens)
                    return pushTokens.Contains(token);
            });

            app.Send(Comms("pin", "changeSetting", new { name = "PinnedNavigationApp", value = "waze" }));
            Answer(app, "pin");
            app.Send(Comms("mode", "changeActionMode", new { enabled = false }));
            Answer(app, "mode");
            app.Send("select");
            // After changeActionMode disables the custom mode, a long press gets the dummy action
            // mode.
            app.WaitFor("actionmode DummyActionMode");

            app.Send(Comms("all", "getAppSettings"));
            var settings = Answer(app, "all");
            // getAppSettings answers the stored values; the method is given by name.
            Assert.Equal((130, "waze", server.Url, "Rest"), ((int)settings["TextZoom"], (string)settings["PinnedNavigationApp"], (string)settings["BelnonoUrl"], (string)settings["WebServiceMethodToUse"]));
            Assert.Contains("(Info) Unregistering firebase token.", (string)settings["Log"]);
            app.Send(Comms("name", "getDeviceName"));
            Assert.StartsWith("Android ", (string)Answer(app, "name"));

            app.Send(Comms("what", "frobnicate"));
            // An unknown command is rejected, and the reject names the command.
            Assert.Equal(new JObject { ["Error"] = "COMMAND_NOT_FOUND", ["Command"] = "frobnicate" }, Answer(app, "what", "reject"));
            app.Send(Comms("bad", "changeSetting", new { name = "PushNotifications", value = "maybe" }));
            // A boolean setting given a value that cannot be parsed is rejected with that value in
            // the message.
            Assert.Equal("Failed to parse value: maybe", (string)Answer(app, "bad", "reject")["Error"]);
        }

        [Fact]
        public void MapsOpenByUrlNavigationAppAddressLocationAndTheOldDestination()
        {
            // Registers com.waze as an installed app that handles waze, so getNavAppSupport lists
            // only waze.
            using var app = new TestApp(new[] { "--app", "com.waze=waze" });
            app.Send(Comms("apps", "getNavAppSupport"));
            Assert.Equal(new[] { "waze" }, Answer(app, "apps")["SupportedApps"].ToObject<string[]>());
            // Spaces become %20 and the comma %2C. An address is joined with spaces under geo:0,0,
            // with the name in parentheses. Coordinates fill both the geo point and the query.
            // Version 1 sends its destination to geo.
            foreach (var (data, intent) in new (object, string)[]
            {
                (new { url = "https://maps.google.com/?q=Dam+1" }, "https://maps.google.com/?q=Dam+1"),
                (new { version = 2, navigationApp = "waze", destination = "Dam 1" }, "waze://?navigate=yes&q=Dam%201"),
                (new { version = 2, navigationApp = "google-maps", destination = "Dam 1" }, "comgooglemaps://?daddr=Dam%201"),
                (new { version = 2, name = "Office", street = "Dam 1", city = "Amsterdam", country = "NL" }, "geo:0,0?q=Dam%201%20Amsterdam%20NL(Office)"),
                (new { version = 2, name = "Office", latitude = 52.37, longitude = 4.89 }, "geo:52.37,4.89?q=52.37,4.89(Office)"),
                (new { version = 1, destination = "Dam 1, Amsterdam" }, "geo:0,0?q=Dam%201%2C%20Amsterdam")
            })
            {
                app.Send(Comms("map", "openMap", data));
                app.WaitFor(View + intent);
            }
        }

        [Fact]
        public void PagesGetTheirScriptsWhenTheyFinishLoading()
        {
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp(seed: () =>
            {
                Linked(server.Url)();
                Settings.UserName = "o'neil";
            });
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            app.WaitFor("$('#FormLogin') .removeAttr('onsubmit')");
            // The stored username o'neil is filled in with its apostrophe escaped as \', so the
            // script's quoted string stays intact.
            app.WaitFor("$('#pUsername').val('o\\'neil');");
            LogIn(app);
            foreach (var (page, script) in new[]
            {
                ("organizations.awp", "downloadMimeAttachment = function(filename) { var url = \"http://belnono:downloadFile:download_file.awp"),
                ("contact.awp", "downloadAttachment = function(filename) { var url = \"download_file.awp?filename=\""),
                ("settings.awp", "href=\"javascript:showLog();\">Show log</a>"),
                ("view_correspondence.awp", ".attr('href', 'http://belnono:downloadFile:' + $(this).attr('href'));")
            })
            {
                app.Send("open " + server.Url + "/mobile/" + page);
                app.WaitFor("page " + server.Url + "/mobile/" + page);
                // Each page gets a script after loading; only a distinctive fragment of it is
                // matched.
                app.WaitFor(line => line.StartsWith("script ") && line.Contains(script));
            }
        }

        [Fact]
        public void AFailedLoadShowsTheErrorPageRetryLoadsAgainAndLogoutUnlinksKeepingTheKeys()
        {
            // Same trick as a dead address: the port is free and nothing listens once Stop is
            // called, so loading it is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Filled in the seed so their values before the start can be compared after logout.
            string rd = null, iv = null;
            using var app = new TestApp(seed: () =>
            {
                Linked(address)();
                Settings.TextZoom = 150;
                Settings.EnableNotifications = false;
                (rd, iv) = (Settings.RD, Settings.IV);
            });
            // The refused load is reported with code -6 and ERR_CONNECTION_REFUSED before the
            // error page shows.
            app.WaitFor("error -6 net::ERR_CONNECTION_REFUSED " + address + "/app/?v=");
            app.WaitFor("page file:///android_asset/html/error.html");
            app.Send("open belnono:retryConnection");
            app.WaitFor("load " + address + "/app/?v=");
            app.WaitFor("page file:///android_asset/html/error.html");
            app.Send("open belnono:logout");
            app.WaitFor(LoginMethodPage);
            // Logout clears the address and method and resets the text zoom from 150 to 100. The
            // values captured in the seed and the disabled notifications stay as they were.
            Assert.Equal(("", WebServiceMethod.Unset, 100), (Settings.BelnonoUrl, Settings.WebServiceMethodToUse, Settings.TextZoom));
            Assert.Equal((rd, iv, false), (Settings.RD, Settings.IV, Settings.EnableNotifications));
        }

        [Fact]
        public void TheLogTakesPageLinesIsShownMailedAndGetsTheDiagnostics()
        {
            using var server = new TestServer();
            using var app = new TestApp(seed: Linked(server.Url));
            app.Send("open belnono:logMessage:" + B64("hello from the page"));
            // Page messages go to the log at Info level under the Belnono tag.
            app.WaitFor("log I/Belnono: (Info) hello from the page");
            app.Send("open belnono:browseLocal:" + B64("html/show_log.html"));
            app.WaitFor("page file:///android_asset/html/show_log.html");
            app.Send("open belnono:getLogContent");
            // updateLogContent receives the log as base64 inside atob; the first quoted argument
            // is decoded.
            Assert.Contains("(Info) hello from the page", Decode(app.WaitFor("script updateLogContent(atob('").Split('\'')[1]));
            app.Send("open belnono:sendLogAsMail");
            var mail = app.WaitFor("intent android.intent.action.CHOOSER ");
            // The mail is a chooser wrapping a text/plain SEND with the support address and
            // subject, and its body includes the log.
            Assert.Contains("(android.intent.action.SEND type=text/plain android.intent.extra.EMAIL=[support@helpdesk.example] android.intent.extra.SUBJECT=Belnono App Log", mail);
            Assert.Contains("(Info) hello from the page", mail);

            app.Send("open belnono:diagnostics");
            app.WaitFor("(Info)   - Rest api test successful. Content: {\"buildVersion\"");
            app.WaitFor("(Info)   - Testing Belnono url: https://status.example", 60);
            app.WaitFor("(Info) Diagnostics completed.", 60);
            app.WaitFor("script showLog();");
            // belnono: links are handled by the app, so none of them is ever loaded as a page.
            Assert.DoesNotContain(app.Lines, line => line.StartsWith("load belnono:"));
        }

        [Fact]
        public void OtherLinksStoreNotificationsOpenDownloadsOutsideHandleTheOverlayAndFlushCookies()
        {
            // The listener is started but never accepts or answers. A load to it hangs, which
            // keeps the loading overlay up.
            using var slow = new TcpListener(IPAddress.Loopback, 0);
            slow.Start();
            using var server = new TestServer("--user", "ann:pw");
            using var app = new TestApp();
            // A page that never answers keeps the overlay up until the page hides it.
            app.Send("open http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port + "/");
            app.WaitFor("view LoadingOverlay visible");
            app.Send("open belnono:hideLoadingOverlay");
            app.WaitFor("view LoadingOverlay gone");

            SignIn(app, server);
            app.Send("open belnono:disableNotifications");
            Until(app, () => !Settings.EnableNotifications);
            app.Send("open belnono:enableNotifications");
            Until(app, () => Settings.EnableNotifications);
            // The rest of a downloadFile link is taken relative to the linked server and opened
            // outside the app.
            app.Send("open http://belnono:downloadFile:download_file.awp?filename=a.pdf&mode=MFCP");
            app.WaitFor(View + server.Url + "/download_file.awp?filename=a.pdf&mode=MFCP");

            app.Send("open " + server.Url + "/mobile/activities.awp");
            app.WaitFor("view LoadingOverlay visible");
            app.WaitFor("page " + server.Url + "/mobile/activities.awp");
            app.WaitFor("view LoadingOverlay gone");

            var cookies = Path.Combine(app.Device, "data", "app_webview", "cookies.json");
            // The cookie file is deleted first, so the wait below can only pass if flushCookies
            // writes it again with the sign-in's authToken.
            File.Delete(cookies);
            app.Send("open belnono:flushCookies");
            Until(app, () => File.Exists(cookies) && File.ReadAllText(cookies).Contains("\"authToken\""));
        }

        [Theory]
        [InlineData("{0}/mobile/activities.awp", false)]
        [InlineData("file:///android_asset/html/show_log.html", false)]
        [InlineData("https://login.microsoftonline.com/common/oauth2/authorize", false)]
        [InlineData("{0}/temp/notes.txt", true)]
        [InlineData("https://other.example/page", true)]
        [InlineData("mailto:ann@example.com", true)]
        public void TheWebAppsAndMicrosoftSignInLinksStayInTheAppOthersOpenOutside(string link, bool outside)
        {
            using var server = new TestServer();
            using var app = new TestApp(seed: Linked(server.Url));
            var url = string.Format(link, server.Url);
            app.Send("open " + url);
            // A path on the same server can still open outside: /temp/notes.txt leaves the app
            // while /mobile/ pages load inside it.
            app.WaitFor((outside ? View : "load ") + url);
        }
    }
}
