/*
 * Popup that plays a YouTube video in a web view below a header row. The header shows the bound
 * LoginVideoName and a close icon. Tapping the header runs CloseCommand, and on Android tapping
 * the video frame runs PlayVideoOnAndroidCommand. Everything sits in a vertically centred two-row
 * grid on the translucent popup background.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Pages.Videos;

public class VideoTutorialsLoginPopUpPage : TemplatedPopupBasePage
{
    public VideoTutorialsLoginPopUpPage()
    {
        var labelVideoName = new Label
        {
            TextColor = Colors.White,
            FontSize = 14,
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.TailTruncation,
            VerticalTextAlignment = TextAlignment.Center
        };
        // Tail truncation keeps long names on one line, so the close icon stays in view.
        labelVideoName.SetBinding(Label.TextProperty, "LoginVideoName");


        var buttonClose = new Image
        {
            BackgroundColor = Colors.Transparent,
            Source = (ImageSource)"close_video",
            HorizontalOptions = LayoutOptions.End,
            WidthRequest = 16,
            HeightRequest = 16
        };

        var stackLayoutCloseSection = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 5,
            Padding = new Thickness(5, 20, 5, 5),
            Children =
            {
                labelVideoName,
                buttonClose
            }
        };

        var tapGestureCloseVideo = new TapGestureRecognizer();
        // The recognizer sits on the whole header row rather than the icon, so a tap on the name
        // also runs CloseCommand.
        tapGestureCloseVideo.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
        stackLayoutCloseSection.GestureRecognizers.Add(tapGestureCloseVideo);

        var youTubeWebView = new YouTubeWebView();
        // The source comes from HtmlYouTubeVideoSource on the binding context and is bound like
        // any WebView source.
        youTubeWebView.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, "HtmlYouTubeVideoSource");

        var gridPlayVideo = new Grid
        {
            BackgroundColor = Colors.White,
            Padding = 5
        };
        gridPlayVideo.Add(youTubeWebView);

        // Only Android gets the tap-to-play recognizer on the white frame; on other platforms taps
        // go to the web view alone.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            var tapGestureVideo = new TapGestureRecognizer();
            tapGestureVideo.SetBinding(TapGestureRecognizer.CommandProperty, "PlayVideoOnAndroidCommand");
            gridPlayVideo.GestureRecognizers.Add(tapGestureVideo);
        }

        var gridCenter = new Grid
        {
            Padding = 5,
            VerticalOptions = LayoutOptions.Center,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            }
        };
        // The header goes into row 0 and the video frame into row 1; both rows are auto-height, so
        // the pair stays centred as one block.
        gridCenter.Add(stackLayoutCloseSection, 0);
        gridCenter.Add(gridPlayVideo, 0, 1);

        Content = gridCenter;
    }
}
