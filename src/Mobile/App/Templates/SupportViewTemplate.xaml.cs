/*
 * Code-behind for a Grid template that only loads its markup.
 */
using GalroVex.Mobile.App;


namespace GalroVex.Mobile.App.Templates;

public partial class SupportViewTemplate : Grid
{
	public SupportViewTemplate()
	{
		InitializeComponent();
	}
}
