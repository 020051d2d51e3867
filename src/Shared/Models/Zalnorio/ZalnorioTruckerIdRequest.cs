/*
 * Authenticated request that adds only a WurmId to the inherited fields.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioTruckerIdRequest : AuthRequest
    {
        public long WurmId { get; set; }

    }
}
