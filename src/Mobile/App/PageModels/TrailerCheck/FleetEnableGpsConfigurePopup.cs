/*
 * Extends the popup configuration with OK-button visibility (true by default), a close command and
 * an image value.
 */
using System.Windows.Input;

namespace GalroVex.Mobile.App.PageModels.TrailerCheck
{
    public class FleetEnableGpsConfigurePopup : ConfigurePopup
    {
        public bool OkIsVisible { get; set; } = true;
        public ICommand ClosePopUpCommand { get; set; }

        public string Image { get; set; }
    }
}
