/*
 * Authenticated request for trucking orders, optionally filtered by partner and loading date
 * range; every filter defaults to null.
 */
using System;
using System.Web;

namespace GalroVex.Shared.Models.Search
{
    public class TruckingOrderRequest : AuthRequest
    {
        public long? PartnerNumber { get; set; } = null;
        public DateTime? LoadingDateFrom { get; set; } = null;
        public DateTime? LoadingDateTo { get; set; } = null;
    }
}
