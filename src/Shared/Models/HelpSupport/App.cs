/*
 * Describes the app in a support request. The JSON keys come from the JsonProperty strings, not
 * the C# names, so editing an attribute string changes the JSON while renaming a property does
 * not.
 */
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.HelpSupport
{
    public class App
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("package")]
        public string Package { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("build")]
        public string Build { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("featureRights")]
        public string[] FeatureRights { get; set; }
    }
}
