/*
 * Goods line of a customer order, with type, descriptions, waste code and nested quantity, weight
 * and dangerous-goods details. Quantity and weight each pair a double value with a free-text unit.
 */
using System;

using GalroVex.Shared.Models.CustomerOrder;
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.CustomerOrder
{
    public class GoodsDto
    {
        public int SignoLineNumber { get; set; }
        public string SignoDescription { get; set; }
        public string GoodsType { get; set; }
        public string GoodsDescription { get; set; }
        public QuantityDto Quantity { get; set; }
        public WeightDto Weight { get; set; }
        public string WasteCode { get; set; }
        public DangerousGoodDto DangerousGood { get; set; }

        /// <summary>
        /// Computed and marked JsonIgnore, so Newtonsoft neither writes nor reads it; it is true
        /// when SignoDescription holds any text, and false for null or an empty string.
        /// </summary>
        [JsonIgnore]
        public bool IsVisibleSigno => !String.IsNullOrEmpty(SignoDescription);
    }

    public class QuantityDto
    {
        public double Value { get; set; }
        public string Unit { get; set; }
    }

    public class WeightDto
    {
        public double Value { get; set; }
        public string Unit { get; set; }
    }

    public class DangerousGoodDto
    {
        public string UnNumber { get; set; }
        public string DangerClass { get; set; }
        public string PackingGroup { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
