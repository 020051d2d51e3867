/*
 * Page that loads its XAML, hands its content grid to GetAppSurvey, and removes the first toolbar
 * item when bound to a TrailercheckDamagePageModel outside a guest session.
 */
using CommunityToolkit.Maui.Converters;

using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.Views.Transports;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class TrailercheckDamagePage : TemplatedBasePage
{
    public TrailercheckDamagePage()
    {
        InitializeComponent();
        GetAppSurvey(contentGrid);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Each matching binding-context change removes whatever toolbar item is first at that
        // moment.
        if (BindingContext is TrailercheckDamagePageModel && !App.IsGuestLoginSession)
            ToolbarItems.RemoveAt(0);
    }
}
