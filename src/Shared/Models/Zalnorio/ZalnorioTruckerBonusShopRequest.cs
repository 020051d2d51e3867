/*
 * Authenticated request that identifies a trucker by ZalnorioTruckerId.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioTruckerBonusShopRequest : AuthRequest
    {
        public string ZalnorioTruckerId { get; set; }
    }
}
