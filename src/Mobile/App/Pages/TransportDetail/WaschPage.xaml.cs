/*
 * Builds a page that passes its content grid to GetAppSurvey and, whenever a WaschPageModel is
 * bound outside a guest session, removes its first toolbar item.
 */
using GalroVex.Mobile.App.PageModels.TransportDetail;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaschPage : TemplatedBasePage
    {
        #region Constructor
        public WaschPage()
        {
            InitializeComponent();            

            GetAppSurvey(contentGrid);
        }
        #endregion

        #region Methods
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // This runs on every binding-context change, so each qualifying change removes
            // whichever toolbar item is first at that moment.
            if (BindingContext is WaschPageModel && !App.IsGuestLoginSession)
            {
                ToolbarItems.RemoveAt(0);
            }
        }
        #endregion
    }
}
