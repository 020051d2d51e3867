/*
 * Authenticated request for a terminal milestone, selected by transport id and milestone id.
 */
namespace GalroVex.Shared.Models.TransportPlan
{
    public class TerminalMilestoneRequest : AuthRequest
    {
        public string TransportId { get; set; }
        public string TransportMilestoneId { get; set; }
    }
}
