/*
 * Upload limits for freight documents: accepted formats, maximum count, size per document and
 * total size, each nullable so that absent limits stay null.
 */
using GalroVex.Shared.Models.Config;

namespace GalroVex.Shared.Models.Config
{
    public class FreightDocumentConfigResponse
    {
        public FormatResponse[] Formats { get; set; }

        public decimal? MaxQuantity { get; set; }

        public decimal? MaxDocumentSize { get; set; }

        public decimal? MaxTotalSize { get; set; }
    }
}
