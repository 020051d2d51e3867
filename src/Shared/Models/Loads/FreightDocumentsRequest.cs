/*
 * Load request that adds an array of freight document strings to LoadRequest.
 */
namespace GalroVex.Shared.Models.Loads
{
    public class FreightDocumentsRequest : LoadRequest
    {
        public string[] FreightDocuments { get; set; }
    }
}
