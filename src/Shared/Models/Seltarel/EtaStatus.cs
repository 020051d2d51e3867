/*
 * Four ETA states; UNBEKANNT is zero, so unset values read UNBEKANNT.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum EtaStatus
{
    UNBEKANNT,
    VERSPAETET,
    PUENKTLICH,
    VERFRUEHT
}
