/*
 * Pallet exchange line with a unit plus two optional counts, where null means not given.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class PalletExchange
    {
        public string PackageUnit { get; set; }
        public long? DischargeAmount { get; set; }
        public long? ShotVolume { get; set; }
    }
}
