using CommunityToolkit.Maui;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Platforms.Android.Handlers;
using GalroVex.Mobile.App.Platforms.Android.Handlers.Map;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Mobile.App.Views.Pois;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Compatibility.Hosting;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.LifecycleEvents;
using NativeMedia;
using Plugin.Firebase.Core.Platforms.Android;
using Plugin.Firebase.Analytics;

#if ANDROID
using Android.Graphics.Drawables;
using Android.Widget;
using Microsoft.Maui.Platform;
using Platform = Microsoft.Maui.ApplicationModel.Platform;
#endif

namespace GalroVex.Mobile.App
{
    public static class MauiProgram
    {
        private static MauiAppBuilder RegisterFirebaseServices(this MauiAppBuilder builder)
        {
            builder.ConfigureLifecycleEvents(events =>
            {
#if ANDROID
                events.AddAndroid(android => android.OnCreate((activity, _) =>
                {
                    CrossFirebase.Initialize(activity);
                    FirebaseAnalyticsImplementation.Initialize(activity);
                }));
#endif
            });

            return builder;
        }
    }
}
