/*
 * Contact block of a support request. JSON keys come from the JsonProperty strings, which differ
 * from the C# names; for example, FirstName is written as "vorname".
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    public class Driver
    {
        [JsonProperty("titel")]
        public string Title { get; set; }

        [JsonProperty("vorname")]
        public string FirstName { get; set; }

        [JsonProperty("nachname")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("wurmId")]
        public long WurmId { get; set; }
    }
}
