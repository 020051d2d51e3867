/*
 * Request and response shapes for applying to a search. ApplyRequest sends a search id, an
 * optional price and a comment, and ApplyResponse returns the apply id. OptionalDocumentsRequest
 * posts document strings for one transport order.
 */
namespace GalroVex.Shared.Models.Search
{
    public class ApplyRequest : PartnerRequest
    {
        public string SearchId { get; set; }
        public decimal? Price { get; set; }
        public string Comment { get; set; }
    }
}

namespace GalroVex.Shared.Models.Search
{
    public class ApplyResponse
    {
        public string ApplyId { get; set; }
    }
}

namespace GalroVex.Shared.Models.Search
{
    public class OptionalDocumentsRequest : PartnerRequest
    {
        public string TransportOrderId { get; set; }
        public string TruckingContactEmail { get; set; }
        public string PositionNumber { get; set; }
        public string Remarks { get; set; }
        public string[] Documents { get; set; }
    }
}
