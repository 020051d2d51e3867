/*
 * Styles the Android single-line entry after its handler connects, with a white background and
 * tint, 10 dp of padding at the sides only, and text centred vertically within the field's height.
 */
using Android.Content.Res;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;

namespace GalroVex.Mobile.App.Platforms.Android.Handlers;

public class LoginEntryHandler : EntryHandler
{
    protected override void ConnectHandler(AndroidX.AppCompat.Widget.AppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);

        if (platformView == null) return;

        platformView.SetBackgroundColor(Colors.White.ToAndroid());
        
        int paddingDp = 10;
        float density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
        int paddingPx = (int)(paddingDp * density + 0.5f);

        // Top and bottom padding are zero, so the field height alone sets the space above and
        // below the text; at density 3, 10 dp gives 30.5, truncated to 30 px.
        platformView.SetPadding(paddingPx, 0, paddingPx, 0);
        platformView.Gravity = global::Android.Views.GravityFlags.CenterVertical;

        platformView.BackgroundTintList = ColorStateList.ValueOf(Colors.White.ToAndroid());
    }
}
