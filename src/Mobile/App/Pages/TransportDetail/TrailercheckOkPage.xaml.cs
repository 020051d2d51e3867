/*
 * Builds the trailercheck-OK page, hands its content grid to GetAppSurvey, and drops the first
 * toolbar item for non-guest sessions once bound to its page model.
 */
using GalroVex.Mobile.App.PageModels.TransportDetail;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class TrailercheckOkPage : TemplatedBasePage
{
    public TrailercheckOkPage()
    {
        InitializeComponent();

        GetAppSurvey(contentGrid);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is TrailercheckOkPageModel && !App.IsGuestLoginSession)
        {
            // Needs at least one toolbar item, or RemoveAt throws.
            ToolbarItems.RemoveAt(0);
        }
    }
}
