/*
 * Drives the app through a TestApp that reads its output lines and sends it device events: files
 * shared at start, push messages and taps, the page's file input with permission answers, and
 * certificate errors with the dialog they raise. Calls from the page go as "open
 * belnono:nativeComms:" plus base64 JSON carrying an id, and Resolved reads back the JSON of the
 * resolve reported for that id. Sharing writes files before start, SignedIn links and signs in
 * through the UI, and Linked seeds settings for an already linked device. Each test waits for
 * output lines in the order the app produces them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Belnono.Tests
{
    // What the phone and the world do to the app: shares, pushes, the page's file input, certificate errors.
    public class DeviceEventTests
    {
        /// <summary>
        /// The local page shown while the device is not linked; tests wait for it before sending
        /// page commands.
        /// </summary>
        const string LoginMethodPage = "page file:///android_asset/html/choose_login_method.html";
        const string Vcard = "BEGIN:VCARD\r\nVERSION:3.0\r\nFN:Ann Example\r\nEND:VCARD\r\n";
        /// <summary>
        /// Starts with the eight-byte PNG signature, followed by a few body bytes, so the app
        /// reports it as image/png.
        /// </summary>
        static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };

        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// The id ties this call to the resolve that answers it, which Resolved matches on.
        /// </summary>
        static string Comms(string id, string command, object data = null) => "open belnono:nativeComms:" + B64(JsonConvert.SerializeObject(new { id, command, data }));

        /// <summary>The JSON a reported resolve('ID', 'B64JSON') carries.</summary>
        static JToken Resolved(TestApp app, string id) => JToken.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(
            Regex.Match(app.WaitFor("script belnono.nativeComms.resolve('" + id + "'"), "'([^']*)'\\)").Groups[1].Value)));

        /// <summary>The app started with --send of the named files, written first into the device's folder (Download, or data: the app's own).</summary>
        static TestApp Sharing(string folder, params string[] names)
        {
            // Each name becomes a "--send" pair, so two names give four arguments with the names
            // at indexes 1 and 3.
            var args = names.SelectMany(name => new[] { "--send", name }).ToArray();
            // The seed action writes the files, and the arguments then point at them.
            return new TestApp(args, () =>
            {
                // Steps over the "--send" entries and visits only the names.
                for (var i = 1; i < args.Length; i += 2)
                {
                    // Creates Download or data under the phone's folder if it is missing.
                    var path = Path.Combine(Directory.CreateDirectory(Path.Combine(Stubs.Phone.Directory, folder)).FullName, args[i]);
                    // A .vcf name gets the vCard text; any other name gets the PNG bytes.
                    File.WriteAllBytes(path, path.EndsWith(".vcf") ? Encoding.UTF8.GetBytes(Vcard) : Png);
                    // The argument is replaced in place by the full path, so the app receives
                    // absolute paths.
                    args[i] = path;
                }
            });
        }

        /// <summary>A new device linked to the server by the address login and signed in as ann through nativeComms login version 3.</summary>
        static TestApp SignedIn(TestServer server)
        {
            var app = new TestApp();
            // If any wait fails, the app is disposed before the exception goes on, so no running
            // app is left behind.
            try
            {
                app.WaitFor(LoginMethodPage);
                // The address is passed base64-encoded after loginManually.
                app.Send("open belnono:loginManually:" + B64(server.Url));
                app.WaitFor("script startBelnonoApp(");
                app.Send(Comms("login", "login", new { username = "ann", password = "pw", version = 3 }));
                // Waiting for the login resolve makes sure the sign-in has finished before the
                // caller continues.
                app.WaitFor("script belnono.nativeComms.resolve('login'");
                return app;
            }
            catch
            {
                app.Dispose();
                throw;
            }
        }

        /// <summary>A device linked to the web app at the server's (https) address.</summary>
        static Action Linked(TestServer server, bool cloud) => () =>
        {
            // These settings make the app start already linked over REST, with the cloud flag
            // chosen by the caller.
            Settings.BelnonoUrl = server.Url;
            Settings.WebServiceMethodToUse = WebServiceMethod.Rest;
            Settings.UseBelnonoCloud = cloud;
        };

        [Theory]
        [InlineData("SEND", "card.vcf")]
        [InlineData("SEND_MULTIPLE", "card.vcf", "face.png")]
        public void SharedFilesAreHandedToThePageOnce(string action, params string[] names)
        {
            // Disposing the app at the end of the test stops it.
            using var app = Sharing("Download", names);
            // The trailing space keeps SEND from also matching SEND_MULTIPLE.
            app.WaitFor("activity MainActivity android.intent.action." + action + " ");
            app.WaitFor(LoginMethodPage);
            app.Send(Comms("1", "getPageIntent"));
            var intent = Resolved(app, "1");
            Assert.Equal(Vcard, (string)intent["vcard"]);
            Assert.Equal("card.vcf", (string)intent["vcardFilename"]);
            // Only the two-file share carries a photo; with one file the photo and its MIME type
            // are null.
            Assert.Equal(names.Length > 1 ? Convert.ToBase64String(Png) : null, (string)intent["photo"]);
            Assert.Equal(names.Length > 1 ? "image/png" : null, (string)intent["photoMimeType"]);
            // The same request again returns null, because the shared data is handed over only
            // once.
            app.Send(Comms("2", "getPageIntent"));
            Assert.Equal(JTokenType.Null, Resolved(app, "2").Type);
        }

        [Fact]
        public void AFileSharedFromTheAppsOwnDataIsIgnored()
        {
            using var app = Sharing("data", "card.vcf");
            // A file in the app's own data folder is logged and dropped, so the page gets nothing.
            app.WaitFor("Ignoring uri in application data directory: ");
            app.WaitFor(LoginMethodPage);
            app.Send(Comms("1", "getPageIntent"));
            Assert.Equal(JTokenType.Null, Resolved(app, "1").Type);
        }

        [Fact]
        public void ThePushTokenReachesTheServerAndATappedNotificationReachesThePage()
        {
            // The server accepts user ann with password pw.
            using var server = new TestServer("--user", "ann:pw");
            using var app = SignedIn(server);
            // The file is read each time, because the token changes after the "token" command.
            string Token() => File.ReadAllText(Path.Combine(app.Device, "data", "firebase_token"));
            app.WaitFor("Firebase token registration result: True");
            Assert.Contains(Token(), server.State.PushTokens["ann"]);

            // At start, when signed in.
            server.State.PushTokens.Clear();
            app.Restart();
            app.WaitFor("Firebase token registration result: True");
            Assert.Contains(Token(), server.State.PushTokens["ann"]);

            // Fields are URL-encoded, so %20 becomes a space in the notification text.
            app.Send("push message=New%20task&body=Call%20Bob&notificationType=task&id=42");
            app.WaitFor("notification New task: Call Bob");
            app.Send("tap");
            // The tap reopens MainActivity with MAIN, and the web app page loads before the intent
            // is asked for.
            app.WaitFor("activity MainActivity android.intent.action.MAIN ");
            app.WaitFor(line => line.StartsWith("page " + server.Url));
            app.Send(Comms("1", "getPageIntent"));
            var intent = Resolved(app, "1");
            Assert.True((bool)intent["firebaseCloudMessagingResult"]);
            // Each push field is handed over under its own key with its decoded value.
            Assert.Equal(new[] { "New task", "Call Bob", "task", "42" }, new[] { "message", "body", "notificationType", "id" }.Select(key => (string)intent[key]));

            // A fresh push token from the device must reach the server as well.
            app.Send("token");
            var fresh = app.WaitFor("push token ").Substring("push token ".Length);
            app.WaitFor("Firebase token registration result: True");
            Assert.Contains(fresh, server.State.PushTokens["ann"]);
        }

        [Fact]
        public void APushWithoutBodyPostsNothingAndATapWithoutNotificationTypeHandsNothing()
        {
            using var app = new TestApp();
            app.WaitFor("push token ");
            app.WaitFor(LoginMethodPage);
            // A push without a body shows no notification; the next push's notification is awaited
            // so the first one has certainly been handled before the check below.
            app.Send("push message=Title%20only");
            app.Send("push message=Hello&body=World");
            app.WaitFor("notification Hello: World");
            Assert.DoesNotContain(app.Lines, line => line.StartsWith("notification Title only"));
            app.Send("tap");
            app.WaitFor(LoginMethodPage);
            app.Send(Comms("1", "getPageIntent"));
            // A tap on a notification without notificationType leaves nothing for the page.
            Assert.Equal(JTokenType.Null, Resolved(app, "1").Type);
        }

        [Fact]
        public void TheFileInputAsksPermissionsOpensTheChooserAndHandsThePickedFile()
        {
            // Registers a camera app that handles IMAGE_CAPTURE, so the chooser offers it as an
            // initial intent.
            using var app = new TestApp(new[] { "--app", "com.android.camera=android.media.action.IMAGE_CAPTURE" });
            app.WaitFor(LoginMethodPage);
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(app.Device, "Download")).FullName, "notes.txt");
            File.WriteAllText(file, "notes");
            app.Send("upload");
            // Storage and camera permissions are asked for together in one request.
            app.WaitFor("permission granted android.permission.READ_EXTERNAL_STORAGE,android.permission.WRITE_EXTERNAL_STORAGE,android.permission.CAMERA");
            // The camera's output is a file under DCIM/Camera whose name starts with this prefix
            // and ends in a timestamp.
            app.WaitFor("android.intent.extra.INITIAL_INTENTS=[(android.media.action.IMAGE_CAPTURE package=com.android.camera output=file://" + app.Device + "/DCIM/Camera/belnono-camera-capture-");
            app.Send("pick " + file);
            // The picked file reaches the page as a one-item list.
            app.WaitFor("upload [file://" + file + "]");
            app.Send("upload");
            app.WaitFor("intent android.intent.action.CHOOSER");
            // Picking nothing gives null to the page.
            app.Send("pick");
            app.WaitFor("upload null");
        }

        [Fact]
        public void ARefusedPermissionStillOpensTheChooserAndNoDataMeansTheCameraPhoto()
        {
            using var app = new TestApp(new[] { "--deny-permissions" });
            app.WaitFor(LoginMethodPage);
            // Taken before the upload, so the loop below covers the second the capture name was
            // stamped in.
            var asked = DateTime.Now;
            app.Send("upload");
            app.WaitFor("permission denied ");
            var toast = app.WaitFor("toast ");
            var chooser = app.WaitFor("intent android.intent.action.CHOOSER");
            // The toast about the refusal comes before the chooser opens.
            Assert.True(Array.IndexOf(app.Lines, toast) < Array.IndexOf(app.Lines, chooser));

            // The camera app writes its photo to the output the app named (by the second) and answers without data.
            var camera = Path.Combine(app.Device, "DCIM", "Camera");
            // One file per second from a second before the request to a second after now; asked at
            // 10:00:00.4 and reaching the loop at 10:00:01.2, it writes 09:59:59, 10:00:00 and
            // 10:00:01.
            for (var second = asked.AddSeconds(-1); second <= DateTime.Now.AddSeconds(1); second = second.AddSeconds(1))
                File.WriteAllText(Path.Combine(camera, "belnono-camera-capture-" + second.ToString("yyyyMMdd-HHmmss") + ".jpg"), "photo");
            app.Send("pick");
            // With no data in the answer, the app hands over the capture file it named.
            app.WaitFor("upload [file://" + camera + "/belnono-camera-capture-");
        }

        [Fact]
        public void AnAcceptedCertificateLoadsThePageAndIsNotAskedAgain()
        {
            // The server presents a certificate the device does not trust.
            using var server = new TestServer("--https");
            // An acceptance kept for the address alone does not cover the certificate the server shows now.
            using var app = new TestApp(seed: () => { Linked(server, false)(); Settings.AcceptSSLErrorFrom = server.Url; });
            // The error comes for the web app page the linked device opens first.
            app.WaitFor("sslerror Untrusted " + server.Url + "/app/?v=");
            app.WaitFor("dialog Belnono: ");
            // The back button leaves the question open.
            app.Send("back");
            // Answering yes after the back press still accepts, so back did not close the
            // question.
            app.Send("dialog yes");
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            // The accepted setting now holds the address, a space and more, so a bare address, as
            // seeded above, does not match.
            Assert.StartsWith(server.Url + " ", Settings.AcceptSSLErrorFrom);
            app.Restart();
            app.WaitFor("page " + server.Url + "/mobile/login.awp");
            // After the restart the kept acceptance covers this certificate, so no dialog appears.
            Assert.DoesNotContain(app.Lines, line => line.StartsWith("dialog "));
        }

        [Theory]
        [InlineData(false, "no")]
        [InlineData(true, "yes")]
        public void ARefusedOrCloudCertificateCancelsTheLoad(bool cloud, string answer)
        {
            using var server = new TestServer("--https");
            using var app = new TestApp(seed: Linked(server, cloud));
            // With the cloud flag the dialog offers only OK, so even "yes" cannot accept.
            Assert.Equal(cloud, app.WaitFor("dialog Belnono: ").EndsWith(" [OK]"));
            app.Send("dialog " + answer);
            app.WaitFor("sslerror cancelled " + server.Url + "/app/?v=");
            // Only outside the cloud does a refusal also close MainActivity.
            if (!cloud)
                app.WaitFor("finish MainActivity");
            // Nothing is kept in either case.
            Assert.Equal("", Settings.AcceptSSLErrorFrom);
        }
    }
}
