/*
 * Builds the trailer-check page, passes its content grid to GetAppSurvey, and removes the first
 * toolbar item when a TrailercheckPageModel is bound outside a guest session.
 */
using GalroVex.Mobile.App.Pages.Transports;

namespace GalroVex.Mobile.App.Pages.Transports.Trailercheck
{
    public partial class TrailercheckPage
    {
        public TrailercheckPage()
        {
            InitializeComponent();
            GetAppSurvey(contentGrid);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // RemoveAt(0) needs at least one toolbar item to be present, or it throws.
            if (BindingContext is PageModels.Transports.Trailercheck.TrailercheckPageModel && !App.IsGuestLoginSession)
                ToolbarItems.RemoveAt(0);
        }
    }
}
