/*
 * Builds a transport-detail page and, once it is bound to a LasiPageModel outside a guest login
 * session, removes its first toolbar item.
 */
using System.Runtime.CompilerServices;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class LasiPage : TemplatedBasePage
{
    public LasiPage()
    {
        InitializeComponent();
        GetAppSurvey(contentGrid);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is LasiPageModel && !App.IsGuestLoginSession)
        {
            // Index 0 is the first toolbar item; RemoveAt throws if the collection is empty.
            ToolbarItems.RemoveAt(0);
        }
    }
}
