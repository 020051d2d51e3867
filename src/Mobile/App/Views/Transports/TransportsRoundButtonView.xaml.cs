/*
 * Content view code-behind; its XAML markup is compiled at build time rather than parsed at
 * runtime.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransportsRoundButtonView : ContentView
{
    public TransportsRoundButtonView()
        => InitializeComponent();
}
