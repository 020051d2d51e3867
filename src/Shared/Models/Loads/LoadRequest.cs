/*
 * Request naming a load by string id on top of PartnerRequest; other load requests derive from it.
 */
namespace GalroVex.Shared.Models.Loads
{
    public class LoadRequest : PartnerRequest
    {
        public string LoadId { get; set; }
    }
}
