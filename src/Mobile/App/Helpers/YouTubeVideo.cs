/*
 * Holds the data and command for one video. PlayVideoOnAndroid gets IYouTubeVideoService from the
 * app's service provider and asks it to play a video id full screen.
 */
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Input;

namespace GalroVex.Mobile.App.Helpers
{
    public class YouTubeVideo
    {
        public string VideoId { get; set; }
        public string VideoName { get; set; }
        public string VideoWebKey { get; set; }
        public HtmlWebViewSource HtmlYouTubeVideoSource { get; set; }
        public ICommand PlayVideoOnAndroidCommand { get; set; }

        public static void PlayVideoOnAndroid(string videoId)
        {
            var youTubeVideoService = App.ServiceProvider.GetService<IYouTubeVideoService>();
            youTubeVideoService.PlayFullScreenVideo(videoId);
        }
    }
}
