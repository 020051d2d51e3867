/*
 * Code-behind for a view whose expander logs an analytics event when opened and, when collapsed on
 * Android, reloads the transport detail's storyline.
 */
using CommunityToolkit.Maui.Core;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels.Transports;
using NativeMedia;


namespace GalroVex.Mobile.App.Views.Transports;

public partial class TransportLasiView : ContentView
{
    public TransportLasiView()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Expanding only logs the event; collapsing does nothing on other platforms.
    /// </summary>
    private async void LasiExpanderChanged(object sender, ExpandedChangedEventArgs e)
    {
        if(e.IsExpanded)
        {
            App.Firebase.LogEvent("WGS_open_message", new Parameter("WGS_message_type", "load_securing_documentation_required"));
        }
        else if(DeviceInfo.Platform == DevicePlatform.Android)
        {
            // Returns quietly when the binding context is not the container page model or it has
            // no detail model.
            if (BindingContext is not TransportContainerPageModel viewModel) return;
            if (viewModel.TransportDetailViewModel is null) return;
            if(viewModel.TransportDetailViewModel.IsVisibleGpsPosition)
            {
                // Runs only when the GPS position is shown; it is hidden during the awaited
                // storyline reload and shown again afterwards.
                viewModel.TransportDetailViewModel.IsVisibleGpsPosition = false;
                await viewModel.TransportDetailViewModel.GetStoryline();
                viewModel.TransportDetailViewModel.IsVisibleGpsPosition = true;
            }
        }
    }
}
