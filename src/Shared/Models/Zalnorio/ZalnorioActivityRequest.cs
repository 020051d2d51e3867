/*
 * Authenticated activity report for a trucker. It holds an activity key, the trucker id, the job
 * with its distance and start/end strings, a start date and a retry counter.
 */
using System;

namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioActivityRequest : AuthRequest
    {
        public string ActivityKey { get; set; }
        // technical zalnorio id for trucker
        public string TruckerId { get; set; }
        public ActivityJob Job { get; set; }
        public DateTime StartDate { get; set; }
        public int RetryNumber { get; set; }
    }

    public class ActivityJob
    {
        public string Id { get; set; }
        public int Distance { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
    }

    /// <summary>
    /// A key/value pair that none of the other types here reference.
    /// </summary>
    public class ActivityTag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
