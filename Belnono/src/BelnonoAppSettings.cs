/*
 * Settings holding the service base URL and the chosen web service method, read from lowercase
 * JSON keys.
 */
using Newtonsoft.Json;

namespace Belnono
{
    public class BelnonoAppSettings
    {
        [JsonProperty(PropertyName = "belnonoUrl")]
        public string BelnonoUrl { get; set; }

        [JsonProperty(PropertyName = "belnonoWebServiceMethod")]
        public string BelnonoWebServiceMethod { get; set; }
    }
}
