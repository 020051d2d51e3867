/*
 * One time slot, with start and end kept as strings rather than parsed times.
 */
namespace GalroVex.Shared.Models.LoadingTimes
{
    public class LoadingTimeTimeSlot
    {
        public string Start { get; set; }
        public string End { get; set; }
    }
}
