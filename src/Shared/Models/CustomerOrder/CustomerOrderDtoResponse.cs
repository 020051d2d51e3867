/*
 * A customer order with its milestone, each given by id and by reference text, and the goods lines
 * it carries, each a GoodsDto.
 */
using System.Collections.Generic;

using GalroVex.Shared.Models.CustomerOrder;

namespace GalroVex.Shared.Models.CustomerOrder
{
    public class CustomerOrderDtoResponse
    {
        public string CustomerOrderId { get; set; }
        public string MilestoneId { get; set; }
        public string CustomerReference { get; set; }
        public string MilestoneReference { get; set; }
        public List<GoodsDto> Goods { get; set; }
    }
}
