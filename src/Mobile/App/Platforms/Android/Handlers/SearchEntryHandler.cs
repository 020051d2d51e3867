/*
 * Styles the Android search entry after its handler connects, with a white background and tint and
 * vertically centred text. It uses uneven side padding, 12 dp on the left and 42 dp on the right,
 * so typed text stays clear of the field's right-hand 42 dp.
 */
using Android.Content.Res;
using Android.OS;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;

namespace GalroVex.Mobile.App.Platforms.Android.Handlers;

public class SearchEntryHandler : EntryHandler
{
    protected override void ConnectHandler(AndroidX.AppCompat.Widget.AppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);

        if (platformView == null) return;

        platformView.SetBackgroundColor(Colors.White.ToAndroid());
        
        int rightPaddingDp = 42; 
        int leftPaddingDp = 12;
        float density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
        // Each side is rounded separately; at density 2, 42 dp becomes 84 px and 12 dp becomes 24
        // px.
        int rightPaddingPx = (int)(rightPaddingDp * density + 0.5f);
        int leftPaddingPx = (int)(leftPaddingDp * density + 0.5f);

        platformView.SetPadding(leftPaddingPx, 0, rightPaddingPx, 0);
        platformView.Gravity = global::Android.Views.GravityFlags.CenterVertical;

        platformView.BackgroundTintList = ColorStateList.ValueOf(Colors.White.ToAndroid());
    }
}
