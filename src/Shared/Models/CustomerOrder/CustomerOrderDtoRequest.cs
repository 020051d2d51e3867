/*
 * Authenticated request for one customer order, identified by order id and transport milestone id.
 */
using GalroVex.Shared.Models.CustomerOrder;

namespace GalroVex.Shared.Models.CustomerOrder
{
    public class CustomerOrderDtoRequest : AuthRequest
    {
        public string CustomerOrderId { get; set; }
        public string TransportMilestoneId { get; set; }
    }
}
