/*
 * Code-behind that only loads its compiled XAML layout when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivateGpsView : ContentView
	{
		public ActivateGpsView()
		{
			InitializeComponent();
		}
	}
}
