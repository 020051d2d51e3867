/*
 * Codes B, C, E and F share names with the Loads variant, but E and F get different numbers here.
 */
namespace GalroVex.Shared.Models.Search.Details
{
    public enum LoadingPointType
    {
        B,
        C,
        E,
        F,
    }

}
