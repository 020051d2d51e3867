/*
 * Authenticated request that also identifies a partner by a long number.
 */
namespace GalroVex.Shared.Models
{
    public class PartnerRequest : AuthRequest
    {
        public long PartnerNumber { get; set; }
    }
}
