/*
 * Outcome of an authentication call. Code starts at Fail and Message starts empty;
 * AuthenticationToken has no JSON name attribute.
 */
using System;
using Newtonsoft.Json;

namespace Belnono
{
    public class BelnonoApiAuthenticationResult
    {
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; } = String.Empty;

        [JsonProperty(PropertyName = "code")]
        public BelnonoApiAuthenticationResultCode Code { get; set; } = BelnonoApiAuthenticationResultCode.Fail;

        public string AuthenticationToken { get; set; }
    }
}
