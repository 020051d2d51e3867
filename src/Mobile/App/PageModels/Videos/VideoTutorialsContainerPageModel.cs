/*
 * Video tutorials page that rebuilds its list from App.VideoTutorialsList on every appearance
 * after an internet check. The first successful appearance shows the page and the video area;
 * later successful appearances only rebuild the list. On failure IsFirstLoad is reset so the next
 * successful appearance shows them again, and visibility is set per platform before the error is
 * handled.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.PageModels.Videos;

public class VideoTutorialsContainerPageModel : BasePageModel
{
    private List<YouTubeVideo> _videos;
    private bool _isVisiblePage;
    private bool _isVisibleVideo;
    /// <summary>
    /// Starts true so the first successful appearance turns the visibility flags on.
    /// </summary>
    private bool _isFirstLoad = true;

    public List<YouTubeVideo> Videos
    {
        get => _videos;
        set
        {
            if (Equals(_videos, value))
            {
                return;
            }

            _videos = value;
            RaisePropertyChanged("Videos");
        }
    }

    public bool IsFirstLoad
    {
        get => _isFirstLoad;
        set
        {
            if (_isFirstLoad == value)
            {
                return;
            }

            _isFirstLoad = value;
            RaisePropertyChanged(nameof(IsFirstLoad));
        }
    }

    public bool IsVisiblePage
    {
        get => _isVisiblePage;
        set
        {
            if (_isVisiblePage == value)
            {
                return;
            }

            _isVisiblePage = value;
            RaisePropertyChanged(nameof(IsVisiblePage));
        }
    }

    public bool IsVisibleVideo
    {
        get => _isVisibleVideo;
        set
        {
            if (_isVisibleVideo == value)
            {
                return;
            }

            _isVisibleVideo = value;

            RaisePropertyChanged(nameof(IsVisibleVideo));
        }
    }

    protected override void PostInitializeTranslations()
    {
        base.PostInitializeTranslations();

        Title = TranslationsService.Translate("videotutorials");
    }

    protected override async Task OnViewAppeared()
    {
        try
        {
            // If this throws, GetVideos is skipped and the catch block runs.
            CheckInternet.EnsureInternetConnected();

            GetVideos();

            if (IsFirstLoad)
            {
                IsFirstLoad = false;
                IsVisibleVideo = true;
                IsVisiblePage = true;
            }
        }
        catch (Exception ex)
        {
            // Reset so a later successful appearance turns the video and page back on.
            IsFirstLoad = true;

            // iOS keeps the page shown but hides the video; Android hides both; other platforms
            // keep their current flags.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                IsVisibleVideo = false;
                IsVisiblePage = true;
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                IsVisibleVideo = false;
                IsVisiblePage = false;
            }

            await HandleException(
                ex,
                true);
        }
    }

    private void GetVideos()
    {
        // A new list each time, so the Videos setter's reference check always raises a change
        // notification.
        var videos = new List<YouTubeVideo>();

        foreach (var videoTutorial in App.VideoTutorialsList)
        {
            // Each entry's HTML is the shared template with its "_videoId" placeholder replaced by
            // the tutorial id; the play command exists only on Android and is null elsewhere.
            videos.Add(new YouTubeVideo
            {
                VideoId = videoTutorial.VideoId,
                VideoWebKey = videoTutorial.VideoWebKey,
                VideoName = videoTutorial.VideoName,
                HtmlYouTubeVideoSource = new HtmlWebViewSource
                {
                    Html = Constants.YouTubeVideoSourceHtml
                        .Replace("_videoId", videoTutorial.VideoId)
                },
                PlayVideoOnAndroidCommand = DeviceInfo.Platform == DevicePlatform.Android ? new Command(() =>
                {
                    YouTubeVideo.PlayVideoOnAndroid(videoTutorial.VideoId);
                }) : null
            });
        }

        Videos = videos;
    }
}
