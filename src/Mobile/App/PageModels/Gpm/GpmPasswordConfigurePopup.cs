/*
 * Plain property bag for a popup that shows a password field together with GPM user details, and
 * holds OK and close texts with their commands.
 */
using System.Windows.Input;
using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmPasswordConfigurePopup
{
    public string Title { get; set; }
    public string PasswordLabelText { get; set; }
    public string Password { get; set; }
    public GpmUserDetailsResponse GpmUserDetails { get; set; }
    public GpmPerson GpmPersonOriginal { get; set; }
    public string OkText { get; set; }
    public ICommand OkCommand { get; set; }
    public string CloseText { get; set; }
    public ICommand CloseCommand { get; set; }
}
