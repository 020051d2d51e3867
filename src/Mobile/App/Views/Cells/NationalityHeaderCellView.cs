/*
 * Builds a header row that shows a bold title over a line of text on a dark background. Unlike the
 * other header cells, it leaves the cell enabled and its height unset.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
	public class NationalityHeaderCellView : ViewCell
	{
		public NationalityHeaderCellView()
		{
			var headerTitle = new Label { HeightRequest = 18, FontAttributes = FontAttributes.Bold };
			headerTitle.SetBinding(Label.TextProperty, "HeaderTitle");

			var headerText = new Label { HeightRequest = 18 };
			headerText.SetBinding(Label.TextProperty, "HeaderText");

			// No columns are defined, so the grid has a single column. Its two star rows split the
			// available height equally between the title and the text.
			var grid = new Grid
			{
				RowSpacing = 0,
				Padding = new Thickness(10, 15),
				BackgroundColor = Helpers.Colors.BackgroundDark,

				RowDefinitions = {
					new RowDefinition{ Height = GridLength.Star},
					new RowDefinition{ Height = GridLength.Star}
				}
			};
			grid.Add(headerTitle, 0, 0);
			grid.Add(headerText, 0, 1);

			View = grid;
		}
	}
}
