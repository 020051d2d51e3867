/*
 * Flat description of an intermodal terminal milestone. It holds booking identifiers, booking and
 * intermodal status, the company name, vehicle plates, the ILU code, and the route cities and
 * times. All times are plain strings, unlike the DateTimeOffset values in the Seltarel models, so
 * callers must parse them themselves.
 */
namespace GalroVex.Shared.Models.TransportPlan
{
    public class TerminalMilestoneResponse
    {
        public string TransportMilestoneId { get; set; }
        public string TransportId { get; set; }
        public string IntermodalType { get; set; }
        public int TransportPartnerPnr { get; set; }
        public string PickupCode { get; set; }
        public string TicketNumber { get; set; }
        public string IntermodalBookingStatus { get; set; }
        public string IntermodalStatus { get; set; }
        public string IntermodalCompanyName { get; set; }
        public bool Accompanied { get; set; }
        public string TrailerLicensePlate { get; set; }
        public string TractorUnitLicensePlate { get; set; }
        public string IluCode { get; set; }
        public string FromCity { get; set; }
        public string ToCity { get; set; }
        public string DepartureTime { get; set; }
        public string ArrivalTime { get; set; }
        public string ClosingTime { get; set; }
        public string ProvidingTime { get; set; }
    }
}
