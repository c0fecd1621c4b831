using Newtonsoft.Json;
using System;
using System.Text;

namespace Belnono.NativeComms
{
    /// <summary>
    /// The web app's bridge to the app. The page navigates to "belnono:nativeComms:" followed by the
    /// base64 of a UTF-8 JSON message {"id", "command", "data"}; the answer goes back to the page as
    /// belnono.nativeComms.resolve or reject with the message's id and the base64 of a JSON value.
    /// </summary>
    public class NativeCommsHelper
    {
        private const string Prefix = "belnono:nativeComms:";

        private readonly BaseBelnonoApp BelnonoApp;

        public NativeCommsHelper(BaseBelnonoApp belnonoApp)
        {
            BelnonoApp = belnonoApp;
        }

        public bool IsNativeCommsCommand(string url)
        {
            return url.StartsWith(Prefix);
        }

        public string GetCommand(string url)
        {
            return CreateNativeCommand<NativeCommsRequest>(url).Command;
        }

        /// <summary>
        /// The whole message as T. A payload that is not base64 throws FormatException, one that is
        /// not JSON throws JsonReaderException.
        /// </summary>
        public T CreateNativeCommand<T>(string url) where T : NativeCommsRequest
        {
            var message = Convert.FromBase64String(url.Substring(Prefix.Length));
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(message));
        }

        public void Resolve(NativeCommsRequest request, object result)
        {
            Answer("resolve", request, result);
        }

        public void Reject(NativeCommsRequest request, object error)
        {
            Answer("reject", request, error);
        }

        private void Answer(string function, NativeCommsRequest request, object value)
        {
            var id = (request.Id ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            var json = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
            BelnonoApp.GetBelnonoWebBrowser().ExecuteScript($"belnono.nativeComms.{function}('{id}', '{json}')");
        }
    }
}
