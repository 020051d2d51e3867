/*
 * Authenticated request for the trailer-check documents of one trailer licence plate.
 */
namespace GalroVex.Shared.Models.Search
{
    public class TrailerCheckDocumentsRequest : AuthRequest
    {
        public string TrailerLicencePlate { get; set; }
    }
}
