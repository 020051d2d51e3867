/*
 * Sets up the freight documents page, hands its content grid to the app survey, and removes the
 * first toolbar item when a FreightDocumentsPageModel is bound outside a guest session.
 */
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FreightDocumentsPage : TemplatedBasePage
    {
        public FreightDocumentsPage()
        {
            InitializeComponent();

            // contentGrid is assigned by InitializeComponent, so this call must come after it.
            GetAppSurvey(contentGrid);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is FreightDocumentsPageModel)
            {
                if (!App.IsGuestLoginSession)
                {
                    // Removes by position, so whichever item is first in the toolbar is the one
                    // dropped.
                    this.ToolbarItems.RemoveAt(0);
                }
            }
        }
    }
}
