/*
 * One day's loading hours, with a display name, an optional special-slot description and its time
 * slots.
 */
namespace GalroVex.Shared.Models.LoadingTimes
{
    public class LoadingTime
    {
        /// <summary>
        /// New instances start with an empty list, so callers can add slots without a null check;
        /// the setter can still assign null.
        /// </summary>
        public LoadingTime()
        {
            TimeSlots = new List<LoadingTimeTimeSlot>();
        }
        public string DayOfWeekDisplayName { get; set; }
        public string SpecialTimeSlotDescription { get; set; }
        public List<LoadingTimeTimeSlot> TimeSlots { get; set; }
    }
}
