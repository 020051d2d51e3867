/*
 * Sets up the trailer-check damage category page and, once its page model is bound outside a guest
 * session, removes the first toolbar item.
 */
#nullable disable
namespace GalroVex.Mobile.App.Pages.TransportDetail;
public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
{
    public TrailercheckDamageCategoryPage()
    {
        InitializeComponent();
        GetAppSurvey(contentGrid);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Guest sessions keep every toolbar item, and other binding contexts leave the toolbar
        // untouched.
        if (this.BindingContext is PageModels.TransportDetail.TrailercheckDamageCategoryPageModel
            && !App.IsGuestLoginSession)
        {
            this.ToolbarItems.RemoveAt(0);
        }
    }
}
