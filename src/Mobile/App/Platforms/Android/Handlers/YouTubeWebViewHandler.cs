using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Rect = Microsoft.Maui.Graphics.Rect;

namespace GalroVex.Mobile.App.Platforms.Android.Handlers;

public class YouTubeWebViewHandler : WebViewHandler
{
    protected override void ConnectHandler(global::Android.Webkit.WebView platformView)
    {
        base.ConnectHandler(platformView);
        // create and assign WebChromeClient to solve the video playback issue
        var webChromeClient = new WebChromeClientCustomPoster();
        platformView.SetWebChromeClient(webChromeClient);
    }

    public class WebChromeClientCustomPoster : global::Android.Webkit.WebChromeClient
    {
        // solve YouTube video playback issue on Android
        // https://github.com/xamarin/Xamarin.Forms/issues/14720
        public override global::Android.Graphics.Bitmap DefaultVideoPoster =>
            global::Android.Graphics.Bitmap.CreateBitmap(10, 10, global::Android.Graphics.Bitmap.Config.Argb8888);
    }
}
