/*
 * Reply whose MagicLinkStatus is serialized by name rather than by number, through
 * StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioAuthResponse
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MagicLinkStatus MagicLinkStatus { get; set; }
    }
}
