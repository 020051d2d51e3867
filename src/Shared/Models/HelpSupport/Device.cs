/*
 * Describes the device in help requests as plain string properties; each JsonProperty attribute
 * fixes the JSON name, so renaming a C# property leaves the wire format unchanged, while editing
 * an attribute string changes it.
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    /// <summary>
    /// Device metadata attached to help requests. The JSON names are fixed lower-case.
    /// </summary>
    public class Device
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("operatingSystem")]
        public string OperatingSystem { get; set; }

        [JsonProperty("osVersion")]
        public string OsVersion { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
