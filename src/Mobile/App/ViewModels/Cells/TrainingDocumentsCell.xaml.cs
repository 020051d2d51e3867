/*
 * Code-behind for a list cell view that only loads its markup.
 */
using GalroVex.Mobile.App;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public partial class TrainingDocumentsCellView : ViewCell
{
	public TrainingDocumentsCellView()
	{
		InitializeComponent();
	}
}
