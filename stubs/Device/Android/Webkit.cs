// Stand-in for Android's WebView (Android.Webkit, Android.Net.Http): assets are read from the app's
// package, http(s) pages really fetched (cookies, user agent, redirects) on a worker thread with the
// callbacks on the main thread; certificate errors go to the client; javascript: URLs are reported
// (no JS engine here) with their atob('…') payload decoded. MimeTypeMap asks the MimeTypes package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Newtonsoft.Json;
using Stubs;

namespace Android.Net.Http
{
    public enum SslErrorType
    {
        Notyetvalid = 0,
        Expired = 1,
        Idmismatch = 2,
        Untrusted = 3,
        DateInvalid = 4,
        Invalid = 5,
        MaxError = 6
    }

    public sealed class SslCertificate : Java.Lang.Object
    {
        internal SslCertificate(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        internal X509Certificate2 Certificate { get; }

        public static Bundle SaveState(SslCertificate certificate)
        {
            if (certificate == null)
                return null;
            var state = new Bundle();
            // Only the encoded certificate goes into the bundle here; Android's SaveState also
            // puts in the issued-to and issued-by names and the two validity dates.
            state.PutByteArray("x509-certificate", certificate.Certificate.RawData);
            return state;
        }
    }

    public sealed class SslError : Java.Lang.Object
    {
        internal SslError(SslErrorType primaryError, SslCertificate certificate, string url)
        {
            PrimaryError = primaryError;
            Certificate = certificate;
            Url = url;
        }

        public SslErrorType PrimaryError { get; }

        public SslCertificate Certificate { get; }

        public string Url { get; }
    }
}

namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6,
        Io = -7,
        Timeout = -8,
        RedirectLoop = -9,
        UnsupportedScheme = -10,
        FailedSslHandshake = -11,
        BadUrl = -12,
        FileNotFound = -14
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public sealed class ConsoleMessage : Java.Lang.Object
    {
        readonly string message, sourceId;
        readonly int lineNumber;

        public ConsoleMessage(string message, string sourceId, int lineNumber)
        {
            this.message = message;
            this.sourceId = sourceId;
            this.lineNumber = lineNumber;
        }

        public string Message() => message;

        public string SourceId() => sourceId;

        public int LineNumber() => lineNumber;
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
            /// <summary>The picked file's URI from an Ok result with data, else null.</summary>
            public static Android.Net.Uri[] ParseResult(int resultCode, Intent data) =>
                resultCode == (int)App.Result.Ok && data?.DataString != null ? new[] { Android.Net.Uri.Parse(data.DataString) } : null;
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        [Obsolete("Deprecated in API level 24")]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        [Obsolete("Deprecated in API level 23")]
        public virtual void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
        }

        /// <summary>Android's default refuses the certificate.</summary>
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error) => handler.Cancel();
    }

    public sealed class SslErrorHandler : Java.Lang.Object
    {
        readonly Action proceed, cancel;

        internal SslErrorHandler(Action proceed, Action cancel)
        {
            this.proceed = proceed;
            this.cancel = cancel;
        }

        public void Proceed() => Phone.RunOnMainThread(proceed);

        public void Cancel() => Phone.RunOnMainThread(cancel);
    }

    public class WebSettings : Java.Lang.Object
    {
        string userAgent = DefaultUserAgent();
        int textZoom = 100;

        public enum RenderPriority
        {
            Normal,
            High,
            Low
        }

        public string UserAgentString
        {
            get => userAgent;
            set
            {
                // As on Android, null gives the default back.
                value ??= DefaultUserAgent();
                if (value != userAgent)
                    Phone.Report("useragent", value);
                userAgent = value;
            }
        }

        public int TextZoom
        {
            get => textZoom;
            set
            {
                if (value != textZoom)
                    Phone.Report("textzoom", value.ToString());
                textZoom = value;
            }
        }

        public bool JavaScriptEnabled { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        public bool DomStorageEnabled { get; set; }

        internal RenderPriority Priority { get; private set; }

        internal bool GeolocationEnabled { get; private set; }

        internal bool AppCacheEnabled { get; private set; }

        public void SetRenderPriority(RenderPriority priority) => Priority = priority;

        public void SetGeolocationEnabled(bool flag) => GeolocationEnabled = flag;

        public void SetAppCacheEnabled(bool flag) => AppCacheEnabled = flag;

        /// <summary>The system WebView's user agent on this phone's Android release and model.</summary>
        static string DefaultUserAgent()
        {
            var sdk = Phone.SdkInt;
            var release = sdk >= 33 ? (sdk - 20).ToString() : sdk >= 31 ? "12" : sdk >= 28 ? (sdk - 19).ToString()
                : new Dictionary<int, string> { { 27, "8.1.0" }, { 26, "8.0.0" }, { 25, "7.1.1" }, { 24, "7.0" }, { 23, "6.0" }, { 22, "5.1" } }.GetValueOrDefault(sdk, "5.0");
            // The Chrome part of this string is fixed, whereas a real device reports the version
            // of the WebView it has installed.
            return "Mozilla/5.0 (Linux; Android " + release + "; " + Xamarin.Essentials.DeviceInfo.Model
                + "; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/120.0.6099.230 Mobile Safari/537.36";
        }
    }

    public class WebView : View
    {
        const string AssetPrefix = "file:///android_asset/";

        WebViewClient client = new WebViewClient();
        int loads;
        readonly HashSet<string> proceeded = new HashSet<string>();

        public WebView(Context context)
            : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The certificate of the page shown, if it came over https.</summary>
        public SslCertificate Certificate { get; private set; }

        public string Url { get; private set; }

        internal WebChromeClient ChromeClient { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient client) => ChromeClient = client;

        /// <summary>Nothing is cached here: every load is fetched anew.</summary>
        public void ClearCache(bool includeDiskFiles) => CheckCaller();

        /// <summary>Nothing goes back here: no history is kept.</summary>
        public void ClearHistory() => CheckCaller();

        public void LoadUrl(string url)
        {
            CheckCaller();
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                Phone.Report("script", Script(url));
                return;
            }
            Phone.Report("load", url);
            var load = ++loads;
            var session = Phone.Session;
            var userAgent = Settings.UserAgentString;
            Task.Run(async () =>
            {
                var page = await Fetch(url, userAgent);
                if (session == Phone.Session)
                    Phone.Post(() => Show(load, url, page));
            });
        }

        /// <summary>The page goes to URL (a click or a script): the client may take it over.</summary>
        internal void Navigate(string url)
        {
#pragma warning disable CS0618 // Android still calls the deprecated callback when it is overridden.
            if (!client.ShouldOverrideUrlLoading(this, url))
                LoadUrl(url);
#pragma warning restore CS0618
        }

        /// <summary>A long press on text: the view starts its selection bar (copy, share, select all).</summary>
        internal ActionMode LongPress() => StartActionMode(new SelectionCallback(), ActionModeType.Floating);

        sealed class SelectionCallback : Java.Lang.Object, ActionMode.ICallback
        {
            public bool OnCreateActionMode(ActionMode mode, IMenu menu)
            {
                menu.Add("Copy");
                menu.Add("Share");
                menu.Add("Select all");
                return true;
            }
        }

        sealed class Page
        {
            public string Url;
            public ClientError? Error;
            public string Description;
            public SslError SslError;
            public X509Certificate2 Certificate;
            public string Text;
        }

        void Show(int load, string requested, Page page)
        {
            // A later LoadUrl replaced this one.
            if (load != loads)
                return;
            if (page.SslError != null)
            {
                Phone.Report("sslerror", page.SslError.PrimaryError + " " + page.Url);
                var host = new System.Uri(page.Url).Authority;
                // Here, proceeding adds the host to this view's accepted set and starts the
                // requested URL over from the beginning, whereas Android's Proceed carries on with
                // the load that hit the error.
                client.OnReceivedSslError(this, new SslErrorHandler(() =>
                {
                    lock (proceeded)
                        proceeded.Add(host);
                    LoadUrl(requested);
                }, () => Phone.Report("sslerror", "cancelled " + page.Url)), page.SslError);
                return;
            }
            Url = page.Url;
            Certificate = page.Certificate == null ? null : new SslCertificate(page.Certificate);
            // OnPageStarted comes only after the whole fetch has finished, just before the error
            // or finish callbacks, while Android calls it as the page begins to load; a load
            // stopped by a certificate error never reaches it here.
            client.OnPageStarted(this, page.Url, null);
            if (page.Error != null)
            {
                Phone.Report("error", (int)page.Error + " " + page.Description + " " + page.Url);
#pragma warning disable CS0618
                client.OnReceivedError(this, page.Error.Value, page.Description, page.Url);
#pragma warning restore CS0618
            }
            else
            {
                Phone.Report("page", page.Url);
                if (!string.IsNullOrEmpty(page.Text))
                    Phone.Report("text", page.Text);
            }
            client.OnPageFinished(this, page.Url);
        }

        async Task<Page> Fetch(string url, string userAgent)
        {
            switch (Android.Net.Uri.Parse(url).Scheme?.ToLowerInvariant())
            {
                case "file":
                    var path = url.StartsWith(AssetPrefix)
                        ? System.IO.Path.Combine(Phone.PackageDirectory, "Assets", System.Uri.UnescapeDataString(url.Substring(AssetPrefix.Length).Split('?', '#')[0]))
                        : Android.Net.Uri.Parse(url).Path;
                    return File.Exists(path) ? new Page { Url = url } : Failed(url, ClientError.FileNotFound, "FILE_NOT_FOUND");
                case "http":
                case "https":
                    return await Get(url, userAgent);
                case "about":
                    return new Page { Url = url };
                default:
                    return Failed(url, ClientError.UnsupportedScheme, "UNKNOWN_URL_SCHEME");
            }
        }

        async Task<Page> Get(string url, string userAgent)
        {
            X509Certificate2 certificate = null;
            SslErrorType? sslError = null;
            var handler = new SocketsHttpHandler { AllowAutoRedirect = false, UseCookies = false };
            handler.SslOptions.RemoteCertificateValidationCallback = (sender, serverCertificate, chain, errors) =>
            {
                certificate = serverCertificate == null ? null : new X509Certificate2(serverCertificate);
                // The most severe error, as Android ranks them.
                sslError = errors == SslPolicyErrors.None ? null
                    : certificate == null ? SslErrorType.Invalid
                    : chain?.ChainStatus.Any(status => status.Status != X509ChainStatusFlags.NotTimeValid) == true ? SslErrorType.Untrusted
                    : errors.HasFlag(SslPolicyErrors.RemoteCertificateNameMismatch) ? SslErrorType.Idmismatch
                    : certificate.NotAfter < DateTime.Now ? SslErrorType.Expired
                    : SslErrorType.Notyetvalid;
                lock (proceeded)
                    return errors == SslPolicyErrors.None || proceeded.Contains(new System.Uri(url).Authority);
            };
            using (var http = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) })
            {
                var cookies = CookieManager.Instance;
                for (var hop = 0; hop < 20; hop++)
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
                    var cookie = cookies.GetCookie(url);
                    if (cookie != null)
                        request.Headers.TryAddWithoutValidation("Cookie", cookie);
                    HttpResponseMessage response;
                    try
                    {
                        response = await http.SendAsync(request);
                    }
                    catch (Exception exception)
                    {
                        if (sslError != null)
                            return new Page { Url = url, SslError = new SslError(sslError.Value, certificate == null ? null : new SslCertificate(certificate), url) };
                        return Failed(url, exception);
                    }
                    if (cookies.AcceptCookie() && response.Headers.TryGetValues("Set-Cookie", out var setCookies))
                    {
                        foreach (var setCookie in setCookies)
                            cookies.SetCookie(url, setCookie);
                    }
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && response.Headers.Location != null)
                    {
                        url = new System.Uri(new System.Uri(url), response.Headers.Location).AbsoluteUri;
                        continue;
                    }
                    var body = await response.Content.ReadAsStringAsync();
                    return new Page { Url = url, Certificate = certificate, Text = response.Content.Headers.ContentType?.MediaType == "text/html" ? VisibleText(body) : null };
                }
                return Failed(url, ClientError.RedirectLoop, "TOO_MANY_REDIRECTS");
            }
        }

        /// <summary>What an HTML page shows as text: its body without scripts, styles and tags, on one line.</summary>
        static string VisibleText(string html)
        {
            var body = Regex.Replace(html, @"<head\b.*?</head>|<script\b.*?</script>|<style\b.*?</style>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(body, "<[^>]*>", " ")), @"\s+", " ").Trim();
        }

        static Page Failed(string url, ClientError error, string netError) => new Page { Url = url, Error = error, Description = "net::ERR_" + netError };

        /// <summary>The WebView's error for what the network said.</summary>
        static Page Failed(string url, Exception exception)
        {
            for (var inner = exception; inner != null; inner = inner.InnerException)
            {
                if (inner is SocketException socket)
                {
                    return socket.SocketErrorCode switch
                    {
                        SocketError.HostNotFound or SocketError.NoData or SocketError.TryAgain => Failed(url, ClientError.HostLookup, "NAME_NOT_RESOLVED"),
                        SocketError.TimedOut => Failed(url, ClientError.Timeout, "CONNECTION_TIMED_OUT"),
                        SocketError.ConnectionRefused => Failed(url, ClientError.Connect, "CONNECTION_REFUSED"),
                        SocketError.ConnectionReset => Failed(url, ClientError.Connect, "CONNECTION_RESET"),
                        _ => Failed(url, ClientError.Connect, "ADDRESS_UNREACHABLE")
                    };
                }
                if (inner is AuthenticationException)
                    return Failed(url, ClientError.FailedSslHandshake, "SSL_PROTOCOL_ERROR");
                if (inner is TaskCanceledException || inner is TimeoutException)
                    return Failed(url, ClientError.Timeout, "TIMED_OUT");
                if (inner is UriFormatException || inner is ArgumentException)
                    return Failed(url, ClientError.BadUrl, "INVALID_URL");
            }
            return Failed(url, ClientError.Io, "FAILED");
        }

        /// <summary>The script a javascript: URL carries: its atob('…') payload decoded, on one line.</summary>
        static string Script(string url)
        {
            var code = url.Substring("javascript:".Length);
            var payload = Regex.Match(code, @"atob\('([A-Za-z0-9+/=]*)'\)");
            if (payload.Success)
                code = Encoding.UTF8.GetString(Convert.FromBase64String(payload.Groups[1].Value));
            return Regex.Replace(code.Trim(), @"\s*\n\s*", " ");
        }

        static void CheckCaller()
        {
            if (!Phone.IsMainThread)
                throw new InvalidOperationException("A WebView method was called on thread '" + Thread.CurrentThread.Name + "'. All WebView methods must be called on the same thread.");
        }
    }

    /// <summary>The WebView's cookies per host (or domain), as the page's requests send them; kept in app data on Flush.</summary>
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, Dictionary<string, string>> jar;
        bool accept = true;

        protected CookieManager()
        {
            jar = File.Exists(FileName)
                ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(FileName))
                : new Dictionary<string, Dictionary<string, string>>();
        }

        public static CookieManager Instance => Phone.Kept(() => new CookieManager());

        static string FileName => System.IO.Path.Combine(Phone.DataDirectory, "app_webview", "cookies.json");

        internal bool AcceptsThirdPartyCookies { get; private set; }

        public void SetAcceptCookie(bool accept) => this.accept = accept;

        public bool AcceptCookie() => accept;

        /// <summary>
        /// The webview argument is ignored and the flag is kept once for the whole manager, whereas
        /// Android keeps this setting separately for each WebView.
        /// </summary>
        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) => AcceptsThirdPartyCookies = accept;

        /// <summary>Takes "NAME=VALUE; Domain=…; Max-Age=…; Expires=…" as a page's Set-Cookie would.</summary>
        public void SetCookie(string url, string value)
        {
            var parts = value.Split(';').Select(part => part.Trim()).ToList();
            var pair = parts[0].Split('=', 2);
            var attributes = parts.Skip(1).Select(part => part.Split('=', 2)).ToDictionary(a => a[0].ToLowerInvariant(), a => a.Length > 1 ? a[1] : "");
            var key = attributes.TryGetValue("domain", out var domain) ? "." + domain.TrimStart('.').ToLowerInvariant() : new System.Uri(url).Host.ToLowerInvariant();
            // Expiry is checked only when the cookie is set: a Max-Age above zero or a future
            // Expires is not stored, so the cookie is still sent after that time passes, while
            // Android drops it then.
            var expired = (attributes.TryGetValue("max-age", out var maxAge) && int.TryParse(maxAge, out var seconds) && seconds <= 0)
                || (attributes.TryGetValue("expires", out var expires) && DateTimeOffset.TryParse(expires, out var when) && when < DateTimeOffset.Now);
            lock (jar)
            {
                if (!jar.TryGetValue(key, out var cookies))
                    jar[key] = cookies = new Dictionary<string, string>();
                if (expired)
                    cookies.Remove(pair[0].Trim());
                else
                    cookies[pair[0].Trim()] = pair.Length > 1 ? pair[1].Trim() : "";
            }
        }

        /// <summary>"NAME=VALUE; NAME=VALUE" for the URL's host, or null when there are none.</summary>
        public string GetCookie(string url)
        {
            var host = new System.Uri(url).Host.ToLowerInvariant();
            lock (jar)
            {
                var cookies = jar.Where(entry => entry.Key == host || (entry.Key.StartsWith(".") && ("." + host).EndsWith(entry.Key)))
                    .SelectMany(entry => entry.Value).Select(cookie => cookie.Key + "=" + cookie.Value).ToList();
                return cookies.Count == 0 ? null : string.Join("; ", cookies);
            }
        }

        public void RemoveAllCookie()
        {
            lock (jar)
                jar.Clear();
        }

        public void Flush()
        {
            lock (jar)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FileName));
                File.WriteAllText(FileName, JsonConvert.SerializeObject(jar, Formatting.Indented));
            }
        }
    }

    /// <summary>The pre-Lollipop way to write the cookies out.</summary>
    public sealed class CookieSyncManager : Java.Lang.Object
    {
        /// <summary>
        /// Each call gives a new object here, whereas Android's CreateInstance returns one shared
        /// instance; either way, Sync writes the single CookieManager.
        /// </summary>
        public static CookieSyncManager CreateInstance(Context context) => new CookieSyncManager();

        public void Sync() => CookieManager.Instance.Flush();
    }

    public sealed class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        /// <summary>The type for the extension, or null when none is known.</summary>
        public string GetMimeTypeFromExtension(string extension) => MimeTypes.TryGetMimeType("file." + extension, out var type) ? type : null;

        /// <summary>The extension of the URL's last path segment, or "" when it has none or odd characters.</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            var name = (url ?? "").Split('#')[0].Split('?')[0];
            name = name.Substring(name.LastIndexOf('/') + 1);
            var dot = name.LastIndexOf('.');
            return dot >= 0 && Regex.IsMatch(name, @"^[a-zA-Z_0-9\.\-\(\)\%]+$") ? name.Substring(dot + 1) : "";
        }
    }
}
