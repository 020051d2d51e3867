/*
 * Builds a list row that holds a single LkwButton whose text, command, enabled state and icon all
 * come from the bound item. The row's margin and visibility are bound too.
 */
using GalroVex.Mobile.App.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
	public class NavigationButtonCellView : ViewCell
	{
		public NavigationButtonCellView()
		{
			// InputTransparent stops the button from receiving touches, so taps go to the list row
			// underneath even though a command is bound.
			var button = new LkwButton
			{
				Margin = new Thickness(10, 3),
				InputTransparent = true
			};
			button.SetBinding(LkwButton.TextProperty, "Title");
			button.SetBinding(LkwButton.CommandProperty, "ItemCommand");
			button.SetBinding(LkwButton.IsEnabledProperty, "IsEnabled");
			button.SetBinding(LkwButton.IconProperty, "Icon");

			var layout = new StackLayout();
			layout.Children.Add(button);
			layout.SetBinding(StackLayout.MarginProperty, "Margin");
			// Visibility is bound on the wrapping layout rather than on the button, so the whole
			// row content is hidden at once.
			layout.SetBinding(StackLayout.IsVisibleProperty, "IsVisible");

			View = layout;
		}
	}
}
