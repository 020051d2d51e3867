/*
 * Weekly schedule with one LoadingTime per weekday from Monday to Sunday. A day that is never
 * assigned stays null, so readers must check each day before use.
 */
namespace GalroVex.Shared.Models.LoadingTimes
{
    public class LoadingTimes
    {
        public LoadingTime Monday { get; set; }
        public LoadingTime Tuesday { get; set; }
        public LoadingTime Wednesday { get; set; }
        public LoadingTime Thursday { get; set; }
        public LoadingTime Friday { get; set; }
        public LoadingTime Saturday { get; set; }
        public LoadingTime Sunday { get; set; }
    }
}
