using System;

using Android.App;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Content;
using Android.Gms.Tasks;
using Android.Runtime;

using Plugin.FirebasePushNotification;
using Android;
using System.Collections.Generic;
using Belnono.Droid.Helpers;
using MeldeTo.Logging;

namespace Belnono.Droid
{
    /// <summary>
    /// Application subclass that builds the shared BelnonoApp, wires push notification events and
    /// sends the current push token to the server on startup.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        /// <summary>
        /// Held weakly so the static accessor does not keep the Application alive; set in the JNI
        /// constructor before OnCreate runs.
        /// </summary>
        private static WeakReference<MainApplication> BelnonoApplication;
        private BelnonoApp BelnonoApp;
        public static MainApplication GetApplication()
        {
            // Returns null if the weak target has been collected.
            MainApplication app;
            BelnonoApplication.TryGetTarget(out app);
            return app;
        }
        /// <summary>
        /// Push initialization is skipped while not signed in (Unset), so no token is registered
        /// until the method changes and this is called again.
        /// </summary>
        public static void InitializeFirebasePushNotificationManager()
        {
            MainApplication app;
            // BelnonoApplication is assigned in the constructor, so calling this before
            // construction throws on a null reference.
            if (BelnonoApplication.TryGetTarget(out app) && Settings.AuthenticationMethod != AuthenticationMethod.Unset)
            {
                FirebasePushNotificationManager.Initialize(app, false, true, true);
            }
        }
        /// <summary>
        /// Android creates the Application through this JNI constructor.
        /// </summary>
        public MainApplication(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
          : base(handle, transfer)
        {
            BelnonoApplication = new WeakReference<MainApplication>(this);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Initialize Belnono app.
            BelnonoApp = new BelnonoApp
            {
                ListLogOutput = new ListLogOutput(),
                DisableCachedSettings = true
            };
            // BelnonoApp must be initialized before the push handlers below, which call into it.
            BelnonoApp.Initialize();

            // Notification channels exist only from API 26, so the channel id and name are set
            // only there.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                //Change for your default notification channel id here
                FirebasePushNotificationManager.DefaultNotificationChannelId = "BelnonoCRMAppChannel";

                //Change for your default notification channel name here
                FirebasePushNotificationManager.DefaultNotificationChannelName = "General";

            }


            // Runs after the channel settings so the manager picks up the defaults above.
            InitializeFirebasePushNotificationManager();

            // Every token refresh is re-registered with the server together with the current API
            // access token.
            CrossFirebasePushNotification.Current.OnTokenRefresh += (source, eventArgs) =>
            {
                var token = eventArgs.Token;
                BelnonoApp.RegisterFirebaseToken(token, BelnonoApp.GetBelnonoApiAccessToken());
                BelnonoApp.LogInfo("Firebase token refresh completed.");
            };
            
            //Handle notification when app is closed here
            CrossFirebasePushNotification.Current.OnNotificationOpened += (source, eventArgs) =>
            {
                BelnonoApp.LogInfo(source.ToString());
                if (eventArgs?.Data != null)
                {
                    foreach (var key in eventArgs.Data)
                    {
                        BelnonoApp.LogInfo($"{key.Key}={key.Value}");
                    }
                }
            };
            // Foreground data messages are turned into a local notification only when both
            // "message" and "body" keys exist.
            CrossFirebasePushNotification.Current.OnNotificationReceived += (source, @event) =>
                {
                    BelnonoApp.LogInfo(source.ToString());
                    if (@event?.Data != null)
                    {
                        var notificationParameters = new Dictionary<string, string>();
                        string title = null;
                        string body = null;
                        foreach (var key in @event.Data)
                        {
                            // The "message" key becomes the notification title.
                            if (key.Key == "message")
                            {
                                title = (string)key.Value;
                            }
                            if (key.Key == "body")
                            {
                                body = (string)key.Value;
                            }
                            // Only string values are copied into the notification extras; other
                            // value types are dropped.
                            if (key.Value is string)
                            {
                                notificationParameters.Add(key.Key, (string)key.Value);
                            }
                        }
                        // A payload missing either the title or the body is logged but not shown.
                        if (title != null && body != null)
                        {
                            LocalNotificationService.SendNotification(
                                title,
                                body,
                                notificationParameters
                            );
                        }
                    }
                };
            // Also sends the token that already exists at startup, since OnTokenRefresh does not
            // fire when the token has not changed.
            FirebaseHelpers.RetrieveCurrentFirebaseToken(
            (firebaseToken) =>
            {
                    BelnonoApp.LogInfo("Retrieved current firebase token.");
                    // An empty or whitespace token is only logged and not sent.
                    if (!String.IsNullOrWhiteSpace(firebaseToken))
                    {
                        BelnonoApp.LogInfo("Firebase token retrieved, about to send to Belnono...");
                        BelnonoApp.RegisterFirebaseToken(firebaseToken, BelnonoApp.GetBelnonoApiAccessToken());
                    }
                    else
                    {
                        BelnonoApp.LogInfo("There is no local firebase token.");
                    }
            }
        );
        }

    }
}
