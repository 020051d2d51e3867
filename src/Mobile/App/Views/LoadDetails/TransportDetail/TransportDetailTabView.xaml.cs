/*
 * Code-behind for a XAML-compiled content view whose constructor only loads its markup.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransportDetailTabView : ContentView
{
    public TransportDetailTabView()
    {
        InitializeComponent();
    }
}
