/*
 * Six mandatory action kinds, three of them freight document states; TRAILERCHECK is zero.
 */
namespace GalroVex.Shared.Models.Transports
{
    public enum MandatoryActionsType
    {
        TRAILERCHECK,
        LOAD_SECURITY,
        ARRIVAL_DEPARTURE,
        FREIGHT_DOCUMENT_OPEN,
        FREIGHT_DOCUMENT_REJECTED,
        FREIGHT_DOCUMENT_IN_PROGRESS
    }
}
