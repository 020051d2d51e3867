/*
 * Check-in state of one stop: an id, whether a date and a time are required, the status with its
 * text, and an optional effective time.
 */
using GalroVex.Shared.Models.Loads;

namespace GalroVex.Shared.Models.Qsv
{
    public class LoadingStatus
    {
        public string Id { get; set; }
        public bool DateRequired { get; set; }
        public bool TimeRequired { get; set; }
        public CheckInStatus Status { get; set; }
        public string StatusText { get; set; }
        public DateTime? EffectiveDateTime { get; set; }
    }
}
