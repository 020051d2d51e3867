/*
 * Authenticated request for one trailer-check document, identified by its numeric DocumentId.
 */
namespace GalroVex.Shared.Models.Search
{
    public class TrailerCheckDocumentFileRequest : AuthRequest
    {
        public long DocumentId { get; set; }
    }
}
