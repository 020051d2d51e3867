/*
 * Code-behind for a popup page whose XAML layout is compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FilterPage : GalroVex.Mobile.App.Pages.TemplatedPopupBasePage
{
	public FilterPage()
	{
		// Builds the XAML-declared controls, so it must run before they are used.
		InitializeComponent();
	}
}
