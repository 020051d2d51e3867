/*
 * GPS state in a support request: device and app switches, the last fix as separate date and time
 * strings plus coordinates, and a license plate.
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    public class Gps
    {
        [JsonProperty("deviceEnabled")]
        public bool DeviceEnabled { get; set; }

        [JsonProperty("appEnabled")]
        public bool AppEnabled { get; set; }

        [JsonProperty("lastDate")]
        public string LastDate { get; set; }

        [JsonProperty("lastTime")]
        public string LastTime { get; set; }

        /// <summary>
        /// Plain doubles default to 0 when unset, so a missing fix is written as 0,0 rather than
        /// being omitted.
        /// </summary>
        [JsonProperty("lastLatitude")]
        public double LastLatitude { get; set; }

        [JsonProperty("lastLongitude")]
        public double LastLongitude { get; set; }

        [JsonProperty("licensePlate")]
        public string LicensePlate { get; set; }
    }
}
