/*
 * Code-behind for a popup page whose layout comes from XAML compiled at build time.
 */
using GalroVex.Mobile.App.PageModels.Transports;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ContactPage : TemplatedPopupBasePage
{
	public ContactPage()
	{
		// Builds the controls declared in the paired XAML, which do not exist before this call.
		InitializeComponent();
	}
}
