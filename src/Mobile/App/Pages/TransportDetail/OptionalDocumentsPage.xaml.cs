/*
 * Page code-behind that passes its content grid to GetAppSurvey and, for non-guest sessions bound
 * to an OptionalDocumentsPageModel, removes the first toolbar item.
 */
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.Transports;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class OptionalDocumentsPage : TemplatedBasePage
{
    public OptionalDocumentsPage()
    {
        InitializeComponent();

        GetAppSurvey(contentGrid);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        
        if (BindingContext is PageModels.TransportDetail.OptionalDocumentsPageModel && !App.IsGuestLoginSession)
        {
            // Needs at least one toolbar item, since RemoveAt(0) throws on an empty collection.
            ToolbarItems.RemoveAt(0);
        }
    }
}
