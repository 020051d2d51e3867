/*
 * Five trucking kinds, numbered 0 to 4 in the order listed.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum TruckingType
    {
        BeladeTrucking,
        EntladeTrucking,
        NationalTrucking,
        DepotfahrtTrailerAbgeben,
        DepotfahrtTrailerAufnehmen
    }
}
