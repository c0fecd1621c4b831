/*
 * Request body for redeeming an identity token: code, token and region use lowercase JSON names,
 * and a helper turns the region into a short code.
 */
using Newtonsoft.Json;

namespace Belnono
{
    public class IdentityTokenRequest
    {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "region")]
        public IdentityTokenRequestRegion Region { get; set; }

        /// <summary>
        /// Europe gives "eu" and Netherlands gives "nl". Any other value, such as a number cast to
        /// the enum, falls through to "invalid_region".
        /// </summary>
        public string GetIdentityTokenRequestRegionAsString()
        {
            switch (Region)
            {
                case IdentityTokenRequestRegion.Europe:
                    return "eu";
                case IdentityTokenRequestRegion.Netherlands:
                    return "nl";
            }

            return "invalid_region";
        }
    }
}
