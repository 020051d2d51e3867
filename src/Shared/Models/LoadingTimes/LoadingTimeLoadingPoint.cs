/*
 * Loading hours of one point: whether it is open now, a status text and the schedule for each
 * weekday.
 */
namespace GalroVex.Shared.Models.LoadingTimes
{
    public class LoadingTimeLoadingPoint
    {
        public bool IsOpenNow { get; set; }
        public string StatusDisplayText { get; set; }
        public LoadingTimes LoadingTimes { get; set; }
    }
}
