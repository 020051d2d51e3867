/*
 * A content view with no logic of its own; its layout comes from compiled XAML.
 */
namespace GalroVex.Mobile.App.Views.Transports
{
	[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
	public partial class TransportsButtonView : global::Microsoft.Maui.Controls.ContentView
	{
		public TransportsButtonView()
		{
			// Builds the XAML-declared children; named elements are null until this runs.
			InitializeComponent();
		}
	}
}
