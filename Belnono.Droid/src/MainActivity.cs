/*
 * Single-activity host for the Belnono web app. On first creation it sets up logging and builds
 * BelnonoApp around itself. It then copies any share or notification intent into BelnonoApp
 * fields, shows the splash layout and starts the app. It also serves the web layer: runtime
 * permission requests with one pending callback, an image or file chooser answered through
 * mFilePathCallback, the back button forwarded as a script call, and a loading overlay. Shared
 * files inside the app's own data directory are ignored; .vcf files are read as text and images as
 * base64.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Lang;
using Xamarin.Essentials;
using Android.Webkit;
using Android.Net;
using Android.Database;
using MeldeTo.Logging;
using Belnono.Droid.Helpers;
using Plugin.FirebasePushNotification;
using Android;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AndroidX.Core.Content.PM;

namespace Belnono.Droid
{
    [Activity(Label = "@string/ApplicationName"
        , MainLauncher = true
        , Icon = "@mipmap/ic_launcher_normal"
        , Theme = "@android:style/Theme.Holo.Light"
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    [IntentFilter(new[] { Intent.ActionSend, Intent.ActionSendMultiple }, 
        Categories = new[] { Intent.CategoryDefault , Intent.CategoryBrowsable}, 
        DataMimeType = "*/*",
        Label = "Belnono",
        Icon = "@mipmap/ic_launcher_normal")]
    
    public class MainActivity : Activity
    {
        public const int RequestLocationPermission = 1;
        // Passed to ActivityCompat.RequestPermissions. OnRequestPermissionsResult invokes the
        // stored callback only for results that carry this code.
        public const int RequestPermissionCode = 2;
        // Request codes for StartActivityForResult. OnActivityResult branches on them to decide
        // how the chosen file becomes URIs for mFilePathCallback.
        public const int RequestPictureTypeSelector = 100;
        public const int RequestFilePicker = 101;
        public const int ResultFilePicker = 2;

        // Static weak reference set in OnCreate, so static helpers such as CookieHelper can reach
        // the activity without keeping it alive.
        public static WeakReference<MainActivity> BelnonoAppActivity;
        public BelnonoApp BelnonoApp { get; set; }

        public static readonly string[] CameraPermissions = { Manifest.Permission.Camera };
        public static readonly string[] StoragePermissions = { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };

        // Pending WebView file-chooser callback. OnActivityResult answers it once and then clears
        // it; when it is null, that branch returns before base.OnActivityResult runs.
        public IValueCallback mFilePathCallback { get; set; }

        
        
        // allPermissionsGranted comes from re-checking each permission, not from grantResults.
        // grantResults is null when no dialog was shown.
        public delegate void PermissionRequestResultEvent(string[] permissions, Android.Content.PM.Permission[] grantResults, bool allPermissionsGranted);
        // Only one request is tracked. A second RequestPermissions before the first answer
        // replaces this callback, and the callback is never cleared after use.
        private PermissionRequestResultEvent mCurrentPermissionRequestCompletedEvent;

        // Calls onCompleted at once when below API 23 or when every permission is already held.
        // Otherwise it stores the callback and shows the system dialog, and the answer arrives
        // later through OnRequestPermissionsResult.
        public void RequestPermissions(string[] permissions, PermissionRequestResultEvent onCompleted)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                // All permissions are granted at install time
                onCompleted(permissions, null, true);
                return;
            }
            var allPermissionsPreviouslyGranted = true;
            foreach (var p in permissions)
            {
                // Stops at the first permission not held. For example, with {Camera,
                // ReadExternalStorage} and Camera denied, only one check runs. An empty array
                // leaves the flag true.
                allPermissionsPreviouslyGranted = allPermissionsPreviouslyGranted && ContextCompat.CheckSelfPermission(BelnonoApp.Activity, p) == Android.Content.PM.Permission.Granted;
                if (!allPermissionsPreviouslyGranted)
                    break;
            }

            if (allPermissionsPreviouslyGranted)
            {
                onCompleted(permissions, null, true);
                return;
            }

            // Stored before the request, so the result handler can find it.
            mCurrentPermissionRequestCompletedEvent = onCompleted;
            ActivityCompat.RequestPermissions(BelnonoApp.Activity, permissions, RequestPermissionCode);
            
        }

        // Normalizes the result array and logs it. Then, for RequestPermissionCode only, it
        // re-checks every permission against the current state and passes the result to the stored
        // callback.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            /*
             * This is a workaround for a crash issue (since .NET6) where permission results can't be casted to int any more...
             * See: https://github.com/xamcat/mobcat-library/issues/23
             */
            if (grantResults.GetType().ToString() == "System.Int32[]")
            {
                var rawResults = grantResults;
                grantResults = new Permission[rawResults.Length];
                for (int i = 0; i < grantResults.Length; i++)
                {
                    var result = (rawResults[i]).ToString();
                    // Enum.Parse accepts numeric strings, so "0" becomes Granted and "-1" becomes
                    // Denied.
                    grantResults[i] = (Permission)System.Enum.Parse(typeof(Permission), result);
                }
            }
            BelnonoApp.LogInfo("Got permisssion request result for : " + string.Join(",", permissions) + ". Results: " + string.Join(",", grantResults));
            if (requestCode == RequestPermissionCode)
            {
                var allPermissionsGranted = true;
                foreach (var p in permissions)
                {
                    // Same early-stopping check as in RequestPermissions: the user's answer is
                    // read from the live permission state, not from grantResults.
                    allPermissionsGranted = allPermissionsGranted && ContextCompat.CheckSelfPermission(BelnonoApp.Activity, p) == Android.Content.PM.Permission.Granted;
                    if (!allPermissionsGranted)
                        break;
                }

                // Call event completed
                if (mCurrentPermissionRequestCompletedEvent != null)
                {
                    mCurrentPermissionRequestCompletedEvent(permissions, grantResults, allPermissionsGranted);
                }

            }
        }

        // Replaces the activity's Intent so later reads see the newest launch. The share and
        // notification handling in OnCreate does not run again for it.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            this.Intent = intent;
        }
        
        // Reads the whole stream into memory; used to base64-encode shared images.
        static byte[] StreamToByteArray(Stream input)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                input.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        // True only for file: URIs whose canonical path is the app's data directory or lies
        // beneath it. Canonicalizing first resolves ".." segments and symlinks, so a path that
        // only walks into the data directory is still caught.
        private bool IsAppPrivateFile(Android.Net.Uri uri)
        {
            if (!string.Equals(uri.Scheme, "file", StringComparison.OrdinalIgnoreCase) || uri.Path == null)
            {
                return false;
            }
            var path = new Java.IO.File(uri.Path).CanonicalPath;
            var dataDir = new Java.IO.File(ApplicationInfo.DataDir).CanonicalPath;
            // Appending "/" stops a sibling directory whose name merely starts with the data
            // directory's name, such as that name followed by "2", from matching.
            return path == dataDir || path.StartsWith(dataDir + "/", StringComparison.Ordinal);
        }

        // Fills BelnonoApp's share fields from one URI. A .vcf path sets the vCard text and file
        // name; an image type sets the base64 photo, its file name and its type. A URI matching
        // neither is only logged.
        private void HandleIntentUri(Android.Net.Uri item)
        {
            if (IsAppPrivateFile(item))
            {
                Android.Util.Log.Info("Belnono", $"Ignoring uri in application data directory: {item.Path}");
                return;
            }

            // The type is looked up from the URI's path, not asked of the ContentResolver.
            var mimeType = MimeTypes.GetMimeType(item.Path);
            Android.Util.Log.Info("Belnono", $"Intent uri: {item.Path}");

            // Lower-cased first, so "Card.VCF" counts as a vCard.
            if (item.Path.ToLower().EndsWith(".vcf"))
            {
                Android.Util.Log.Info("Belnono", $"Treating uri as v-card");
                using var inputStream = ContentResolver.OpenInputStream(item);
                using var reader = new StreamReader(inputStream);
                var text = reader.ReadToEnd();
                // With several shared URIs, each match overwrites these fields, so the last vCard
                // and the last image win.
                BelnonoApp.IntentVcf = text;
                BelnonoApp.IntentVcfFilename = Path.GetFileName(item.Path);
            }

            if (mimeType.ToLower().StartsWith("image/"))
            {
                Android.Util.Log.Info("Belnono", $"Treating uri as v-card image");
                using var inputStream = ContentResolver.OpenInputStream(item);
                BelnonoApp.IntentVcfPhoto = Convert.ToBase64String(StreamToByteArray(inputStream));
                BelnonoApp.IntentVcfPhotoFilename = Path.GetFileName(item.Path);
                BelnonoApp.IntentVcfPhotoMimeType = mimeType;
            }
        }

        // Notifications from FCM carry a notificationType extra. Every extra is copied next to a
        // firebaseCloudMessagingResult flag set to true.
        protected void HandleMainIntent(Intent intent)
        {
            if (intent.Extras != null && intent.Extras.KeySet().Contains("notificationType"))
            {
                /**
                 *  This is a Firebase Cloud Messaging notification
                 */
                var fcmData = new Dictionary<string, object>()
                     {
                         { "firebaseCloudMessagingResult", true }
                     };
                foreach (var key in intent.Extras.KeySet())
                {
                    // Bundle.GetString yields null for extras that are not strings.
                    fcmData.Add(key, intent.Extras.GetString(key));
                }
                BelnonoApp.IntentFirebaseCloudMessagingContent = fcmData;
            }
        }

        protected void HandleSingleSendIntent(Intent intent)
        {
            // A single ACTION_SEND share carries its file as one URI in EXTRA_STREAM. A share
            // without a stream, such as plain text, is ignored.
            var intentParcelable = intent.GetParcelableExtra(Intent.ExtraStream);
            if (intentParcelable != null)
            {
                Android.Net.Uri item = (Android.Net.Uri)intentParcelable;
                HandleIntentUri(item);
            }
        }

        protected void HandleMultipleSendIntents(Intent intent)
        {
            // ACTION_SEND_MULTIPLE carries a list of URIs, and each one is handled in order.
            var items = intent.GetParcelableArrayListExtra(Intent.ExtraStream);
            if (items != null)
            {
                foreach (Android.Net.Uri item in items)
                {
                    HandleIntentUri(item);
                }
            }


        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // We must initialize the notification service in MainActivity (not Application), as this needs to run after the previous install.
            LocalNotificationService.Initialize();

            FirebasePushNotificationManager.ProcessIntent(this, Intent, true);

            // Note to self: the sequence above is important in order for the token refresh to be triggered when the app gets launched.

            LocalNotificationService.Initialize();

            var intent = Intent;
            var action = intent.Action;
            var intentType = intent.Type;

            

            // BelnonoApp is an instance property, so it is null on every new activity instance.
            // Screen size and orientation changes are declared in the Activity attribute, so
            // rotation does not recreate the activity and rerun this block.
            if (BelnonoApp == null)
            {
                // Xamarin.Essentials is initialized with this activity before any of its APIs are
                // used.
                Xamarin.Essentials.Platform.Init(this, bundle);
                Logger.Instance.AddLogOutput(new AndroidDeviceLogger());
                // Set before BelnonoApp is built, so static helpers can already find this
                // activity.
                BelnonoAppActivity = new WeakReference<MainActivity>(this);
                BelnonoApp = new BelnonoApp()
                {
                    Activity = this
                };


                // Share intents carry a MIME type. A launch from the launcher or from a
                // notification is ACTION_MAIN with none.
                if (action == Intent.ActionSend && intentType != null)
                {
                    HandleSingleSendIntent(intent);
                }

                if (action == Intent.ActionSendMultiple && intentType != null)
                {
                    HandleMultipleSendIntents(intent);
                }

                if (action == Intent.ActionMain && intentType == null)
                {
                    HandleMainIntent(intent);
                }


                // Registered alongside the device logger, so later log lines go to both outputs.
                BelnonoApp.ListLogOutput = new ListLogOutput();
                Logger.Instance.AddLogOutput(BelnonoApp.ListLogOutput);

                // RequestWindowFeature must come before SetContentView, or Android throws.
                RequestWindowFeature(WindowFeatures.NoTitle);
                SetContentView(Resource.Layout.splash_screen);

                Title = "Belnono";

                // Any non-blank navigateTo extra routes to "health_status.awp", whatever its
                // value. Otherwise null leaves the start page to BelnonoApp.
                string navigateTo = null;
                if (Intent != null && !string.IsNullOrWhiteSpace(Intent.GetStringExtra("navigateTo")))
                {
                    navigateTo = "health_status.awp";
                }

                BelnonoApp.Start(navigateTo);
            }

        }

        // Returns true without adding items, so the menu is empty.
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Gets the path to image.
        /// </summary>
        /// <returns>The path to image.</returns>
        /// <param name="uri">URI.</param>
        private string GetPathToImage(Android.Net.Uri uri)
        {
            // Reads the media store's data column, a file path, for a content URI, and returns
            // null when the query gives no cursor. Only the pre-Lollipop branches use it, where
            // the callback receives a file: URI.
            string retVal = null;
            var projection = new[] { MediaStore.MediaColumns.Data };
            using (var cursor = base.ManagedQuery(uri, projection, null, null, null))
            {
                if (cursor == null)
                {
                    return retVal;
                }
                // Throws if the provider has no data column.
                var columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.MediaColumns.Data);
                cursor.MoveToFirst();
                retVal = cursor.GetString(columnIndex);
            }
            return retVal;
        }

        /// <summary>
        /// Create a File for saving an image or video
        /// </summary>
        private Android.Net.Uri CreateImageFile()
        {
            // Only a URI is made here; the file itself is written by the camera app. The name uses
            // local time to the second, so two captures in the same second get the same name.
            var dir = new Java.IO.File(
                    Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim),
                    "Camera");
            // Mkdirs creates DCIM/Camera if it is missing.
            dir.Mkdirs();

            var file = new Java.IO.File(dir, "belnono-camera-capture-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".jpg");

            

            return Android.Net.Uri.FromFile(file);
        }

        private Android.Net.Uri outputFileUri;

        public void StartImageSelectorIntent()
        {
            // Kept in a field because a capture does not return its path. OnActivityResult reads
            // it when the camera path is taken.
            outputFileUri = CreateImageFile();

            List<Intent> cameraIntents = new List<Intent>();
            var captureIntent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            var listCam = PackageManager.QueryIntentActivities(captureIntent, 0);
            foreach (var currentRes in listCam)
            {
                var packageName = currentRes.ActivityInfo.PackageName;
                var intent = new Intent(captureIntent);
                intent.SetComponent(new ComponentName(currentRes.ActivityInfo.PackageName, currentRes.ActivityInfo.Name));
                intent.SetPackage(packageName);
                // Every camera intent is told to write to the same target URI.
                intent.PutExtra(MediaStore.ExtraOutput, outputFileUri);
                cameraIntents.Add(intent);
            }

            // Filesystem
            var galleryIntent = new Intent();
            galleryIntent.SetType("*/*");
            galleryIntent.SetAction(Intent.ActionGetContent);

            // Chooser of filesystem options
            var chooserIntent = Intent.CreateChooser(galleryIntent, "Select Source");

            // Add the camera options
            chooserIntent.PutExtra(Intent.ExtraInitialIntents, cameraIntents.ToArray());
            
            StartActivityForResult(chooserIntent, MainActivity.RequestPictureTypeSelector);
        }

        #region Activity result

        // For the picture selector, a null intent, a blank DataString or the capture action means
        // the camera was used, so outputFileUri is returned; otherwise the picked Data URI is
        // used. The file picker relies on the platform parser on Lollipop and later.
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {

            if (MainActivity.RequestPictureTypeSelector == requestCode)
            {
                // Cancelling the chooser gives null data, so isCamera is true and the prepared URI
                // is tried. On Lollipop and later it is passed on only if its file exists.
                var isCamera = data == null || string.IsNullOrWhiteSpace(data.DataString) || data.Action == MediaStore.ActionImageCapture;
                Android.Net.Uri result = null;
                if (isCamera)
                {
                    result = outputFileUri;
                }
                else
                {
                    result = data?.Data;
                }

                if (mFilePathCallback == null) return;

                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    if (result == null)
                    {
                        // With no URI found, ParseResult builds the answer from the result code
                        // and the intent.
                        mFilePathCallback.OnReceiveValue(WebChromeClient.FileChooserParams.ParseResult((int)resultCode, data));
                    }
                    else if (result.ToString().ToLower().StartsWith("content://") || System.IO.File.Exists(result.Path))
                    {
                        mFilePathCallback.OnReceiveValue(new Android.Net.Uri[] { result });
                    }
                    else
                    {
                        mFilePathCallback.OnReceiveValue(null);
                    }
                }
                else
                {
                    if (result != null && resultCode == Result.Ok)
                    {
                        // On older versions, gallery picks are turned into file: URIs through the
                        // media store path.
                        if (!isCamera) result = Android.Net.Uri.FromFile(new global::Java.IO.File(GetPathToImage(result)));
                        mFilePathCallback.OnReceiveValue(result);
                    }
                    else
                    {
                        mFilePathCallback.OnReceiveValue(null);
                    }
                }

                // Cleared after answering, so a later result cannot answer the same request again.
                mFilePathCallback = null;

            }

            if (MainActivity.RequestFilePicker == requestCode)
            {
                if (mFilePathCallback == null) return;

                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    // ParseResult gives null on cancel and the chosen URIs otherwise.
                    mFilePathCallback.OnReceiveValue(WebChromeClient.FileChooserParams.ParseResult((int)resultCode, data));
                }
                else
                {
                    // A cancelled or empty result becomes null, which answers the callback with
                    // null.
                    Android.Net.Uri result = data == null || resultCode != Result.Ok ? null : data.Data;
                    if (result != null)
                    {
                        result = Android.Net.Uri.FromFile(new global::Java.IO.File(GetPathToImage(result)));
                        mFilePathCallback.OnReceiveValue(result);
                    }
                    else
                    {
                        mFilePathCallback.OnReceiveValue(null);
                    }
                }
                mFilePathCallback = null;
            }

            // Skipped when a branch returned early because mFilePathCallback was null.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        #endregion

        // Never calls base, so the activity is not closed here; the web page's handler decides
        // what back does.
        public override void OnBackPressed()
        {
            BelnonoApp.GetBelnonoWebBrowser().ExecuteScript("belnono.helpers.hardwareBackButton.backButtonPressed();");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clears the WebView cache, including its disk files, once the activity is destroyed.
            BelnonoApp.WebView.ClearCache(true);
        }

        internal void ShowLoadingOverlay()
        {
            // The overlay is looked up in the current layout each time; FindViewById returns null
            // if it is absent.
            var loadingOverlay = this.FindViewById(Resource.Id.LoadingOverlay);
            loadingOverlay.Visibility = ViewStates.Visible;
        }

        internal void HideLoadingOverlay()
        {
            var loadingOverlay = this.FindViewById(Resource.Id.LoadingOverlay);
            loadingOverlay.Visibility = ViewStates.Gone;
        }
    }
}
