/*
 * Persists WebView cookies to storage. Lollipop and later use CookieManager.Flush, and older
 * versions use a lazily created CookieSyncManager.
 */
using Android.Webkit;

namespace Belnono.Droid
{
    public static class CookieHelper
    {
        static CookieSyncManager cookieSyncManager;

        public static void FlushCookies()
        {
            if (cookieSyncManager == null)
            {
                MainActivity mainActivity;
                MainActivity.BelnonoAppActivity.TryGetTarget(out mainActivity);
                // Created on the first call at any API level from the WebView's Context. This
                // needs MainActivity to have set BelnonoAppActivity and built BelnonoApp with its
                // WebView.
                cookieSyncManager = CookieSyncManager.CreateInstance(mainActivity.BelnonoApp.WebView.Context);
            }

            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
            {
                CookieManager.Instance.Flush();
            }
            else
            {
                cookieSyncManager.Sync();
            }
        }
    }
}
