/*
 * Posts local notifications that reopen MainActivity, and registers the channel they are posted
 * to. On Android 8 and later, Initialize must run before SendNotification, because the builder
 * names that same channel id. SendNotification copies the given parameters into the launch
 * intent's extras and wraps that intent in a back stack. It then shows the notification under one
 * fixed id, so each new notification replaces the one before.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Content;
using AndroidX.Core.App;

namespace Belnono.Droid
{
    public static class LocalNotificationService
    {
        /// <summary>
        /// Every notification shares this id, so Notify replaces the previous notification rather
        /// than adding another.
        /// </summary>
        private static readonly int NOTIFICATION_ID = 1000;
        private static readonly string CHANNEL_ID = "location_notification";
        internal static readonly string COUNT_KEY = "count";

        /// <summary>
        /// int.MinValue means no badge number. Any other value, including zero, is passed to
        /// SetNumber.
        /// </summary>
        public static void SendNotification(string title, string content, Dictionary<string,string> parameters = null, int count = int.MinValue)
        {
            var application = MainApplication.GetApplication();
            var resultIntent = new Intent(Intent.ActionMain, null, application, typeof(MainActivity));
            var bundle = new Bundle();
            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    // Each pair becomes a string extra. When the notification is opened,
                    // MainActivity.HandleMainIntent reads the extras back as strings if a
                    // notificationType key is present.
                    bundle.PutString(item.Key, item.Value);
                }
            }
            resultIntent.PutExtras(bundle);

            AndroidX.Core.App.TaskStackBuilder stackBuilder = AndroidX.Core.App.TaskStackBuilder.Create(application);
            // Adds the parent activities declared for MainActivity, so back navigation from the
            // opened activity follows that hierarchy.
            stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MainActivity)));
            stackBuilder.AddNextIntent(resultIntent);

            // Request code 0 with UpdateCurrent means the pending intent is reused and its extras
            // are replaced by the latest notification; Android 12 and later require Immutable or
            // Mutable.
            PendingIntent resultPendingIntent =
                stackBuilder.GetPendingIntent(0, (int)(PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable));

            AndroidX.Core.App.NotificationCompat.Builder builder = new AndroidX.Core.App.NotificationCompat.Builder(application, CHANNEL_ID)
                .SetAutoCancel(true)                   // Dismiss from the notif. area when clicked
                .SetContentIntent(resultPendingIntent) // Open the main activity when the notification is clicked.
                .SetContentTitle(title)                // Set the title
                .SetSmallIcon(Resource.Drawable.notification_icon)         // This is the icon to display
                .SetContentText(content)
                .SetStyle(new AndroidX.Core.App.NotificationCompat.BigTextStyle().BigText(content));

            // The default int.MinValue leaves the number unset.
            if (count != int.MinValue)
            {
                builder.SetNumber(count);
            }

            // Finally publish the notification
            NotificationManagerCompat notificationManager = NotificationManagerCompat.From(application);
            notificationManager.Notify(NOTIFICATION_ID, builder.Build());
        }

        public static void Initialize()
        {
            // Notification channels exist only from Oreo (API 26), so earlier versions have
            // nothing to register.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                return;

            var appInstance = Droid.MainApplication.GetApplication();
            string name = appInstance.GetString(Resource.String.notification_name);
            string description = appInstance.GetString(Resource.String.notification_description);
            var channel = new NotificationChannel(CHANNEL_ID, name, NotificationImportance.Default)
            {
                Description = description
            };

            var notificationManager = (NotificationManager)appInstance.GetSystemService(Context.NotificationService);
            // Creating a channel whose id already exists only updates its name and description, so
            // calling this more than once has no further effect.
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
