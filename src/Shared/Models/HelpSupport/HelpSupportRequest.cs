/*
 * Support ticket payload extending PartnerRequest. It holds a topic, category, comment and score,
 * plus nested company, contact, app, device, screen, GPS and network blocks. Keys follow the
 * JsonProperty strings, some of which differ from the C# names, such as "firma" for Company and
 * "kontakt" for Driver.
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    public class HelpSupportRequest : PartnerRequest
    {
        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// A byte, so the score can only lie between 0 and 255.
        /// </summary>
        [JsonProperty("score")]
        public byte Score { get; set; }

        [JsonProperty("firma")]
        public Company Company { get; set; }

        [JsonProperty("kontakt")]
        public Driver Driver { get; set; }

        [JsonProperty("app")]
        public App App { get; set; }

        [JsonProperty("device")]
        public Device Device { get; set; }

        [JsonProperty("screen")]
        public Screen Screen { get; set; }

        [JsonProperty("gps")]
        public Gps Gps { get; set; }

        [JsonProperty("net")]
        public Net Net { get; set; }
    }
}
