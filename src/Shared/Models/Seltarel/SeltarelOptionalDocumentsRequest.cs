/*
 * Authenticated upload of optional documents for an order milestone, with a comment and pictures
 * shaped like trailer check pictures.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class SeltarelOptionalDocumentsRequest : AuthRequest
    {
        // u64
        public string OrderId { get; set; }
        //string GUID
        public string MilestoneId { get; set; }
        public string Comment { get; set; }
        public SeltarelTrailerCheckPicture[] Pictures { get; set; }
    }
}
