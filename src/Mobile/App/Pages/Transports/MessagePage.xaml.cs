using GalroVex.Mobile.App.PageModels.Transports;

namespace GalroVex.Mobile.App.Pages.Transports
{
    public partial class MessagePage : TemplatedPopupBasePage
    {
        public MessagePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
