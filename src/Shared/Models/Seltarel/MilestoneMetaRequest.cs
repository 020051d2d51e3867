using System;

namespace GalroVex.Shared.Models.Seltarel
{
    public class MilestoneMetaRequest : AuthRequest
    {
        // u64
        public string OrderId { get; set; }

        //Guid
        public string MilestoneId { get; set; }

        //string as datetime expected format: 2022-06-29T11:26:00
        public string LocalDateTime { get; set; }
    }
}
