/*
 * Code-behind for a content view whose layout comes from its paired XAML.
 */
namespace GalroVex.Mobile.App.Views.Transports;

public partial class TransportDetailHeaderView : ContentView
{
	public TransportDetailHeaderView()
	{
		// Builds the XAML-declared children; named elements exist only after this call.
		InitializeComponent();
	}
}
