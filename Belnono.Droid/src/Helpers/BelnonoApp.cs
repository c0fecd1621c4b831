/*
 * Android host for the Belnono web app. Initialize sets up keystore-backed storage for the
 * identity token and works out server URL and web service method overrides from a string resource
 * and the bundled BelnonoAppSettings.json. It also installs a certificate check that can ask the
 * user, and configures the WebView held by MainActivity. The other overrides connect the shared
 * base class to Android for cookies, logging, downloading and opening files, e-mail, QR scanning
 * and push token registration. Most of them go through Activity and WebView, so Initialize must
 * first have run on the main thread with Activity already set. Pending vCard and push payloads
 * wait in fields until GetPageIntent hands each over once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using ZXing.Mobile;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Security.Keystore;
using Android.Webkit;
using Android.Widget;

using Belnono.Droid;

using Java.IO;
using Java.Math;
using Java.Security;
using Java.Util;

using Javax.Crypto;
using Javax.Security.Auth.X500;

using AndroidX.Core.Content;

using MeldeTo.Logging;

namespace Belnono.Droid.Helpers
{
    public class BelnonoApp : BaseBelnonoApp
    {
        /// <summary>
        /// Prefix of pages packaged in the APK's assets; IsLocalUrl compares against it
        /// case-insensitively.
        /// </summary>
        public const string ASSETS_SOURCE = "file:///android_asset/";

		/// <summary>
		/// Pending vCard share data; GetPageIntent reads it only while IntentVcf is non-blank and
		/// then clears it.
		/// </summary>
		internal string IntentVcf;
		internal string IntentVcfFilename;
		internal string IntentVcfPhoto;
		internal string IntentVcfPhotoFilename;
		internal string IntentVcfPhotoMimeType;
		/// <summary>
		/// Pending push message payload; GetPageIntent returns it only when no vCard is pending,
		/// then clears it.
		/// </summary>
		internal object IntentFirebaseCloudMessagingContent;
		/// <summary>
		/// Assigned only by Initialize, and only when Activity is set and the call is on the main
		/// thread; until then it stays null.
		/// </summary>
		internal BelnonoWebView WebView;
		internal MainActivity Activity;
		internal MobileBarcodeScanner BarcodeScanner;
		/// <summary>
		/// Created by Initialize before the encrypted store and retrieve delegates that use it.
		/// </summary>
		private KeyStoreHelper KeyStoreHelper;

		#region Base methods

		public override void FlushCookies() => CookieHelper.FlushCookies();

		public override void HideLoadingOverlay() => Activity?.HideLoadingOverlay();

		public override void ShowLoadingOverlay() => Activity?.ShowLoadingOverlay();

		/// <summary>
		/// The base class logs first, then the message goes to the MeldeTo logger at the matching
		/// level; other LogType values reach only the base.
		/// </summary>
		public override void LogMessage(LogType logType, string message, Exception exception = null)
		{
			base.LogMessage(logType, message, exception);
			switch (logType)
			{
				case LogType.Info:
					MeldeTo.Logging.Logger.Instance.Information(message);
					break;
				case LogType.Warning:
					MeldeTo.Logging.Logger.Instance.Warning(message, exception);
					break;
				case LogType.Error:
					MeldeTo.Logging.Logger.Instance.Error(message, exception);
					break;
			}
		}

		public override void Initialize()
		{
			// The key pair must exist before StoreValueEncrypted or RetrieveValueEncrypted run, so
			// this comes first.
			KeyStoreHelper = new KeyStoreHelper();
			KeyStoreHelper.ApplicationContext = Android.App.Application.Context;
			KeyStoreHelper.Initialize("BelnonoApp");

			// The key argument is ignored: every value is RSA-encrypted and saved as hex into the
			// single EncryptedIdentityToken setting.
			StoreValueEncrypted = (key, value) => Settings.EncryptedIdentityToken = Belnono.Helpers.ToHexString(KeyStoreHelper.Encrypt(value));
			RetrieveValueEncrypted = (key) =>
			{
				var result = Settings.EncryptedIdentityToken;
				// An empty setting means nothing is stored yet, so decryption is skipped and an
				// empty string is returned.
				if (result == string.Empty)
					return "";

				return KeyStoreHelper.Decrypt(Belnono.Helpers.FromHexString(result));
			};

			// "$default$" in these resources means no override; a resource value other than that
			// takes precedence over the JSON file.
			var forcedUrl = MainApplication.GetApplication().GetString(Resource.String.BelnonoUrl);
			var forcedWSMethod = MainApplication.GetApplication().GetString(Resource.String.BelnonoWebServiceMethod);

			using (var stream = OpenAsset("BelnonoAppSettings.json"))
				using (var reader = new StreamReader(stream))
				{
					var belnonoAppSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<BelnonoAppSettings>(reader.ReadToEnd());
					if (forcedUrl == "$default$" && belnonoAppSettings.BelnonoUrl != "$default$")
						forcedUrl = belnonoAppSettings.BelnonoUrl;
					if (forcedWSMethod == "$default$" && belnonoAppSettings.BelnonoWebServiceMethod != "$default$")
						forcedWSMethod = belnonoAppSettings.BelnonoWebServiceMethod;
				}

			// A forced URL marks the app as managed, which later adds "mdm-controlled" to the user
			// agent.
			if (forcedUrl != "$default$")
			{
				UsingForcedDefaultSettings = true;
				LogInfo("Belnono web app url forced to: " + forcedUrl);
				Settings.BelnonoUrl = forcedUrl;
				// With only the URL forced, the web service method falls back to Rest; a forced
				// method overrides this in the next block.
				if (forcedWSMethod == "$default$")
					Settings.WebServiceMethodToUse = WebServiceMethod.Rest;
			}

			if (forcedWSMethod != "$default$")
			{
				WebServiceMethod wsMethodParsed;
				// An unparseable name leaves WebServiceMethodToUse unchanged and does not set
				// UsingForcedDefaultSettings.
				if (Enum.TryParse(forcedWSMethod, out wsMethodParsed))
				{
					UsingForcedDefaultSettings = true;
					Settings.WebServiceMethodToUse = wsMethodParsed;
					LogInfo("Web service method forced to: " + forcedWSMethod);
				}
				else
				{
					LogWarning("Failed to parse 'BelnonoWebServiceMethod' setting: " + forcedWSMethod);
				}
			}

			// Runs after Settings have been overwritten with any forced values.
			base.Initialize();

			// Only requests with TLS errors get past the first check; error-free certificates are
			// accepted straight away.
			System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) =>
			{
				if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
				{
					// Compares the current URL with the certificate's SHA-256 fingerprint, so the
					// stored acceptance applies only to the same address and certificate.
					var acceptedCertificate = AcceptedCertificate(currentUrl, certificate.GetRawCertData());
					if (Settings.AcceptSSLErrorFrom == acceptedCertificate)
					{
						LogInfo("Certificate security issue. Accepting anyway because user has previously indicated this certificate is trustworthy.");
						return true;
					}
					LogInfo("SSL: Prompting user if we can proceed.");
					// The dialog must be built on the UI thread, while this callback runs on the
					// network thread and returns before the user answers.
					Activity.RunOnUiThread(() =>
					{
						AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
						builder.SetTitle("Belnono");
						builder.SetMessage(Language.LoadGeneralString("certificateIssueOnPremise", sslPolicyErrors.ToString()));
						builder.SetPositiveButton(Language.LoadGeneralString("acceptCertificate"), (s, e) =>
						{
							// Set SSL flag to ignore future errors
							LogInfo("SSL: User indicated the certificate is trustworthy, we can proceed.");
							Settings.AcceptSSLErrorFrom = acceptedCertificate;
							// After acceptance, the manual install table is hidden and token
							// validation reruns with the saved URL and parameters, and this time
							// the stored acceptance matches.
							this.BelnonoWebBrowser.ExecuteScript("$('#installManualTable').slideUp();");
							ExecuteTokenValidation(currentUrl, currentParameters);
						});
						builder.SetNegativeButton(Language.LoadGeneralString("rejectCertificate"), (s, e) =>
						{
							LogInfo("SSL: User indicated the certificate is *NOT* trustworthy, authentication cancelled.");
							// Clearing the stored value means the next certificate error prompts
							// again.
							Settings.AcceptSSLErrorFrom = "";
						});
						AlertDialog alert = builder.Create();
						// Touching outside does not dismiss the dialog, so one of the two buttons
						// must be chosen.
						alert.SetCanceledOnTouchOutside(false);
						alert.Show();
					});
					// Sets the certificateIssue flag and fails the current request; it can only go
					// on through the positive button.
					certificateIssue = true;
					return false;
				}
				return true;
			};

			IsTabletDevice = Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Tablet;

			InitializeLanguage();

			// Views may only be touched from the main thread, so the WebView setup is skipped on
			// other threads or without an Activity.
			if (Activity != null && Xamarin.Essentials.MainThread.IsMainThread)
			{
                WebView = Activity.FindViewById<BelnonoWebView>(Resource.Id.webView);
                WebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
				// An alpha of 1 out of 255 leaves the background almost fully transparent.
				WebView.SetBackgroundColor(Color.Argb(1, 0, 0, 0));
				WebView.FilterTouchesWhenObscured = true;

				// Hardware layers from KitKat on, software rendering below it.
				if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
					WebView.SetLayerType(Android.Views.LayerType.Hardware, null);
				else
					WebView.SetLayerType(Android.Views.LayerType.Software, null);

				// The web app can read these user agent tokens to learn what the host offers.
				WebView.Settings.UserAgentString += " belnono-app";
				WebView.Settings.UserAgentString += " camera-allowed";
				WebView.Settings.UserAgentString += " profile-picture-allowed";
				if (UsingForcedDefaultSettings)
					WebView.Settings.UserAgentString += " mdm-controlled";
				WebView.Settings.JavaScriptEnabled = true;
				WebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
				WebView.Settings.DomStorageEnabled = true;
				WebView.Settings.SetGeolocationEnabled(true);
				WebView.Settings.SetAppCacheEnabled(false);
				WebView.Settings.TextZoom = Settings.TextZoom;
				// Clears the cache including disk files, so each initialization loads fresh
				// content; app cache is also off above.
				WebView.ClearCache(true);

				// The clients receive this instance so that page and chrome events can call back
				// into the app.
				WebView.SetWebViewClient(new BelnonoBrowserWebViewClient(this));
				WebView.SetWebChromeClient(new BelnonoBrowserWebChromeClient(this));

				// Only on versions above Lollipop, because SetAcceptThirdPartyCookies does not
				// exist below Lollipop.
				if (Build.VERSION.SdkInt > BuildVersionCodes.Lollipop)
				{
					MeldeTo.Logging.Logger.Instance.Information("SDK version above android L so forcibly enabling ThirdPartyCookies");
					CookieManager.Instance.SetAcceptThirdPartyCookies(WebView, true);
				}

				Xamarin.Essentials.Platform.Init(Activity.Application);              
				// ScanQrCode depends on this scanner, which exists only when this block ran.
				BarcodeScanner = new MobileBarcodeScanner();

			}
		}

		/// <summary>
		/// What Settings.AcceptSSLErrorFrom keeps when the user accepts a certificate despite its errors: the address
		/// and the certificate's SHA-256 fingerprint, so another certificate for the same address is asked about again.
		/// </summary>
		internal static string AcceptedCertificate(string url, byte[] certificate) =>
			url + " " + Belnono.Helpers.ToHexString(System.Security.Cryptography.SHA256.Create().ComputeHash(certificate));

		public override BaseBelnonoWebBrowser GetBelnonoWebBrowser()
		{
			// Created lazily once and reused on later calls.
			if (BelnonoWebBrowser == null)
				BelnonoWebBrowser = new BelnonoWebBrowser();
			return BelnonoWebBrowser;
		}

		protected override async void ScanQrCode(OnQrCodeScannedCallback callback)
		{
			// A null result means nothing was scanned, for example after a cancel, and the
			// callback then gets false with a fixed message.
			var result = await BarcodeScanner.Scan();
			callback(result != null, result != null ? result.Text : "No code scanned");
		}

		protected override CultureInfo GetCultureInfo() => CultureInfo.CurrentCulture;

		public override void OpenUrlInExternalBrowser(string url)
		{
			var uri = Android.Net.Uri.Parse(url);
			var intent = new Intent(Intent.ActionView, uri);
			Activity.StartActivity(intent);
		}

		public override string GetFullLog()
		{
			// Each entry becomes "[yyyy-MM-dd][HH:mm] " plus its text, and lines are joined with
			// CRLF.
			var log = ListLogOutput.GetLog(false);
			List<string> lines = new List<string>();
			foreach (var entry in log)
				lines.Add(entry.Stamp.ToString("[yyyy-MM-dd][HH:mm] ") + entry.ToString());

			return string.Join("\r\n", lines.ToArray());
		}

		public ListLogOutput ListLogOutput { get; set; }
        
		public override void SendEMail(string content)
		{
			// Launch app to send email
			var email = new Intent(Intent.ActionSend);
			email.PutExtra(Intent.ExtraEmail, new string[] { "support@helpdesk.example" });
			email.PutExtra(Intent.ExtraSubject, "Belnono App Log");
			email.SetType("text/plain");
			email.PutExtra(Intent.ExtraText, content);
			// A chooser lets the user pick the mail app, with the log as plain-text body.
			Activity.StartActivity(Intent.CreateChooser(email, "E-mail"));
		}

		protected override System.IO.Stream OpenAsset(string filename) => MainApplication.GetApplication().Assets.Open(filename);

		/// <summary>
		/// Prepares cookies for use. With token authentication this amounts to removing all cookies and adding an authToken cookie containing the identity token
		/// </summary>
		public override void PrepareCookies(Action completionHandler)
		{
			var cookieMgr = CookieManager.Instance;
			cookieMgr.SetAcceptCookie(true);
			var cookieValue = "language=EN";
			cookieMgr.SetCookie(Settings.BelnonoUrl, cookieValue);
			if (Settings.AuthenticationMethod == AuthenticationMethod.Belnono)
			{
				cookieMgr.RemoveAllCookie();
				var cookieString = $"authToken={IdentityToken}";
				cookieMgr.SetCookie(Settings.BelnonoUrl, cookieString);
				MeldeTo.Logging.Logger.Instance.Information("Auth cookie prepared.");
			}
            // Invoked synchronously in both paths, once the cookies are set.
            completionHandler.Invoke();
		}

		public override bool IsLocalUrl(string url) => url.ToLower().StartsWith(ASSETS_SOURCE.ToLower());

		public override void StoreFile(Stream stream, string filename, OnDownloadFileStored onDownloadFileStored)
		{
			Stream publicStream = null;
			// From Android Q on, the file goes through MediaStore into Downloads, so no storage
			// permission is requested.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
			{
				// Put into downloads so handling for this can be used without letting the app write any files
				try
				{
					var map = MimeTypeMap.Singleton;
					var ext = System.IO.Path.GetExtension(filename)?.TrimStart('.');
					var mimeType = map.GetMimeTypeFromExtension(ext ?? "");
					if (mimeType == null)
						mimeType = "*/*";
					var resolver = Activity.ContentResolver;
					var contentValues = new ContentValues();
					contentValues.Put(MediaStore.IMediaColumns.DisplayName, filename);
					contentValues.Put(MediaStore.IMediaColumns.MimeType, mimeType);
					contentValues.Put(MediaStore.DownloadColumns.RelativePath, Android.OS.Environment.DirectoryDownloads);

					// Returns a content URI for the new Downloads entry, and this URI is what the
					// callback reports.
					var storedUri = resolver.Insert(MediaStore.Downloads.ExternalContentUri, contentValues);

					publicStream = resolver.OpenOutputStream(storedUri);

					stream.CopyTo(publicStream);
					publicStream.Close();
					// The reported location is the content URI string, which OpenStoredFile
					// expects on Q and later.
					onDownloadFileStored(true, storedUri.ToString(), null);

				}
				catch (Exception ex)
				{
					publicStream?.Close();
					onDownloadFileStored(false, "", ex.Message);
				}
			}
			else
			{
				// Before Q, writing to public Downloads needs storage permission, so the write
				// happens inside the permission result callback.
				Activity.RequestPermissions(MainActivity.StoragePermissions.ToArray(), (permissions, grantResults, allPermissionsGranted) => 
				{
					try
					{
						// Refusal only shows a toast; the write is still attempted and any failure
						// reaches the callback as an error message.
						if (!allPermissionsGranted)
						{
							LogInfo("User has not granted permission to access storage.");
							Android.Widget.Toast.MakeText(Activity, Language.LoadGeneralString("functionalityMightNotWork"), ToastLength.Short).Show();
						}

						// The file goes directly into the public Downloads folder under its given
						// name, and FileMode.Create overwrites an existing file.
						var path = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, filename);
						LogInfo("Input stream size: " + stream.Length.ToString());
						LogInfo("Storing file as follows: " + path);
						using var destinationFileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
						stream.CopyTo(destinationFileStream);
						long fileSize = destinationFileStream.Length;
						LogInfo("File size of stored file: " + fileSize.ToString());
						destinationFileStream.Close();
						// Before Q the callback gets an absolute file path, which OpenStoredFile
						// turns into a FileProvider or file URI.
						onDownloadFileStored(true, path, "");

						var map = MimeTypeMap.Singleton;
						var ext = MimeTypeMap.GetFileExtensionFromUrl(filename);
						var mimeType = map.GetMimeTypeFromExtension(ext);
						if (mimeType == null)
							mimeType = "*/*";

						DownloadManager downloadManager = (DownloadManager)Activity.GetSystemService(Context.DownloadService);
						string message = Language.LoadGeneralString("downloadCompleted", filename);
						// Registers the written file with DownloadManager so it appears as a
						// completed download with a notification.
						downloadManager.AddCompletedDownload(filename, message, true, mimeType, path, fileSize, true);
					}
					catch (Exception ex)
					{
						onDownloadFileStored(false, "", ex.Message);
					}
				});
			}
		}

		public override void OpenStoredFile(string filename)
		{
			var map = MimeTypeMap.Singleton;
			var ext = MimeTypeMap.GetFileExtensionFromUrl(filename);
			var mimeType = map.GetMimeTypeFromExtension(ext);
			if (mimeType == null)
				mimeType = "*/*";
			
			// On Q and later the filename is the content URI produced by StoreFile, so it is
			// queried instead of read as a path.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
			{
				var uri = Android.Net.Uri.Parse(filename);
				using ICursor cursor = Activity.ContentResolver.Query(uri, null, null, null, null);
				// The "_data" column holds the file path behind the URI, which is used only to
				// pick a MIME type; all columns are logged for diagnosis.
				int nameIndex = cursor.GetColumnIndex("_data");
				cursor.MoveToFirst();
                for (int i = 0; i < cursor.ColumnCount; i++)
				    LogMessage(LogType.Info, cursor.GetColumnName(i) + "=" + cursor.GetString(i));
				string file = cursor.GetString(nameIndex);
				cursor.Close();

                var storedExtension = System.IO.Path.GetExtension(file)?.TrimStart('.');
                var storedMimeType = map.GetMimeTypeFromExtension(storedExtension ?? "");
                if (storedMimeType == null)
                    storedMimeType = "*/*";

                Intent intent = new Intent();
				intent.SetAction(Intent.ActionView);
				bool didOpen = false;
				try
				{
					intent.SetDataAndType(uri, storedMimeType);
					intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
					Activity.StartActivity(intent);
					didOpen = true;
				}
				catch (Exception ex)
				{
					LogMessage(LogType.Error, "Cannot open " + uri?.ToString() + ". Mime type: " + storedMimeType + "Message: " + ex.Message);
				}
				if (!didOpen)
				{
					try
					{
						LogMessage(LogType.Info, "Trying to open file with */* mimetype");						
						intent.SetDataAndType(uri, "*/*");
						intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
						Activity.StartActivity(intent);					
					}
					catch (Exception ex)
					{
						LogMessage(LogType.Error, "Cannot open " + uri?.ToString() + ". Mime type: " + storedMimeType + "Giving up now. Message: " + ex.Message);
					}
				}
			}
			else
			{
				if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
				{
					Intent intent = new Intent();
					intent.SetAction(Intent.ActionView);
					// GetUriForFile needs a FileProvider registered under this authority, the
					// package name plus ".FileProvider".
					String fileProviderAuthority = Android.App.Application.Context.PackageName + ".FileProvider";
					Java.IO.File file = new Java.IO.File(filename);

					Android.Net.Uri uri = FileProvider.GetUriForFile(Activity, fileProviderAuthority, file);
					intent.SetDataAndType(uri, mimeType);
					// The read and write grants let the receiving app use the content URI.
					intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
					Activity.StartActivity(intent);
				}
				else
				{
					Intent intent = new Intent(Intent.ActionView);
					// Below M, a plain file URI is handed over without a FileProvider.
					Android.Net.Uri uri = Android.Net.Uri.FromFile(new Java.IO.File(filename));
					intent.SetDataAndType(uri, mimeType);
					Activity.StartActivity(intent);
				}
			}
		}
        #endregion

        public override void ChangeTextSize(int newSize)
        {
			// TextZoom is a percentage, where 100 is normal size.
			WebView.Settings.TextZoom = newSize;
		}

        public override void GetPageIntent(out object result)
		{
			// A pending vCard takes priority over a push payload, and only one of them is returned
			// per call.
			if (!string.IsNullOrWhiteSpace(IntentVcf))
			{
				// The anonymous object carries the vCard text, photo and their names and MIME type
				// for the web page.
				result = new { vcard = IntentVcf, vcardFilename = IntentVcfFilename, photo = IntentVcfPhoto, photoFilename = IntentVcfPhotoFilename, photoMimeType = IntentVcfPhotoMimeType };
				// Clearing makes the share go to the page once and not again on later calls.
				IntentVcf = null;
				IntentVcfPhoto = null;
				IntentVcfPhotoFilename = null;
				IntentVcfPhotoMimeType = null;
			}
			else if (IntentFirebaseCloudMessagingContent != null)
			{
				result = IntentFirebaseCloudMessagingContent;
				IntentFirebaseCloudMessagingContent = null;
			}
			else
			{
				result = null;
			}
		}

		public override void IdentityTokenRegistered(string identityToken)
		{
			// The push manager is set up before the token is asked for.
			MainApplication.InitializeFirebasePushNotificationManager();

			LogInfo("Retrieving current Firebase token...");
			// The callback runs on a thread-pool thread, and an empty token is only logged and
			// never registered.
			FirebaseHelpers.RetrieveCurrentFirebaseToken((firebaseToken) => 
			{
				if (!string.IsNullOrWhiteSpace(firebaseToken))
				{
					LogInfo("Firebase token retrieved, about to send to Belnono...");
					RegisterFirebaseToken(firebaseToken, identityToken);
				}
				else
				{
					LogInfo("Firebase token retrieved, but it's empty...");
				}
			});
		}

		public override void UnregisterFirebaseToken(OnFirebaseTokenUnregisterCompleted onFirebaseTokenUnregisterCompleted)
		{
			// Really only unregisters on the phone
			try
			{
				// Only the device stops receiving pushes; the server is not told.
				Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
			}
			catch (System.Exception ex)
			{
				LogError("Failed to unregister for push notifications! Message: " + ex.Message + ".", ex);
			}
			// Called even when unregistering threw, so callers always go on.
			onFirebaseTokenUnregisterCompleted();
		}

		public override void ChangeActionMode(bool enabled)
		{
			// Passed to the WebView, which uses the flag for text selection action modes.
			WebView.EnableActionMode = enabled;
		}
	}
}
