/*
 * Popup page that builds its compiled XAML layout and ignores the back button, so that button
 * cannot dismiss it.
 */
using GalroVex.Mobile.App.Templates;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadResourcesPopUpPage : TemplatedPopupBasePage
    {
        public DownloadResourcesPopUpPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the popup stays open.
            return true;
        }
    }
}
