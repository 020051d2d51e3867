/*
 * Builds a two-line section header, a bold title over a description, that cannot be selected. Its
 * height is fixed at 70.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{

	public class LanguageHeaderCellView : ViewCell
	{
		public LanguageHeaderCellView()
		{
			Height = 70;
			IsEnabled = false;

			// With spacing 0, the two 18-unit labels sit directly on top of each other inside the
			// padding.
			var layout = new StackLayout
			{
				Padding = new Thickness(12, 20, 12, 14),
				Spacing = 0,
				BackgroundColor = Helpers.Colors.BackgroundDark
			};

			var title = new Label { FontAttributes = FontAttributes.Bold, HeightRequest = 18 };
			title.SetBinding(Label.TextProperty, "Title");

			var description = new Label { HeightRequest = 18 };
			description.SetBinding(Label.TextProperty, "Description");

			layout.Add(title);
			layout.Add(description);

			View = layout;
		}
	}
}
