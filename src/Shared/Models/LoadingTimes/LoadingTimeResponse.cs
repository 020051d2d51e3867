/*
 * Response with a display text, the loading and unloading points' hours, and an average stop time
 * in whole minutes.
 */
namespace GalroVex.Shared.Models.LoadingTimes
{
    public class LoadingTimeResponse
    {
        public string DisplayText { get; set; }
        public LoadingTimeLoadingPoint LoadingPoint { get; set; }
        public LoadingTimeLoadingPoint UnloadingPoint { get; set; }
        public int AverageStopTimeInMinutes { get; set; }
    }
}
