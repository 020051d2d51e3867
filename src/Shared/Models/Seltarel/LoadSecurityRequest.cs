/*
 * Authenticated load security submission for an order milestone, with a comment and attached
 * pictures.
 */
using System;

namespace GalroVex.Shared.Models.Seltarel
{
    public class LoadSecurityRequest : AuthRequest
    {
        // u64
        public string OrderId { get; set; }

        //Guid
        public string MilestoneId { get; set; }

        public string Comment { get; set; }
        /// <summary>
        /// Uses the same name-and-data picture type as trailer checks.
        /// </summary>
        public SeltarelTrailerCheckPicture[] Pictures { get; set; }
    }
}
