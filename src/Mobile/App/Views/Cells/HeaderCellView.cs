/*
 * Builds a section-header row that shows a bold title on a dark background and cannot be selected.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{

	public class HeaderCellView : ViewCell
	{
		public HeaderCellView()
		{
			Height = 40;
			// Disabling the cell stops the header from being tapped or selected like an ordinary
			// list item.
			IsEnabled = false;

			var layout = new StackLayout
			{
				Padding = new Thickness(14, 18, 10, 4),
				BackgroundColor = Helpers.Colors.BackgroundDark
			};

			var title = new Label
			{
				FontAttributes = FontAttributes.Bold,
				HeightRequest = 21,
				TextColor = Helpers.Colors.TextLoadsTitle
			};
			title.SetBinding(Label.TextProperty, "Title");
			layout.Add(title);

			View = layout;
		}
	}
}
