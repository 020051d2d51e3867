/*
 * Builds a navigation row with a bound icon, a bold bound title and a fixed arrow image. The row
 * is laid out on a white grid wrapped in a divider-coloured ContentView.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
	public class NavigationCellView : ViewCell
	{
		public NavigationCellView()
		{
			// Three columns: 20 units for the icon, star for the title, and 10 units for the
			// arrow. The title therefore takes whatever width the two fixed columns leave.
			var grid = new Grid
			{
				BackgroundColor = Helpers.Colors.White,
				Padding = 10,
				ColumnSpacing = 10,

				RowDefinitions = {
					new RowDefinition{Height = new GridLength(1, GridUnitType.Star)}
				},

				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength(20) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(10) }
				}
			};
			// The bound margin lets the divider-coloured ContentView background show around the
			// white grid, for example as a line between rows.
			grid.SetBinding(Grid.MarginProperty, "Margin");

			var primaryIcon = new Image
			{
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 20,
				WidthRequest = 20,
				Aspect = Aspect.AspectFill
			};
			primaryIcon.SetBinding(Image.SourceProperty, "PrimaryIcon");
			grid.Add(primaryIcon, 0, 0);

			// The arrow's source is a fixed resource name rather than a binding, so every row
			// shows the same arrow.
			var arrow = new Image
			{
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 20,
				WidthRequest = 20,
				Aspect = Aspect.AspectFill,
				Source = "navi_arrow"
			};
			grid.Add(arrow, 2, 0);

			var title = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold
			};
			title.SetBinding(Label.TextProperty, "Title");
			grid.Add(title, 1, 0);

			View = new ContentView
			{
				BackgroundColor = Helpers.Colors.Divider,
				Content = grid
			};
		}
	}
}
