/*
 * Code-behind page deriving from TemplatedPopupBasePage whose constructor only builds the
 * XAML-declared content.
 */
namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class ReportsPopupPage : TemplatedPopupBasePage
{
    public ReportsPopupPage()
    {
        InitializeComponent();
    }
}
