// Stand-in for Plugin.FirebasePushNotification (and the Android.Gms task glue the app's helpers use):
// the push service's token, made once per device and kept in app data, a new one announced through
// OnTokenRefresh; messages the host delivers raise OnNotificationReceived; a start from a
// notification's extras raises OnNotificationOpened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Stubs;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        public IDictionary<string, object> Data { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        public IDictionary<string, object> Data { get; }
    }

    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);

    public delegate void FirebasePushNotificationResponseEventHandler(object source, FirebasePushNotificationResponseEventArgs e);

    public interface IFirebasePushNotification
    {
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;

        event FirebasePushNotificationDataEventHandler OnNotificationReceived;

        event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

        void UnregisterForPushNotifications();
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current => FirebasePushNotificationManager.Instance;
    }

    public class FirebasePushNotificationManager : IFirebasePushNotification
    {
        static readonly object TokenLock = new object();

        public static string DefaultNotificationChannelId { get; set; } = "FirebasePushNotificationChannel";

        public static string DefaultNotificationChannelName { get; set; } = "General";

        internal static FirebasePushNotificationManager Instance => Phone.Kept(() => new FirebasePushNotificationManager());

        static string TokenFile => Path.Combine(Phone.DataDirectory, "firebase_token");

        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;

        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;

        public event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

        /// <summary>Makes the default channel (Android 8+) and registers: a token is made if there is none.</summary>
        public static void Initialize(Context context, bool resetToken, bool createDefaultNotificationChannel = true, bool autoRegistration = true)
        {
            if (createDefaultNotificationChannel && Phone.SdkInt >= 26)
                new NotificationManager().CreateNotificationChannel(new NotificationChannel(DefaultNotificationChannelId, DefaultNotificationChannelName, NotificationImportance.Default));
            if (resetToken)
                Instance.UnregisterForPushNotifications();
            // Context is never used here. The plugin uses it to set up Firebase.
            if (autoRegistration)
                Token();
        }

        /// <summary>A start with extras (a tapped notification's) is an opened notification.</summary>
        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
            var extras = intent?.Extras;
            if (extras != null && extras.KeySet().Count > 0)
                Instance.OnNotificationOpened?.Invoke(Instance, new FirebasePushNotificationResponseEventArgs(extras.KeySet().ToDictionary(key => key, key => extras.Get(key))));
        }

        public Task<string> GetTokenAsync() => Task.FromResult(Token());

        /// <summary>The token is deleted; the next registration makes a new one.</summary>
        public void UnregisterForPushNotifications()
        {
            lock (TokenLock)
                File.Delete(TokenFile);
            Phone.Report("push", "unregistered");
        }

        /// <summary>The push service hands out a new token.</summary>
        internal static void Renew()
        {
            lock (TokenLock)
                File.Delete(TokenFile);
            Token();
        }

        /// <summary>A message arrives for the app.</summary>
        internal static void Deliver(IDictionary<string, object> data)
        {
            if (!File.Exists(TokenFile))
            {
                Phone.Report("push", "not delivered: the app has no token");
                return;
            }
            Instance.OnNotificationReceived?.Invoke(Instance, new FirebasePushNotificationDataEventArgs(data));
        }

        static string Token()
        {
            lock (TokenLock)
            {
                if (File.Exists(TokenFile))
                    return File.ReadAllText(TokenFile);
                // The token is made on the device from random bytes, with no server contact. The
                // plugin gets it from Firebase Messaging instead.
                var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)).Replace('+', '-').Replace('/', '_') + ":APA91b"
                    + Convert.ToBase64String(RandomNumberGenerator.GetBytes(96)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
                File.WriteAllText(TokenFile, token);
                Phone.Report("push", "token " + token);
                // Firebase announces a new token from its own service, after the call that made it.
                Phone.Post(() => Instance.OnTokenRefresh?.Invoke(Instance, new FirebasePushNotificationTokenEventArgs(token)));
                return token;
            }
        }
    }
}

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        internal Task(System.Threading.Tasks.Task<Java.Lang.Object> work)
        {
            Work = work;
        }

        internal System.Threading.Tasks.Task<Java.Lang.Object> Work { get; }
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static async System.Threading.Tasks.Task<T> AsAsync<T>(this Android.Gms.Tasks.Task task) where T : Java.Lang.Object => (T)await task.Work;
    }
}
