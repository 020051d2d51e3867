/*
 * Two DepotfahrtAction values; TRAILER_ABGEBEN is the zero default.
 */
namespace GalroVex.Shared.Models.Search
{
    public enum DepotfahrtAction
    {
        TRAILER_ABGEBEN,
        TRAILER_AUFNEHMEN
    }
}
