/*
 * Code-behind for a content view whose constructor only builds the UI declared in its XAML.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransportsLinkNextView : ContentView
{
    /// <summary>
    /// Without InitializeComponent, the view would be constructed empty, lacking its XAML-declared
    /// children.
    /// </summary>
    public TransportsLinkNextView()
        => InitializeComponent();
}
