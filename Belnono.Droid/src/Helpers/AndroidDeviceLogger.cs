/*
 * Connects Android logging and a WebView to the app's BelnonoApp object. Log entries from the
 * MeldeTo logging pipeline go to the Android log under a tag that can be changed. The
 * WebViewClient reports navigation requests, finished pages and load errors to the app's web
 * browser object, and shows and hides the activity's loading overlay around navigations. A flag
 * set on error stops that page's completion handling. SSL errors are cancelled for cloud users,
 * accepted for a certificate the user approved before, or put to the user in a dialog on the UI
 * thread. The WebChromeClient copies JavaScript console output to the app log, and for file
 * chooser requests it asks for storage and camera permissions before handing the callback to the
 * activity to start image selection.
 */
namespace Belnono.Droid.Helpers
{
    using Belnono.Droid;
    using MeldeTo.Logging;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Log output that writes every entry as one info-level Android log message; it holds nothing
    /// to release, so Dispose is empty.
    /// </summary>
    public class AndroidDeviceLogger : LogOutput, IDisposable
    {
        #region Constructors

        public AndroidDeviceLogger()
        {
            // Default tag for every message unless a caller sets LogTag after construction.
            this.LogTag = "Belnono";
        }

        #endregion

        #region Properties
        public string LogTag { get; set; }
        #endregion Properties
        #region Methods

        public override void Append(LogEntry entry)
        {
            AppendToLog(entry, false);
        }

        public override void AppendLine(LogEntry entry)
        {
            AppendToLog(entry, true);
        }

        public override void Dispose()
        {
        }

        protected void AppendToLog(LogEntry entry, bool appendNewLine)
        {
            // Each entry is written as its own log record through its ToString.
            Android.Util.Log.Info(LogTag, entry.ToString());
        }

        #endregion
    }

    /// <summary>
    /// WebView event handler that keeps the app's browser object and loading overlay in step with
    /// page loads.
    /// </summary>
    public class BelnonoBrowserWebViewClient : Android.Webkit.WebViewClient
    {
        /// <summary>
        /// Set by OnReceivedError and cleared when a new navigation or page start begins; while
        /// set, OnPageFinished leaves the overlay up and reports no completion, so a failed load is
        /// not reported as a finished navigation.
        /// </summary>
        bool pageLoadError = false;

        #region Constructors
        public BelnonoBrowserWebViewClient(BelnonoApp belnonoApp)
        {
            BelnonoApp = belnonoApp;
        }
        #endregion

        #region Properties
        public BelnonoApp BelnonoApp { get; set; }

        #endregion

        #region Methods
        [Obsolete]
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            pageLoadError = false;
            // Returning true from this override keeps the WebView from loading the URL, so the
            // result is the negation of OnCanNavigateTo: an allowed URL gives false and the
            // WebView loads it.
            bool result = !BelnonoApp.GetBelnonoWebBrowser().OnCanNavigateTo(url);
            // Only an allowed URL without '#' shows the overlay; for example page.html#top, or any
            // blocked URL, leaves the overlay as it is.
            if (!result && !url.Contains("#"))
            {
                BelnonoApp.Activity.ShowLoadingOverlay();
            }

            return result;
        }

        public override void OnPageStarted(Android.Webkit.WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            // Clears an earlier load's error so it cannot suppress this page's completion.
            pageLoadError = false;
            base.OnPageStarted(view, url, favicon);
        }

        [Obsolete]
        public override void OnReceivedError(Android.Webkit.WebView view, [Android.Runtime.GeneratedEnum] Android.Webkit.ClientError errorCode, string description, string failingUrl)
        {
            pageLoadError = true;
            // Host lookup and connect failures count as NoInternet, BadUrl and Timeout get their
            // own types, and every other code stays Unspecified; the raw code is passed along as
            // an int as well.
            WebViewLoadErrorType loadErrorType = WebViewLoadErrorType.Unspecified;
            if (errorCode == Android.Webkit.ClientError.HostLookup || errorCode == Android.Webkit.ClientError.Connect)
            {
                loadErrorType = WebViewLoadErrorType.NoInternet;
            }
            if (errorCode == Android.Webkit.ClientError.BadUrl)
            {
                loadErrorType = WebViewLoadErrorType.BadUrl;
            }
            if (errorCode == Android.Webkit.ClientError.Timeout)
            {
                loadErrorType = WebViewLoadErrorType.Timeout;
            }
            BelnonoApp.GetBelnonoWebBrowser().OnLoadError((int)errorCode, loadErrorType);
            base.OnReceivedError(view, errorCode, description, failingUrl);
        }

        private Java.Security.Cert.X509Certificate GetCertificate(Android.Webkit.WebView webview)
        {
            byte[] certbytes = Android.Net.Http.SslCertificate.SaveState(webview.Certificate).GetByteArray("x509-certificate");
            if (certbytes == null)
            {
                return null;
            }
            try
            {
                Java.Security.Cert.CertificateFactory cf = Java.Security.Cert.CertificateFactory.GetInstance("X.509");
                return (Java.Security.Cert.X509Certificate)cf.GenerateCertificate(new MemoryStream(certbytes));
            }
            catch (Java.Security.Cert.CertificateException)
            {
            }
            return null;
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            // On a failed load the overlay stays up and no completion is reported; OnLoadError has
            // already been told.
            if (pageLoadError) { 
                return;
            } 

            // Hides the overlay shown in ShouldOverrideUrlLoading before reporting the finished
            // URL.
            BelnonoApp.Activity.HideLoadingOverlay();
            BelnonoApp.GetBelnonoWebBrowser().OnNavigationCompleted(url);
            base.OnPageFinished(view, url);

        }

        /// <summary>
        /// The WebView holds the load until either Proceed or Cancel is called on the handler, and
        /// every path below ends in one of them, either directly or from a dialog button.
        /// </summary>
        public override void OnReceivedSslError(Android.Webkit.WebView view, Android.Webkit.SslErrorHandler handler, Android.Net.Http.SslError error)
        {
            Monitor.Enter(this);
            // Localized text for the primary error; any value not listed keeps "Unknown error".
            string errorMessage = "Unknown error";
            switch (error.PrimaryError)
            {
                case Android.Net.Http.SslErrorType.DateInvalid:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslDateInvalid");
                    break;
                case Android.Net.Http.SslErrorType.Expired:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslExpired");
                    break;
                case Android.Net.Http.SslErrorType.Idmismatch:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslIdmismatch");
                    break;
                case Android.Net.Http.SslErrorType.Invalid:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslInvalid");
                    break;
                case Android.Net.Http.SslErrorType.MaxError:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslMaxError");
                    break;
                case Android.Net.Http.SslErrorType.Notyetvalid:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslNotyetvalid");
                    break;
                case Android.Net.Http.SslErrorType.Untrusted:
                    errorMessage = BelnonoApp.Language.LoadGeneralString("SslUntrusted");
                    break;
            }
            BelnonoApp.LogWarning($"Received SSL error: {errorMessage}");
            // The value BelnonoApp.AcceptedCertificate builds from the configured server URL and
            // the certificate bytes saved under the "x509-certificate" key; it is compared with
            // and stored in Settings.AcceptSSLErrorFrom.
            string acceptedCertificate = BelnonoApp.AcceptedCertificate(Settings.BelnonoUrl, Android.Net.Http.SslCertificate.SaveState(error.Certificate).GetByteArray("x509-certificate"));

            // Cloud users get only an OK button, which cancels the load; an AlertDialog has to be
            // built on the UI thread, hence RunOnUiThread.
            if (Settings.UseBelnonoCloud == true)
            {
                BelnonoApp.Activity.RunOnUiThread(() =>
                {
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(BelnonoApp.Activity);
                    alert.SetTitle("Belnono");
                    alert.SetMessage(BelnonoApp.Language.LoadGeneralString("certificateErrorCloud"));
                    alert.SetPositiveButton(Android.Resource.String.Ok, (sender, args) =>
                    {
                        BelnonoApp.LogInfo("SSL: Cloud user accepted the certificate is unsafe and cannot continue.");
                        handler.Cancel();
                        Monitor.Exit(this);
                    });

                    // Not cancelable: the back button would leave the load waiting for an answer.
                    alert.SetCancelable(false);
                    var alertDialog = alert.Create();
                    alertDialog.SetCanceledOnTouchOutside(false);
                    alertDialog.Show();
                });
            }
            else
            {

                // Example: after the user taps accept, the setting holds this value, so the next
                // error for the same URL and certificate proceeds here without a prompt.
                if (Settings.AcceptSSLErrorFrom == acceptedCertificate)
                {
                    BelnonoApp.LogInfo("Certificate security issue. Accepting anyway because user has previously indicated this certificate is trustworthy.");
                    handler.Proceed();
                    Monitor.Exit(this);
                    return;
                }

                BelnonoApp.LogInfo("SSL: Prompting user if we can proceed.");
                BelnonoApp.Activity.RunOnUiThread(() =>
                {
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(BelnonoApp.Activity);
                    alert.SetTitle("Belnono");
                    alert.SetMessage(BelnonoApp.Language.LoadGeneralString("certificateIssueOnPremise", errorMessage));
                    alert.SetPositiveButton(BelnonoApp.Language.LoadGeneralString("acceptCertificate"), (sender, args) =>
                    {
                        BelnonoApp.LogInfo("SSL: User indicated the certificate is trustworthy, we can proceed.");
                        // Stored before proceeding so later errors with the same value skip the
                        // prompt.
                        Settings.AcceptSSLErrorFrom = acceptedCertificate;
                        handler.Proceed();
                        Monitor.Exit(this);
                    });
                    alert.SetNegativeButton(BelnonoApp.Language.LoadGeneralString("rejectCertificate"), (sender, args) =>
                    {
                        BelnonoApp.LogInfo("SSL: User indicated the certificate is *NOT* trustworthy, authentication cancelled.");
                        handler.Cancel();
                        // Rejecting cancels the load, closes the activity and clears the stored
                        // acceptance, so a certificate accepted earlier will be prompted for
                        // again.
                        BelnonoApp.Activity.Finish();
                        Settings.AcceptSSLErrorFrom = "";
                        Monitor.Exit(this);
                    });
                    alert.SetCancelable(false);

                    var alertDialog = alert.Create();
                    alertDialog.SetCanceledOnTouchOutside(false);
                    alertDialog.Show();
                });
            }
        }
#endregion
    }

    /// <summary>
    /// Chrome client that logs page console output and runs file selection for page inputs.
    /// </summary>
    public class BelnonoBrowserWebChromeClient : Android.Webkit.WebChromeClient
    {

        #region Constructors

        public BelnonoBrowserWebChromeClient(BelnonoApp belnonoApp)
        {
            BelnonoApp = belnonoApp;
        }

        #endregion

        #region Properties
        public BelnonoApp BelnonoApp { get; set; }

        #endregion

        #region Methods

        public override bool OnConsoleMessage(Android.Webkit.ConsoleMessage consoleMessage)
        {
            // Produces lines such as "JS Console (app.js:42): message".
            BelnonoApp.LogInfo($"JS Console ({ consoleMessage.SourceId() }:{consoleMessage.LineNumber()}): { consoleMessage.Message() }" );
            return base.OnConsoleMessage(consoleMessage);
        }

        /// <summary>
        /// The Export attribute exposes the method under this Java name so the WebView can call it;
        /// it returns nothing and passes the callback to the activity.
        /// </summary>
        [Java.Interop.Export()]
        public void openFileChooser(Android.Webkit.IValueCallback filePathCallback, Java.Lang.String acceptType, Java.Lang.String capture)
        {
            string[] permissions = MainActivity.StoragePermissions;
            // Storage and camera permissions are requested together; the lambda runs once the user
            // has answered.
            permissions = permissions.Concat(MainActivity.CameraPermissions).ToArray();
            BelnonoApp.Activity.RequestPermissions(permissions.ToArray(),
                (permissions, grantResults, allPermissionsGranted) =>
                {
                    // A missing permission only shows a toast; the selector still opens. The
                    // callback is kept on the activity so the selected result can be delivered
                    // back to the page.
                    if (!allPermissionsGranted)
                    {
                        Android.Widget.Toast.MakeText(BelnonoApp.Activity, BelnonoApp.Language.LoadGeneralString("functionalityMightNotWork"), Android.Widget.ToastLength.Short).Show();
                    }
                    BelnonoApp.Activity.mFilePathCallback = filePathCallback;
                    BelnonoApp.Activity.StartImageSelectorIntent();
                });
        }

        /// <summary>
        /// Same permission and selector flow as openFileChooser, with a result for the WebView.
        /// </summary>
        [Java.Interop.Export()]
        public bool onShowFileChooser(Android.Webkit.WebView webView, Android.Webkit.IValueCallback filePathCallback, Android.Webkit.WebChromeClient.FileChooserParams fileChooserParams)
        {
            string[] permissions = MainActivity.StoragePermissions;
            permissions = permissions.Concat(MainActivity.CameraPermissions).ToArray();
            BelnonoApp.Activity.RequestPermissions(permissions.ToArray(),
                (permissions, grantResults, allPermissionsGranted) =>
                {
                    if (!allPermissionsGranted)
                    {
                        Android.Widget.Toast.MakeText(BelnonoApp.Activity, BelnonoApp.Language.LoadGeneralString("functionalityMightNotWork"), Android.Widget.ToastLength.Short).Show();
                    }
                    BelnonoApp.Activity.mFilePathCallback = filePathCallback;
                    BelnonoApp.Activity.StartImageSelectorIntent();
                });
            // Returned at once, before the permission answer; true tells the WebView the result
            // will arrive through filePathCallback.
            return true;
        }

#endregion
    }
}
