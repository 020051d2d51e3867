/*
 * Popup page built from its XAML layout that does not close on the back button.
 */
using GalroVex.Mobile.App.Templates;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class TransportDetailPopUpPage : TemplatedPopupBasePage
{
	public TransportDetailPopUpPage()
	{
		InitializeComponent();
	}

	protected override bool OnBackButtonPressed()
	{
		// Returning true marks the back press as handled, so default back navigation is skipped.
		return true;
	}
}
