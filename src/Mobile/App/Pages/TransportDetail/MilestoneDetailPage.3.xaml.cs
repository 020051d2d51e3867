using GalroVex.Mobile.App.PageModels.TransportDetail;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MilestoneDetailPage : TemplatedBasePage
{
    /// <summary>
    /// Stop detail page for a transport; layout and bindings are defined in the XAML.
    /// </summary>
    public MilestoneDetailPage()
    {
        // Must run first so XAML-named elements exist before any use.
        InitializeComponent();
    }
}
