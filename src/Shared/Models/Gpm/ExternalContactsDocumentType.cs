/*
 * Four document kinds; PASSPORT is the zero default value.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum ExternalContactsDocumentType
{
    PASSPORT,
    ID_CARD,
    DRIVING_LICENSE,
    DID_CARD
}
