/*
 * Authenticated request carrying an array of freight document strings.
 */
namespace GalroVex.Shared.Models.Loads
{
    public class LoadsGuestFreightDocumentsRequest : AuthRequest
    {
        public string[] FreightDocuments { get; set; }
    }
}
