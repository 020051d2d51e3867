/*
 * Three ETA kinds, META, CETA and PETA; META is zero.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum EtaType
{
    META,
    CETA,
    PETA
}
