/*
 * Screen size in a support request, given as integer width and height plus a free-text resolution
 * string.
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    public class Screen
    {
        [JsonProperty("width")]
        public int Width { get; set; }

        [JsonProperty("height")]
        public int Height { get; set; }

        [JsonProperty("resolution")]
        public string Resolution { get; set; }
    }
}
