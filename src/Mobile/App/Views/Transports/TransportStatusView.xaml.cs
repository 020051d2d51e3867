/*
 * Code-behind for a XAML-compiled status view whose constructor only loads its markup.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransportStatusView : ContentView
{
    public TransportStatusView()
    {
        InitializeComponent();
    }
}
