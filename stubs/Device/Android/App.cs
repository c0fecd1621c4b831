// Stand-in for Android's application model and what the user sees of it (Android.App, Android.Widget
// Toast, Android.Util.Log, Android.Runtime, Android.Manifest and Android.Resource): the application
// and activity lifecycle driven by Stubs.AndroidSystem, and dialogs, toasts, notifications, downloads
// and log lines reported to the host.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Stubs;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resources.</summary>
    public static class Resource
    {
        public static class String
        {
            public const int Ok = 17039370;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids are final here (there is no library to renumber), so there is nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>As logcat shows it: one "I/TAG: …" line per line of the message.</summary>
        public static void Info(string tag, string msg)
        {
            // Returns nothing, unlike Xamarin.Android's Log.Info, which returns the number of
            // bytes written.
            foreach (var line in msg.Split('\n'))
                Phone.Report("log", "I/" + tag + ": " + line.TrimEnd('\r'));
        }
    }

    public interface IAttributeSet
    {
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public sealed class Toast : Java.Lang.Object
    {
        string text;

        /// <summary>
        /// The context and the duration are ignored: the text is only reported to the host, not
        /// displayed for a short or long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Phone.Report("toast", AndroidSystem.OneLine(text));
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataMimeType { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        public Application()
        {
        }

        /// <summary>
        /// The handle and the ownership are ignored, whereas in Xamarin.Android this constructor
        /// wraps an existing Java object.
        /// </summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        /// <summary>The running application.</summary>
        public static Context Context => AndroidSystem.Application;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        internal View Content { get; private set; }

        public Intent Intent { get; set; }

        public string Title { get; set; }

        public Application Application { get; internal set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>Android's default closes the activity.</summary>
        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>
        /// Always answers true before content is set and throws InvalidOperationException after it;
        /// Android answers whether the feature is supported and throws AndroidRuntimeException.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => Content == null
            ? true
            : throw new InvalidOperationException("requestFeature() must be called before adding content");

        public void SetContentView(int layoutResID) => Content = AndroidSystem.Inflate(this, layoutResID);

        public View FindViewById(int id) => Content?.Find(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void RunOnUiThread(Action action) => Phone.RunOnMainThread(action);

        public void StartActivityForResult(Intent intent, int requestCode) => AndroidSystem.StartActivityForResult(this, intent, requestCode);

        /// <summary>
        /// Only forwards to ContentResolver.Query; Android's ManagedQuery also ties the cursor's
        /// lifecycle to the activity.
        /// </summary>
        public Android.Database.ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);

        public void Finish() => AndroidSystem.Finish(this);
    }

    public sealed class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class AlertDialog : Java.Lang.Object
    {
        internal string Title { get; private set; }
        internal string Message { get; private set; }
        internal (string Text, EventHandler<DialogClickEventArgs> Click)? Positive { get; private set; }
        internal (string Text, EventHandler<DialogClickEventArgs> Click)? Negative { get; private set; }
        internal bool CanceledOnTouchOutside { get; private set; } = true;
        internal bool Cancelable { get; private set; } = true;

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public void Show() => AndroidSystem.ShowDialog(this);

        public override string ToString() => Title + ": " + Message + " [" + string.Join("|", new[] { Positive?.Text, Negative?.Text }.Where(text => text != null)) + "]";

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title) => this.With(() => dialog.Title = title);

            public Builder SetMessage(string message) => this.With(() => dialog.Message = message);

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this.With(() => dialog.Positive = (text, handler));

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(context.GetString(textId), handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => this.With(() => dialog.Negative = (text, handler));

            public Builder SetCancelable(bool cancelable) => this.With(() => dialog.Cancelable = cancelable);

            /// <summary>
            /// Hands out the builder's single dialog on every call, so later setter calls change
            /// dialogs already created; Android's Builder makes a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The importance is dropped, unlike Android, where the channel keeps it.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; set; }
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) => AndroidSystem.Channels[channel.Id] = channel;
    }

    public sealed class Notification : Java.Lang.Object
    {
        internal string ChannelId { get; set; }
        internal string Title { get; set; }
        internal string Text { get; set; }
        internal bool AutoCancel { get; set; }
        internal PendingIntent ContentIntent { get; set; }
        internal int Icon { get; set; }
        internal object Style { get; set; }
        internal int? Number { get; set; }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 0x4000000,
        UpdateCurrent = 0x8000000
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal PendingIntent(Intent[] intents)
        {
            Intents = intents;
        }

        internal Intent[] Intents { get; }

        /// <summary>Starts the intents as the app would have, the last one on top.</summary>
        public void Send() => AndroidSystem.StartActivities(Intents);
    }

    public sealed class DownloadManager : Java.Lang.Object
    {
        /// <summary>Adds the file to the phone's Downloads list (reported), answering its new id.</summary>
        public long AddCompletedDownload(string title, string description, bool isMediaScannerScannable, string mimeType, string path, long length, bool showNotification)
        {
            // Only these four are checked, and isMediaScannerScannable and showNotification are
            // ignored; the id is a counter in the host's state, not a row id from Android's
            // downloads provider.
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(description) || string.IsNullOrEmpty(mimeType) || length < 0)
                throw new ArgumentException("title, description, mime type and length are required");
            Phone.Report("download", title + " " + path + " " + mimeType + " " + length + " bytes");
            return ++AndroidSystem.State.Downloads;
        }
    }
}

namespace Android.Media
{
    /// <summary>The app imports this namespace but calls nothing in it.</summary>
    internal static class Imported
    {
    }
}
