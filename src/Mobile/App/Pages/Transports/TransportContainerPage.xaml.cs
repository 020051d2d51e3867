/*
 * Builds the page from XAML, hands its content grid to GetAppSurvey, and trims the toolbar for
 * transport container models outside guest sessions.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Transports;
using Microsoft.Maui.Storage;

namespace GalroVex.Mobile.App.Pages.Transports;

public partial class TransportContainerPage : TemplatedBasePage
{
    public TransportContainerPage()
    {
        InitializeComponent();
        // contentGrid exists only after InitializeComponent, so this call must follow it.
        GetAppSurvey(contentGrid);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Index 2 means the third declared toolbar item, so reordering the toolbar changes which
        // item is removed.
        if (BindingContext is TransportContainerPageModel && App.IsGuestLoginSession is false)
        {
            // Remove close guest session button for normal (not guest) accounts
            ToolbarItems.RemoveAt(2);
        }
    }
}
