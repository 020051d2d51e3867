/*
 * Milestone meta result: the milestone id, the meta timestamp, a status, and the planned arrival
 * window as from and until values.
 */
using System;

namespace GalroVex.Shared.Models.Seltarel
{
    public class MilestoneMetaResponse
    {
        public string TransportMeilensteinId { get; set; }
        public DateTimeOffset MetaTimestamp { get; set; }
        public string Status { get; set; }
        public DateTimeOffset TransportPlanGeplanteAnkunftVon { get; set; }
        public DateTimeOffset TransportPlanGeplanteAnkunftBis { get; set; }
    }
}
