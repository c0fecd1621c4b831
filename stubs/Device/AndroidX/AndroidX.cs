// Stand-in for the AndroidX support classes the app uses (AndroidX.Core.App, AndroidX.Core.Content):
// runtime permissions through Stubs.AndroidSystem, notifications built and posted, the task stack's
// pending intent, and the app's FileProvider giving content:// URIs for files.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Stubs;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => AndroidSystem.IsGranted(permission) ? Permission.Granted : Permission.Denied;
    }

    /// <summary>The app's FileProvider: content://AUTHORITY/root/ABSOLUTE-PATH, for authorities its manifest declares.</summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            if (!Authorities().Contains(authority))
                throw new System.ArgumentException("Couldn't find meta-data for provider with authority " + authority);
            return Android.Net.Uri.Parse("content://" + authority + "/root" + Android.Net.Uri.FromFile(new Java.IO.File(file.CanonicalPath)).ToString().Substring("file://".Length));
        }

        internal static string PathOf(Android.Net.Uri uri)
        {
            var prefix = Authorities().Select(authority => "content://" + authority + "/root/").FirstOrDefault(p => uri.ToString().StartsWith(p));
            return prefix == null ? null : Android.Net.Uri.Parse("file:///" + uri.ToString().Substring(prefix.Length)).Path;
        }

        static IEnumerable<string> Authorities() => AndroidSystem.ManifestXml.Descendants("provider")
            .Select(provider => (string)provider.Attribute(AndroidSystem.AndroidNs + "authorities"));
    }
}

namespace AndroidX.Core.Content.PM
{
    /// <summary>The app imports this namespace but calls nothing in it.</summary>
    internal static class Imported
    {
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => AndroidSystem.RequestPermissions(activity, permissions, requestCode);
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public void Notify(int id, Notification notification) => AndroidSystem.Notify(id, notification);
    }

    /// <summary>The intents a notification starts: the activity's declared parents, then the activity.</summary>
    public sealed class TaskStackBuilder : Java.Lang.Object
    {
        readonly List<Intent> intents = new List<Intent>();

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

        /// <summary>The app declares no parent activities, so there is nothing to add.</summary>
        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass) => this;

        public TaskStackBuilder AddNextIntent(Intent nextIntent) => this.With(() => intents.Add(nextIntent));

        /// <summary>The first intent starts a new task in place of the old one. From Android 12 (the app targets 33) the flags must say Immutable or Mutable.</summary>
        public PendingIntent GetPendingIntent(int requestCode, int flags)
        {
            if (Phone.SdkInt >= 31 && (flags & ((int)PendingIntentFlags.Immutable | 0x2000000 /* Mutable */)) == 0)
                throw new System.ArgumentException("Targeting S+ (version 31 and above) requires that one of FLAG_IMMUTABLE or FLAG_MUTABLE be specified when creating a PendingIntent.");
            var copies = intents.Select(intent => new Intent(intent)).ToArray();
            copies[0].AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            return new PendingIntent(copies);
        }
    }

    public class NotificationCompat
    {
        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            internal string Text { get; private set; }

            public BigTextStyle BigText(string text) => this.With(() => Text = text);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetAutoCancel(bool autoCancel) => this.With(() => notification.AutoCancel = autoCancel);

            public Builder SetContentIntent(PendingIntent intent) => this.With(() => notification.ContentIntent = intent);

            public Builder SetContentTitle(string title) => this.With(() => notification.Title = title);

            public Builder SetContentText(string text) => this.With(() => notification.Text = text);

            public Builder SetSmallIcon(int icon) => this.With(() => notification.Icon = icon);

            public Builder SetStyle(Style style) => this.With(() => notification.Style = style);

            public Builder SetNumber(int number) => this.With(() => notification.Number = number);

            public Notification Build() => notification;
        }
    }
}
