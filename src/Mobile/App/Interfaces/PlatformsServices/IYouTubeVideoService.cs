/*
 * Plays a video full screen, given its video id string.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IYouTubeVideoService
{
    void PlayFullScreenVideo(string videoId);
}
