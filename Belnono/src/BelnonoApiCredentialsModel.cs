/*
 * Credentials payload whose version, username, password and totp values are serialized under
 * lowercase JSON names.
 */
using System;
using Newtonsoft.Json;

namespace Belnono
{
    public class BelnonoApiCredentialsModel
    {
        [JsonProperty(PropertyName = "version")]
        public int Version { get; set; }

        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        [JsonProperty(PropertyName = "totp")]
        public string Totp { get; set; }
    }
}
