/*
 * Authenticated request naming an order and an array of freight document strings.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class FrachtdokumenteRequest : AuthRequest
    {
        public string OrderId { get; set; }
        public string[] FreightDocuments { get; set; }
    }
}
