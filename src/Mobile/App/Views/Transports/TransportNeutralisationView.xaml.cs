/*
 * Handles the neutralisation expander: opening it logs an analytics event, while collapsing it on
 * Android reloads the storyline with the GPS position hidden during the reload. The reload needs a
 * TransportContainerPageModel binding context with a detail view model whose GPS position is
 * currently visible.
 */
using CommunityToolkit.Maui.Core;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels.Transports;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.Views.Transports;

public partial class TransportNeutralisationView : ContentView
{
    public TransportNeutralisationView()
    {
        InitializeComponent();
    }

    private async void NeutralisationExpanderChanged(object sender, ExpandedChangedEventArgs e)
    {
        if (e.IsExpanded)
        {
            App.Firebase.LogEvent("WGS_open_message", new Parameter("WGS_message_type", "neutralisation_required"));
        }
        else if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            // A null or differently typed binding context ends the handler without any reload.
            if (BindingContext is not TransportContainerPageModel transportContainerPageModel) return;

            var transportDetailViewModel = transportContainerPageModel.TransportDetailViewModel;
            if (transportDetailViewModel is null) return;

            if (transportDetailViewModel.IsVisibleGpsPosition)
            {
                transportDetailViewModel.IsVisibleGpsPosition = false;

                await transportDetailViewModel.GetStoryline();

                transportDetailViewModel.IsVisibleGpsPosition = true;
            }
        }
    }
}
