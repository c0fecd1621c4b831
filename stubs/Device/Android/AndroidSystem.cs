// Stand-in for the Android system around the app: it reads the app's package (manifest, layouts,
// strings), starts the application and its activities as Android does, keeps what the phone shows
// (dialogs, notifications, pending results, granted permissions), and carries out what the user and
// the outside world do, as the host passes it on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Views;
using Android.Webkit;

namespace Stubs
{
    /// <summary>
    /// Reads the app's manifest, layouts and strings from its package folder and starts the
    /// Application and each activity by reflection. It keeps what the phone shows (one activity,
    /// open dialogs, the last notification, a pending result) in a Device kept by Phone. The host's
    /// events act on the showing activity, its WebView or the latest dialog. Each step is sent to
    /// Phone.Report.
    /// </summary>
    public static class AndroidSystem
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal sealed class Device
        {
            public Application Application;
            public Assembly App;
            public Activity Activity;
            public readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
            public readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
            public Notification Notification;
            public Activity ResultActivity;
            public int ResultRequestCode;
            public long Downloads;
        }

        internal static Device State => Phone.Kept(() => new Device());

        internal static Application Application => State.Application;

        internal static Dictionary<string, NotificationChannel> Channels => State.Channels;

        internal static string OneLine(string text) => Regex.Replace(text ?? "", @"\s*\n\s*", " ");

        #region The app's package

        internal static XDocument ManifestXml => XDocument.Load(Path.Combine(Phone.PackageDirectory, "Properties", "AndroidManifest.xml"));

        internal static string PackageName => (string)ManifestXml.Root.Attribute("package");

        /// <summary>The name of the app's Resource.KIND field holding this id.</summary>
        static string ResourceName(Assembly app, string kind, int id) => ResourceFields(app, kind).FirstOrDefault(field => (int)field.GetRawConstantValue() == id)?.Name
            ?? throw new KeyNotFoundException(kind + " resource ID #0x" + id.ToString("x"));

        static IEnumerable<FieldInfo> ResourceFields(Assembly app, string kind) =>
            app.GetTypes().Where(type => type.Name == kind && type.DeclaringType?.Name == "Resource").SelectMany(type => type.GetFields()).Where(field => field.IsLiteral);

        /// <summary>The string resource, from values-LANG/strings.xml for the phone's language, else values/strings.xml.</summary>
        internal static string GetString(Assembly app, int id)
        {
            // This gives "OK" in every language, whereas Android gives the platform's translation
            // of its OK string.
            if (id == Android.Resource.String.Ok)
                return "OK";
            var name = ResourceName(app, "String", id);
            // Only the two-letter language folder and the default one are tried; Android also
            // matches region and other qualifiers, such as values-pt-rBR.
            foreach (var folder in new[] { "values-" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName, "values" })
            {
                var file = Path.Combine(Phone.PackageDirectory, "Resources", folder, "strings.xml");
                var value = File.Exists(file) ? XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name) : null;
                if (value != null)
                    return Regex.Replace(value.Value.Trim('"'), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
            }
            throw new KeyNotFoundException("String resource " + name);
        }

        /// <summary>Builds the layout's views: classes by element name, ids from the app's Resource.Id.</summary>
        internal static View Inflate(Activity activity, int layoutId)
        {
            var app = activity.GetType().Assembly;
            var file = Path.Combine(Phone.PackageDirectory, "Resources", "layout", ResourceName(app, "Layout", layoutId) + ".xml");
            return Inflate(activity, XDocument.Load(file).Root, app);
        }

        static View Inflate(Context context, XElement element, Assembly app)
        {
            var name = element.Name.LocalName;
            var type = name.Contains('.')
                ? app.GetTypes().First(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                : new[] { "Android.Widget.", "Android.Webkit.", "Android.Views." }.Select(space => typeof(View).Assembly.GetType(space + name)).First(t => t != null);
            var view = (View)Activator.CreateInstance(type, context, new LayoutAttributes(element));
            var visibility = (string)element.Attribute(AndroidNs + "visibility");
            if (visibility != null)
                view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
            {
                view.IdName = id.Substring(id.IndexOf('/') + 1);
                view.Id = (int)ResourceFields(app, "Id").First(field => field.Name == view.IdName).GetRawConstantValue();
            }
            if (view is ViewGroup group)
                group.Children.AddRange(element.Elements().Select(child => Inflate(context, child, app)));
            return view;
        }

        sealed class LayoutAttributes : IAttributeSet
        {
            public LayoutAttributes(XElement element)
            {
                Element = element;
            }

            public XElement Element { get; }
        }

        #endregion

        #region Starting the app and its activities

        /// <summary>Starts the app as Android does: the Application (its JNI constructor, OnCreate), then the activity the intent resolves to.</summary>
        public static void Launch(Assembly app, Intent intent)
        {
            var state = State;
            state.App = app;
            var type = app.GetTypes().FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute))) ?? typeof(Application);
            state.Application = (Application)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
            state.Application.OnCreate();
            StartActivities(new[] { intent });
        }

        /// <summary>The app's activity for the intent: the one named, else one whose filter takes the action.</summary>
        static Type Resolve(Intent intent)
        {
            if (intent.ActivityType != null || State.App == null)
                return intent.ActivityType;
            return State.App.GetTypes().FirstOrDefault(type => type.GetCustomAttribute<ActivityAttribute>() is ActivityAttribute activity
                && ((activity.MainLauncher && intent.Action == Intent.ActionMain)
                    || type.GetCustomAttributes<IntentFilterAttribute>().Any(filter => filter.Actions.Contains(intent.Action))));
        }

        internal static void StartActivity(Intent intent)
        {
            if (Resolve(intent) != null)
                StartActivities(new[] { intent });
            else
                Phone.Report("intent", OneLine(intent.ToString()));
        }

        /// <summary>Starts each intent's activity in turn; a new task first closes the one running.</summary>
        internal static void StartActivities(Intent[] intents)
        {
            foreach (var intent in intents)
            {
                var type = Resolve(intent);
                var state = State;
                if (state.Activity != null && intent.Flags.HasFlag(ActivityFlags.ClearTask))
                    Destroy(state.Activity);
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                activity.Application = state.Application;
                state.Activity = activity;
                Phone.Report("activity", type.Name + " " + OneLine(intent.ToString()));
                // Only OnCreate is called, with no OnStart or OnResume as on Android. Without
                // ClearTask, the previous activity gets no OnPause or OnStop, and no back stack is
                // kept.
                activity.OnCreate(null);
            }
        }

        internal static void StartActivityForResult(Activity activity, Intent intent, int requestCode)
        {
            State.ResultActivity = activity;
            State.ResultRequestCode = requestCode;
            // Unlike Android, no activity is started here. The call is only reported, and the
            // answer comes later from Pick.
            Phone.Report("intent", OneLine(intent + " result=" + requestCode));
        }

        internal static void Finish(Activity activity)
        {
            Phone.Report("finish", activity.GetType().Name);
            Phone.Post(() => Destroy(activity));
        }

        static void Destroy(Activity activity)
        {
            if (State.Activity != activity)
                return;
            State.Activity = null;
            Phone.Report("destroy", activity.GetType().Name);
            // Android calls OnPause and OnStop before OnDestroy; here only OnDestroy runs.
            activity.OnDestroy();
            // Leaving the screen writes the WebView's cookies out.
            CookieManager.Instance.Flush();
        }

        #endregion

        #region Permissions, dialogs, notifications

        static string PermissionsFile => Path.Combine(Phone.Directory, "permissions.txt");

        /// <summary>Granted at install below Android 6, else once the user allowed it.</summary>
        internal static bool IsGranted(string permission) => Phone.SdkInt < 23 || (File.Exists(PermissionsFile) && File.ReadAllLines(PermissionsFile).Contains(permission));

        /// <summary>The user answers (allow, unless the host denies), then the activity hears it on the main thread.</summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Phone.Report("permission", "request " + string.Join(",", permissions));
            Phone.Post(() =>
            {
                // All permissions in a request share one answer set by the host, unlike Android,
                // where the user answers each permission group.
                var results = permissions.Select(_ => Phone.DenyPermissions ? Permission.Denied : Permission.Granted).ToArray();
                if (!Phone.DenyPermissions)
                    File.AppendAllLines(PermissionsFile, permissions.Where(permission => !IsGranted(permission)));
                Phone.Report("permission", (Phone.DenyPermissions ? "denied " : "granted ") + string.Join(",", permissions));
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }

        internal static void ShowDialog(AlertDialog dialog)
        {
            State.Dialogs.Add(dialog);
            Phone.Report("dialog", OneLine(dialog.ToString()));
        }

        /// <summary>Posted on Android 8+ only to a channel that exists.</summary>
        internal static void Notify(int id, Notification notification)
        {
            if (Phone.SdkInt >= 26 && !Channels.ContainsKey(notification.ChannelId))
            {
                Phone.Report("notification", "dropped: no channel " + notification.ChannelId);
                return;
            }
            // Only one notification is kept, replaced whatever its id, whereas Android shows one
            // notification per id.
            State.Notification = notification;
            Phone.Report("notification", OneLine(notification.Title + ": " + notification.Text));
        }

        #endregion

        #region What the user and the world do (the host's events, each on the main thread)

        static WebView WebView()
        {
            var activity = State.Activity ?? throw new InvalidOperationException("No activity is showing.");
            return FindWebView(activity.Content) ?? throw new InvalidOperationException("The activity shows no WebView.");
        }

        static WebView FindWebView(View view) => view as WebView ?? (view as ViewGroup)?.Children.Select(FindWebView).FirstOrDefault(found => found != null);

        public static void Open(string url) => WebView().Navigate(url);

        /// <summary>An open dialog takes the back button: a cancelable one closes with no button pressed.</summary>
        public static void Back()
        {
            var dialog = State.Dialogs.LastOrDefault();
            if (dialog == null)
                State.Activity?.OnBackPressed();
            else if (dialog.Cancelable && State.Dialogs.Remove(dialog))
                Phone.Report("dialog", "cancelled");
        }

        public static void LongPress()
        {
            var mode = WebView().LongPress();
            Phone.Report("actionmode", mode == null ? "none" : mode is ActionBar ? mode.ToString() : mode.GetType().Name);
        }

        /// <summary>
        /// The line number is always 1, whereas Android passes the line of the page's script that
        /// logged the message.
        /// </summary>
        public static void Console(string text) => WebView().ChromeClient?.OnConsoleMessage(new ConsoleMessage(text, WebView().Url, 1));

        /// <summary>The page's file input: Java calls the chrome client's exported onShowFileChooser (openFileChooser below Android 5).</summary>
        public static void Upload()
        {
            var view = WebView();
            var name = Phone.SdkInt >= 21 ? "onShowFileChooser" : "openFileChooser";
            var method = view.ChromeClient?.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<Java.Interop.ExportAttribute>() is Java.Interop.ExportAttribute export && (export.Name ?? m.Name) == name);
            var callback = new ValueCallback();
            if (method == null)
                callback.OnReceiveValue(null);
            else if (Phone.SdkInt >= 21)
                method.Invoke(view.ChromeClient, new object[] { view, callback, new ChooserParams() });
            else
                method.Invoke(view.ChromeClient, new object[] { callback, new Java.Lang.String("*/*"), new Java.Lang.String("") });
        }

        sealed class ChooserParams : WebChromeClient.FileChooserParams
        {
        }

        sealed class ValueCallback : Java.Lang.Object, IValueCallback
        {
            public void OnReceiveValue(Java.Lang.Object value) => Phone.Report("upload", value?.ToString() ?? "null");
        }

        public static void Scan(string text) => ZXing.Mobile.MobileBarcodeScanner.Sees(text);

        public static void Push(IDictionary<string, object> data) => Plugin.FirebasePushNotification.FirebasePushNotificationManager.Deliver(data);

        public static void NewPushToken() => Plugin.FirebasePushNotification.FirebasePushNotificationManager.Renew();

        /// <summary>The user taps the last notification: its intent starts; auto-cancel removes it.</summary>
        public static void Tap()
        {
            var notification = State.Notification;
            if (notification == null)
            {
                Phone.Report("notification", "none to tap");
                return;
            }
            if (notification.AutoCancel)
                State.Notification = null;
            notification.ContentIntent?.Send();
        }

        /// <summary>Answers the pending StartActivityForResult: the file picked (Ok), or nothing (Canceled).</summary>
        public static void Pick(string path)
        {
            var activity = State.ResultActivity;
            if (activity == null)
            {
                Phone.Report("pick", "nothing asked for");
                return;
            }
            State.ResultActivity = null;
            if (path == null)
                activity.OnActivityResult(State.ResultRequestCode, Result.Canceled, null);
            else
                activity.OnActivityResult(State.ResultRequestCode, Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(path))));
        }

        /// <summary>Presses the open dialog's positive (yes) or negative (no) button.</summary>
        public static void PressDialog(bool positive)
        {
            var dialog = State.Dialogs.LastOrDefault();
            var button = positive ? dialog?.Positive : dialog?.Negative;
            if (button == null)
            {
                Phone.Report("dialog", "no such button");
                return;
            }
            State.Dialogs.Remove(dialog);
            button.Value.Click?.Invoke(dialog, new DialogClickEventArgs(positive ? -1 : -2));
        }

        /// <summary>The app closes: its activity is destroyed, then the main loop ends.</summary>
        public static void Quit()
        {
            if (State.Activity != null)
                Destroy(State.Activity);
            Phone.Quit();
        }

        #endregion
    }

    static class Fluent
    {
        /// <summary>Makes the change and answers the target, as a builder's setter does.</summary>
        internal static T With<T>(this T target, Action change)
        {
            change();
            return target;
        }
    }
}
