/*
 * Eight single-letter loading point codes, B through U; B is zero.
 */
namespace GalroVex.Shared.Models.Loads.Details;

public enum LoadingPointType
{
    B,
    C,
    D,
    E,
    F,
    G,
    T,
    U
}
