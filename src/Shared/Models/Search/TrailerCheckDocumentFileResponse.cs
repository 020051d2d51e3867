/*
 * Carries the file content of one trailer-check document as a single string.
 */
namespace GalroVex.Shared.Models.Search
{
    public class TrailerCheckDocumentFileResponse
    {
        public string Content { get; set; }
    }
}
