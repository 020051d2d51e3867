/*
 * Popup that shows one training document video, built from the Video passed as the first element
 * of its init array. It fills the video name and an embedded player from the shared HTML template,
 * and offers a close command that logs an analytics event and an Android play command that hands
 * the id to YouTubeVideo.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.PageModels.Videos;

public class VideoTutorialsLoginPopUpPageModel : PopupBasePageModel
{
    private string _videoId;
    private ICommand _closeCommand;
    private ICommand _playVideoOnAndroidCommand;
    private HtmlWebViewSource _htmlYouTubeVideoSource;
    private string _loginVideoName;

    public ICommand CloseCommand
    {
        get => _closeCommand;
        set
        {
            if (Equals(_closeCommand, value))
            {
                return;
            }

            _closeCommand = value;
            RaisePropertyChanged(nameof(CloseCommand));
        }
    }

    public ICommand PlayVideoOnAndroidCommand
    {
        get => _playVideoOnAndroidCommand;
        set
        {
            if (Equals(_playVideoOnAndroidCommand, value))
            {
                return;
            }

            _playVideoOnAndroidCommand = value;
            RaisePropertyChanged(nameof(PlayVideoOnAndroidCommand));
        }
    }

    public HtmlWebViewSource HtmlYouTubeVideoSource
    {
        get => _htmlYouTubeVideoSource;
        set
        {
            if (Equals(_htmlYouTubeVideoSource, value))
            {
                return;
            }

            _htmlYouTubeVideoSource = value;
            RaisePropertyChanged(nameof(HtmlYouTubeVideoSource));
        }
    }

    public string LoginVideoName
    {
        get => _loginVideoName;
        set
        {
            if (string.Equals(_loginVideoName, value, StringComparison.Ordinal))
            {
                return;
            }

            _loginVideoName = value;
            RaisePropertyChanged(nameof(LoginVideoName));
        }
    }

    public override void Init(object initData)
    {
        // The ConfigurePopup branch of the base Init is skipped for an object array, so this popup
        // relies on its own properties.
        base.Init(initData);

        var initDataArray = initData as object[];
        var trainingDocument = (Shared.Models.Videos.Video)initDataArray[0];

        // The id is stored before SetVideoPlayer, which reads it to fill the player HTML.
        _videoId = trainingDocument.VideoId;
        LoginVideoName = trainingDocument.VideoName;

        SetVideoPlayer();

        CloseCommand = new Command(async ()  =>
        {
            await CloseVideo();
        });

        PlayVideoOnAndroidCommand = new Command(PlayVideoOnAndroid);
    }

    private void SetVideoPlayer()
    {
        // Same placeholder substitution as the tutorials list, so the embedded player gets this
        // document's id.
        HtmlYouTubeVideoSource = new HtmlWebViewSource
        {
            Html = Constants.YouTubeVideoSourceHtml
                .Replace("_videoId", _videoId)
        };
    }

    private void PlayVideoOnAndroid()
    {
        YouTubeVideo.PlayVideoOnAndroid(_videoId);
    }

    private async Task CloseVideo()
    {
        // The close event is logged only after the popup has been popped.
        await Close();

        App.Firebase.LogEvent("MELVINEX_action_close");
    }
}
