/*
 * Starts the app on a fresh device through TestApp and waits for the lines it reports. The tests
 * cover the first page, the start page of a linked web app for each service method, and how an
 * address or method forced in the package's strings.xml or settings asset overrides the stored
 * settings. They also cover back, long press, a nativeComms request and page console output. Each
 * test seeds stored settings, edits the package or passes launch arguments before the start, then
 * matches the reported lines.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace Belnono.Tests
{
    // The app started by the host on a fresh device.
    public class AppStartTests
    {
        /// <summary>
        /// The page the app shows while no web app is linked; the first start and the back test
        /// both wait for it.
        /// </summary>
        const string LoginMethodPage = "page file:///android_asset/html/choose_login_method.html";

        /// <summary>A loopback address nothing listens on, so a load fails at once.</summary>
        static string DeadAddress()
        {
            // Port 0 lets the system pick a free port. Once Stop closes the listener nothing
            // accepts on that port, so a load is refused at once instead of waiting for a timeout.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>The package's forced settings: strings.xml's resources and Assets/BelnonoAppSettings.json.</summary>
        static Action<string> Forced(string stringsUrl, string stringsMethod, string jsonUrl, string jsonMethod) => package =>
        {
            // Edits the package directory it is handed: the two named string resources in
            // strings.xml get the first pair of values, and the JSON asset is rewritten with the
            // second pair. The tests pass $default$ for a value a source should leave unforced.
            var strings = Path.Combine(package, "Resources", "values", "strings.xml");
            var resources = XDocument.Load(strings);
            foreach (var element in resources.Root.Elements("string"))
            {
                if ((string)element.Attribute("name") == "BelnonoUrl")
                    element.Value = stringsUrl;
                if ((string)element.Attribute("name") == "BelnonoWebServiceMethod")
                    element.Value = stringsMethod;
            }
            resources.Save(strings);
            File.WriteAllText(Path.Combine(package, "Assets", "BelnonoAppSettings.json"),
                "{\"belnonoUrl\": \"" + jsonUrl + "\", \"belnonoWebServiceMethod\": \"" + jsonMethod + "\"}");
        };

        [Fact]
        public void TheFirstStartShowsTheLoginMethodPage()
        {
            using var app = new TestApp();
            app.WaitFor(LoginMethodPage);
        }

        [Theory]
        [InlineData(WebServiceMethod.Rest, null, "/app/?v=")]
        [InlineData(WebServiceMethod.SoapV3, null, "/mobile/activities.awp")]
        [InlineData(WebServiceMethod.SoapV1, "navigateTo=1", "/mobile/health_status.awp")]
        public void ALinkedWebAppOpensAtItsStartPage(WebServiceMethod method, string extra, string page)
        {
            var address = DeadAddress();
            // With no extra the launch gets no arguments. The seed stores the dead address, so the
            // expected load line appears without any server.
            using var app = new TestApp(extra == null ? null : new[] { "--extra", extra }, () =>
            {
                Settings.BelnonoUrl = address;
                Settings.WebServiceMethodToUse = method;
            });
            // For example, SoapV1 launched with the extra navigateTo=1 is expected to load the
            // address followed by /mobile/health_status.awp.
            app.WaitFor("load " + address + page);
        }

        [Fact]
        public void AForcedAddressLinksMarksTheUserAgentAndHidesLogoutOnTheErrorPage()
        {
            var address = DeadAddress();
            // Only the asset's address is forced; strings.xml and both methods keep $default$. The
            // stored method is therefore expected to become Rest, which is checked at the end.
            using var app = new TestApp(package: Forced("$default$", "$default$", address, "$default$"));
            // A forced address is expected to mark the user agent with a trailing "
            // mdm-controlled".
            app.WaitFor(line => line.StartsWith("useragent ") && line.EndsWith(" mdm-controlled"));
            app.WaitFor("load " + address + "/app/?v=");
            app.WaitFor("page file:///android_asset/html/error.html");
            // The address is dead, so the error page shows, and with a forced address its logout
            // button is hidden by script.
            app.WaitFor("script $('#btnLogout').hide();");
            Assert.Equal(WebServiceMethod.Rest, Settings.WebServiceMethodToUse);
        }

        [Theory]
        [InlineData("{0}", "$default$", "http://json.invalid", "SoapV3")]
        [InlineData("$default$", "SoapV1", "{0}", "Rest")]
        public void StringsXmlWinsOverTheSettingsAsset(string stringsUrl, string stringsMethod, string jsonUrl, string jsonMethod)
        {
            var address = DeadAddress();
            // In the first row strings.xml forces the address while the asset's SoapV3 method
            // still applies, giving activities.awp on the dead address rather than json.invalid.
            // In the second row strings.xml's SoapV1 beats the asset's Rest, and SoapV1 without
            // navigateTo also opens activities.awp.
            using var app = new TestApp(package: Forced(string.Format(stringsUrl, address), stringsMethod, string.Format(jsonUrl, address), jsonMethod));
            app.WaitFor("load " + address + "/mobile/activities.awp");
        }

        [Fact]
        public void AnUnparsableForcedMethodIsAWarningAndLeavesTheStoredOne()
        {
            var address = DeadAddress();
            // The seed stores SoapV3. The unparsable method in strings.xml only logs a warning,
            // and the app then loads activities.awp, the SoapV3 start page, on the asset's
            // address.
            using var app = new TestApp(seed: () => Settings.WebServiceMethodToUse = WebServiceMethod.SoapV3, package: Forced("$default$", "Bogus", address, "$default$"));
            Assert.Contains("Warning", app.WaitFor("Failed to parse 'BelnonoWebServiceMethod' setting: Bogus"));
            app.WaitFor("load " + address + "/mobile/activities.awp");
        }

        [Fact]
        public void BackRunsThePageHandlerALongPressFollowsTheActionModeAndConsoleLinesAreLogged()
        {
            using var app = new TestApp();
            app.WaitFor(LoginMethodPage);
            app.Send("back");
            app.WaitFor("script belnono.helpers.hardwareBackButton.backButtonPressed();");
            app.Send("select");
            app.WaitFor("actionmode FloatingActionMode");
            // A nativeComms request with id 1 that turns the custom action mode off; after it, a
            // long press gets the dummy mode instead of the floating one.
            var off = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"id\":\"1\",\"command\":\"changeActionMode\",\"data\":{\"enabled\":false}}"));
            app.Send("open belnono:nativeComms:" + off);
            app.WaitFor("script belnono.nativeComms.resolve('1'");
            app.Send("select");
            app.WaitFor("actionmode DummyActionMode");
            app.Send("console hello");
            // Console output is logged with the page's URL and line number 1.
            app.WaitFor("JS Console (file:///android_asset/html/choose_login_method.html:1): hello");
        }
    }
}
