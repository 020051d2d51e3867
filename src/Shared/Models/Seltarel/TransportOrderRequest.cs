/*
 * Authenticated request for one transport order, selected by its order id.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class TransportOrderRequest : AuthRequest
    {
        public string OrderId { get; set; }
    }
}
