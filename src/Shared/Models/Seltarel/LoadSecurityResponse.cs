/*
 * Acknowledgement of a load security submission: a message id and a timestamp.
 */
using System;

namespace GalroVex.Shared.Models.Seltarel
{
    public class LoadSecurityResponse
    {
        public string MessageId { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
}
