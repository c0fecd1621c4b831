/*
 * Types that the page's JSON messages are read into with Newtonsoft.Json. Every request carries
 * the base's id and command. A command that sends arguments has its own subclass, which maps the
 * message's "data" member onto a plain data class. GetCommand reads a message as the base type to
 * learn its command, and CreateNativeCommand<T> can read the same text as the matching subclass.
 * Subclasses without members serve commands that send no data.
 */
using Newtonsoft.Json;

namespace Belnono.NativeComms
{
    /// <summary>
    /// A message from the page. Each command's request reads the message's "data" into its own
    /// data class; JSON names match the properties without regard to case.
    /// </summary>
    public class NativeCommsRequest
    {
        /// <summary>
        /// Passed back unchanged as the first argument of the page's resolve or reject call; a null
        /// id is sent as an empty string.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// GetCommand returns only this value, read through the base type, so any data member in
        /// the message is skipped at that step.
        /// </summary>
        [JsonProperty("command")]
        public string Command { get; set; }
    }

    /// <summary>
    /// A message for this command may still hold data; with no property to receive it, the
    /// deserializer ignores it.
    /// </summary>
    public class NativeCommsGetPageIntentRequest : NativeCommsRequest
    {
    }

    public class NativeCommsGetAppSettingsRequest : NativeCommsRequest
    {
    }

    public class NativeCommsGetSupportedNavAppsRequest : NativeCommsRequest
    {
    }

    public class NativeCommsGetDeviceNameRequest : NativeCommsRequest
    {
    }

    public class NativeCommsDummyRequest : NativeCommsRequest
    {
    }

    public class NativeCommsChangeSettingRequest : NativeCommsRequest
    {
        [JsonProperty("data")]
        public ChangeSettingData ChangeSettingData { get; set; }
    }

    public class NativeCommsChangeActionModeRequest : NativeCommsRequest
    {
        [JsonProperty("data")]
        public ChangeActionModeData ChangeActionModeData { get; set; }
    }

    public class NativeCommsDownloadFileRequest : NativeCommsRequest
    {
        [JsonProperty("data")]
        public DownloadFileData DownloadFileData { get; set; }
    }

    /// <summary>
    /// Inherits DownloadFileData, so this command's data has the same four fields as a download.
    /// </summary>
    public class NativeCommsOpenStoredFileRequest : NativeCommsDownloadFileRequest
    {
    }

    public class NativeCommsLoginRequest : NativeCommsRequest
    {
        [JsonProperty("data")]
        public LoginData LoginData { get; set; }
    }

    public class NativeCommsOpenMapRequest : NativeCommsRequest
    {
        [JsonProperty("data")]
        public OpenMapData OpenMapData { get; set; }
    }

    public class NativeCommsUpdateAccessTokenRequest : NativeCommsRequest
    {
        [JsonProperty("data")]
        public UpdateAccessTokenData UpdateAccessTokenData { get; set; }
    }

    public class ChangeSettingData
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class ChangeActionModeData
    {
        public bool Enabled { get; set; }
    }

    public class DownloadFileData
    {
        public string AttachmentType { get; set; }

        public string Filename { get; set; }

        public string Id { get; set; }

        public string Url { get; set; }
    }

    public class LoginData
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string Totp { get; set; }

        public int Version { get; set; }
    }

    public class OpenMapData
    {
        public string URL { get; set; }

        public string Name { get; set; }

        public int Version { get; set; }

        public string NavigationApp { get; set; }

        public string Destination { get; set; }

        /// <summary>
        /// Nullable, so a message without coordinates gives null rather than 0, which is a valid
        /// latitude.
        /// </summary>
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string Street { get; set; }
    }

    public class UpdateAccessTokenData
    {
        public string AuthenticationMethod { get; set; }

        public string AccessToken { get; set; }
    }
}
