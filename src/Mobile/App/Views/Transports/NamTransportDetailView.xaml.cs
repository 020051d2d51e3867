/*
 * Reusable view whose content is built at construction from compiled XAML markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NamTransportDetailView : ContentView
{
    public NamTransportDetailView()
    {
        // Creates the XAML-declared elements; named children exist only after this call.
        InitializeComponent();
    }
}
