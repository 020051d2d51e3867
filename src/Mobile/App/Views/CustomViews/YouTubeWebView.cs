/*
 * A WebView with a fixed height from shared constants. It turns inline media playback on through a
 * notifying property and lets touches pass through it on Android.
 */
namespace GalroVex.Mobile.App.Views.CustomViews
{
    public class YouTubeWebView : WebView
    {
        public YouTubeWebView()
        {
            HeightRequest = Helpers.Constants.YouTubeWebViewHeight;
            // On Android the view ignores input, so touches go to whatever lies beneath it. On
            // other platforms it receives them.
            InputTransparent = DeviceInfo.Platform == DevicePlatform.Android ? true : false;
            IOSAllowsInlineMediaPlayback = true;
        }

        bool iosAllowsInlineMediaPlayback;
        public bool IOSAllowsInlineMediaPlayback
        {
            get { return iosAllowsInlineMediaPlayback; }
            set
            {
                if (iosAllowsInlineMediaPlayback == value)
                    return;
                iosAllowsInlineMediaPlayback = value;
                // The change is raised only when the value actually differs.
                OnPropertyChanged(nameof(IOSAllowsInlineMediaPlayback));
            }
        }
    }
}
