/*
 * Network state in a support request; connect and disconnect times are strings, so this model
 * neither parses nor checks them.
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    public class Net
    {
        [JsonProperty("lastConnected")]
        public string LastConnected { get; set; }

        [JsonProperty("lastDisconnected")]
        public string LastDisconnected { get; set; }

        [JsonProperty("networkAccess")]
        public bool NetworkAccess { get; set; }

        [JsonProperty("connectionProfile")]
        public string ConnectionProfile { get; set; }
    }
}
