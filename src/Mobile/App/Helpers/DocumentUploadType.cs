/*
 * Upload kinds: identity documents plus six transport-related document categories.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum DocumentUploadType
    {
        IDdocuments,
        TransportsFreightDocuments,
        TransportsTrailerCheck,
        TransportsTrailerCheckVoluntary,
        TransportsLasi,
        TransportsWasch,
        TransportsOptional
    }
}
