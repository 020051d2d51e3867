/*
 * Popup page whose markup is compiled at build time; the constructor only loads it.
 */
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ActionMenuPage : TemplatedPopupBasePage
{
	public ActionMenuPage()
	{
		// Builds the page's controls from its XAML.
		InitializeComponent();
	}
}
