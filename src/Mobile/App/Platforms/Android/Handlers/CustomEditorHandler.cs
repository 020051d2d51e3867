/*
 * Styles the Android multi-line editor after its handler connects, with a white background and
 * tint and 10 dp of padding on all four sides. The padding is converted to pixels using the system
 * display density.
 */
using Android.Content.Res;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;

namespace GalroVex.Mobile.App.Platforms.Android.Handlers;

public class CustomEditorHandler : EditorHandler
{
    protected override void ConnectHandler(AndroidX.AppCompat.Widget.AppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);

        // The base class attaches the view first, and the null check runs before any native call.
        if (platformView == null) return;

        platformView.SetBackgroundColor(Colors.White.ToAndroid());
        
        int paddingDp = 10; 
        float density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
        // Adding 0.5 before truncating rounds to the nearest pixel; at density 2.75, 10 dp gives
        // 27.5 + 0.5 = 28 px.
        int paddingPx = (int)(paddingDp * density + 0.5f);

        platformView.SetPadding(paddingPx, paddingPx, paddingPx, paddingPx);

        platformView.BackgroundTintList = ColorStateList.ValueOf(Colors.White.ToAndroid());
    }
}
