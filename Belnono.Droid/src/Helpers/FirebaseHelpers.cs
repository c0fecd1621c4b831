/*
 * Reads the current Firebase push token in the background and hands it to a callback, turning any
 * failure into an empty string.
 */
using Android.Gms.Extensions;
using Plugin.FirebasePushNotification;
using System;
using System.Threading.Tasks;

namespace Belnono.Droid.Helpers
{
	public delegate void FirebaseTokenRetrievedCallback(string token);

	public static class GmsTasksExtensions
	{
		public static async Task<string> GetTokenAsync(this Android.Gms.Tasks.Task getInstanceIdTask)
		{
			// The Play Services task result is a Java object whose getToken method is called
			// through reflection to get the string.
			var result = await getInstanceIdTask.AsAsync<Java.Lang.Object>();
			var methodInfo = result.Class.GetMethod("getToken");
			return methodInfo.Invoke(result).ToString();
		}
	}

	public static class FirebaseHelpers
    {
		public static void RetrieveCurrentFirebaseToken(FirebaseTokenRetrievedCallback callback)
		{
			// Runs on a thread-pool thread, so the callback also runs off the UI thread.
			_ = Task.Run(async () =>
			{
				string token = null;
				// Token could not be retrieved because Google Play Services might not be
				// installed or could have a problem.
				try
				{
					var firebasePushNotificationManager = new FirebasePushNotificationManager();
					token = await firebasePushNotificationManager.GetTokenAsync();
				}
				catch (Exception)
				{
				}

				// The callback runs exactly once, with either the token or string.Empty, and blank
				// tokens count as empty.
				if (!string.IsNullOrWhiteSpace(token))
				{
					callback(token);
				}
				else
				{
					callback(string.Empty);
				}
			});
		}
	}
}
