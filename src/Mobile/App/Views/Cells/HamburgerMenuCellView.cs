/*
 * Builds a side-menu row with an icon, a title and an optional to-do badge, whose colours, margin
 * and content all come from the bound item. The badge label is exposed as a field and handed to
 * the bound HamburgerMenuCellViewModel whenever the binding context changes. That lets the view
 * model work with the label object directly as well as through its bindings.
 */
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{

	public class HamburgerMenuCellView : ViewCell
	{
		/// <summary>
		/// Public so the cell can pass this exact control to the view model in
		/// OnBindingContextChanged.
		/// </summary>
		public Label BadgeLabel;

		public HamburgerMenuCellView()
		{
			// Three columns: a fixed 24-unit icon column, a star title column that takes the rest,
			// and a fixed 20-unit column that matches the 20×20 badge.
			var grid = new Grid
			{
				Padding = 10,
				ColumnSpacing = 10,

				RowDefinitions = {
					new RowDefinition{Height = new GridLength(1, GridUnitType.Star)}
				},

				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength(24, GridUnitType.Absolute) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) },
				}
			};
			grid.SetBinding(Grid.BackgroundColorProperty, "BackgroundColor");
			grid.SetBinding(Grid.MarginProperty, "Margin");

			var primaryIcon = new Image
			{
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 24,
				WidthRequest = 24,
				Aspect = Aspect.AspectFill
			};
			primaryIcon.SetBinding(Image.SourceProperty, "HamburgerMenuCellPrimaryIcon");
			grid.Add(primaryIcon, 0, 0);

			var title = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				TextColor = Helpers.Colors.White,
				FontAttributes = FontAttributes.Bold
			};
			title.SetBinding(Label.TextProperty, "Title");
			// This binding supplies the title colour per item, so a selected entry can be drawn in
			// a different colour from the rest.
			title.SetBinding(Label.TextColorProperty, "TextSelectedColor");
			grid.Add(title, 1, 0);

			var secondaryIcon = new Image
			{
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 20,
				WidthRequest = 20,
				Aspect = Aspect.AspectFill
			};
			// The icon and the badge label share the ShowTodoBadge flag, so they appear and
			// disappear together.
			secondaryIcon.SetBinding(VisualElement.IsVisibleProperty, "ShowTodoBadge");
			secondaryIcon.SetBinding(Image.SourceProperty, "SecondaryIcon");

			BadgeLabel = new Label
			{
				TextColor = Helpers.Colors.White,
				FontSize = 10,
				FontAttributes = FontAttributes.Bold,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				HeightRequest = 20,
				WidthRequest = 20
			};
			BadgeLabel.SetBinding(Label.TextProperty, "TodoItemsNumber");
			BadgeLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowTodoBadge");

			grid.Add(secondaryIcon, 2, 0);
			// Both controls occupy the same cell, column 2 of row 0. The label is added after the
			// icon, so the count is drawn on top of the icon as a badge.
			grid.Add(BadgeLabel, 2, 0);

			View = new ContentView { Content = grid };
		}

		/// <summary>
		/// Runs each time a new item is bound, so the current view model always receives this
		/// cell's badge label.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			// The base call comes first so the new context is in place before the label is handed
			// over.
			base.OnBindingContextChanged();

			// Any other context type is ignored, and the label is then simply not passed on.
			if(BindingContext is HamburgerMenuCellViewModel vm)
			{
				vm.BadgeLabel = BadgeLabel;
			}
		}
	}
}
