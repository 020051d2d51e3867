/*
 * Code-behind for a popup page whose XAML is compiled at build time and loaded on construction.
 */
using GalroVex.Mobile.App.PageModels.Transports;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GpsTrackingPage : TemplatedPopupBasePage
{
    public GpsTrackingPage()
    {
        // Builds the controls declared in this page's XAML; without this call the page shows
        // nothing.
        InitializeComponent();
    }
}
