/*
 * Loads URLs and injected scripts into the WebView owned by the Android BelnonoApp, which it
 * reaches by casting the shared BelnonoApp property.
 */
using System;
using System.Text;

using Android.Widget;

namespace Belnono.Droid.Helpers
{
	public class BelnonoWebBrowser : BaseBelnonoWebBrowser
	{
		public override void BrowseLocal(string url)
		{
			// Same prefix as BelnonoApp.ASSETS_SOURCE, so local pages load from APK assets.
			Browse("file:///android_asset/" + url);
		}

		public override void Browse(string url)
		{
			(BelnonoApp as BelnonoApp).WebView.LoadUrl(url);
		}

		protected override void InjectScript(string script)
		{
			// Base64 keeps quotes and line breaks in the script from breaking the javascript: URL.
			string encodedScript = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(script));
			// atob yields one character per UTF-8 byte; escape and decodeURIComponent rebuild the
			// text. Example: "é" is bytes C3 A9, which becomes "%C3%A9" and then "é".
			string fullScript = "javascript:(function() {var parent = document.getElementsByTagName('head').item(0);var script = document.createElement('script');script.type = 'text/javascript';script.innerHTML = decodeURIComponent(escape(window.atob('" + encodedScript + "')));parent.appendChild(script)})()";
			(BelnonoApp as BelnonoApp).Activity.RunOnUiThread(() => (BelnonoApp as BelnonoApp).WebView.LoadUrl(fullScript));
		}

		public override void ClearHistory()
		{
			(BelnonoApp as BelnonoApp).Activity.RunOnUiThread(() => (BelnonoApp as BelnonoApp).WebView.ClearHistory());
		}

	}
}
