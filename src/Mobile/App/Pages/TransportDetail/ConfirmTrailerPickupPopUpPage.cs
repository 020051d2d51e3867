/*
 * Popup page built on TemplatedPopupBasePage, with its XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using System.Net.Http;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.TransportDetail;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmTrailerPickupPopUpPage : TemplatedPopupBasePage
{
    public ConfirmTrailerPickupPopUpPage()
    {
        // Builds the XAML layout; named elements stay null until this runs.
        InitializeComponent();
    }
}
