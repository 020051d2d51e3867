/*
 * Popup base page with a translucent black backdrop that closes the keyboard on tap.
 */
namespace GalroVex.Mobile.App.Pages;

public class TemplatedPopupBasePage : TemplatedBasePage
{
    public TemplatedPopupBasePage()
    {
        BackgroundColor = Color.FromArgb("#50000000");
        HideSoftInputOnTapped = true;
    }
}
