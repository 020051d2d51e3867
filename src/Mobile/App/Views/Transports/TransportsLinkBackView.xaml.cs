/*
 * Code-behind for a reusable content view whose layout comes from its XAML, compiled at build
 * time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransportsLinkBackView : ContentView
{
    public TransportsLinkBackView()
        => InitializeComponent();
}
