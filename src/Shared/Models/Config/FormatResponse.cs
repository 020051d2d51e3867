/*
 * One accepted file format: an id, its file extensions, its media type and magic-byte signatures,
 * all as strings.
 */
using GalroVex.Shared.Models.Config;

namespace GalroVex.Shared.Models.Config
{
    public class FormatResponse
    {
        public string Id { get; set; }

        public string[] Extensions { get; set; }

        public string MediaType { get; set; }

        public string[] MagicBytes { get; set; }
    }
}
