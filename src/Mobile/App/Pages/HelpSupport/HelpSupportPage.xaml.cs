/*
 * Loads the page's XAML, passes its content grid to GetAppSurvey, and logs an event before default
 * back-button handling.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;

namespace GalroVex.Mobile.App.Pages.HelpSupport
{
    public partial class HelpSupportPage
    {
        public HelpSupportPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which assigns contentGrid.
            GetAppSurvey(contentGrid);
        }

        protected override bool OnBackButtonPressed()
        {
            App.Firebase.LogEvent("WGS_action_return");

            return base.OnBackButtonPressed();
        }
    }
}
