/*
 * Reacts when the customs-clearance expander opens or closes. Opening logs an analytics event
 * through App.Firebase; closing, on Android only, reloads the storyline of the bound transport
 * detail while its GPS position is hidden.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.Views.Transports;

public partial class TransportCustomsView
{
    public TransportCustomsView()
    {
        InitializeComponent();
    }

    async void CustomClearanceExpanderChanged(System.Object sender, ExpandedChangedEventArgs e)
    {
        if (e.IsExpanded)
        {
            App.Firebase.LogEvent("WGS_open_message", new Parameter[] { new Parameter("WGS_message_type", "custom_clearance_is_mandatory") });
        }
        else
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Nothing is reloaded when the binding context is another type or has no detail
                // model.
                if (BindingContext is not TransportContainerPageModel model)
                {
                    return;
                }

                TransportDetailViewModel transportDetailViewModel = model.TransportDetailViewModel;

                if (transportDetailViewModel is null)
                {
                    return;
                }

                // Only a flag that is exactly true triggers the reload; it is held false while
                // GetStoryline is awaited, then set back to true.
                if (transportDetailViewModel.IsVisibleGpsPosition is true)
                {
                    transportDetailViewModel.IsVisibleGpsPosition = false;
                    await transportDetailViewModel.GetStoryline();
                    transportDetailViewModel.IsVisibleGpsPosition = true;
                }
            }
        }
    }
}
