/*
 * Code-behind for a XAML-compiled popup page that ignores the hardware back button.
 */
using GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail.DateTimePicker;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DateTimePickerPopUpPage : TemplatedPopupBasePage
{
	public DateTimePickerPopUpPage()
	{
		InitializeComponent();

    }
    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so the back button never closes this popup.
        return true;
    }
}
