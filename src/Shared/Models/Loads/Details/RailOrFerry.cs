/*
 * Rail or ferry leg, with departure and arrival each split into separate date and time values. It
 * also holds the partner name, start and end partners, pickup codes and a ticket number.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class RailOrFerry
    {
        public DateTime DateFrom { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public DateTime DateTo { get; set; }
        public TimeSpan TimeTo { get; set; }
        public string PartnerName { get; set; }
        public Partner PartnerFrom { get; set; }
        public Partner PartnerTo { get; set; }
        public string[] PickupCodes { get; set; }
        public string TicketNumber { get; set; }
    }
}
