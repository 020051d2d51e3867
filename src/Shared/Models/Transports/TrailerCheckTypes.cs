/*
 * Two check outcomes, OK and SCHADEN; OK is the zero default.
 */
namespace GalroVex.Shared.Models.Transports
{
    public enum TrailerCheckTypes
    {
        OK,
        SCHADEN
    }
}
