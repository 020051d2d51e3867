/*
 * Partner feedback with the device's operating system, version, id and type, a Stars score and a
 * free-text comment.
 */
using GalroVex.Shared.Models.Form;
using System;

namespace GalroVex.Shared.Models.Form
{
    public class FeedbackRequest : PartnerRequest
    {
        public string OperatingSystem { get; set; }

        public string OsVersion { get; set; }

        public string DeviceId { get; set; }

        public string DeviceType { get; set; }

        public Stars Score { get; set; }

        public string Comment { get; set; }
    }
}
