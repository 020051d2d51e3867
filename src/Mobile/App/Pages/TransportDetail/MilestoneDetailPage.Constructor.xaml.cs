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

        // The goods panels are built by GoodsTemplate, which finds "this" and its converters
        // through the list and the page.
        BindableLayout.SetItemTemplate(goodsLayout, new DataTemplate(new GoodsTemplate(goodsLayout, this).LoadDataTemplate));
    }
}
