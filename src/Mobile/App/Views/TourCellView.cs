/*
 * Lays out one tour page as an image, a centred title and a centred description, stacked with no
 * spacing. Photo, Title and Description are read from the BindingContext.
 */
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views
{
	public class TourCellView : ContentView
	{
		public TourCellView()
		{
			var imageView = new Image { HeightRequest = 220, Margin = new Thickness(30, 0, 30, 0) };

			imageView.SetBinding(Image.SourceProperty, "Photo");

			// The 28 top margin separates the title from the image, and the 12 bottom margin
			// separates it from the description.
			var label = new Label() { Margin = new Thickness(30, 28, 30, 12), HorizontalTextAlignment = TextAlignment.Center, TextColor = Colors.Primary, FontSize = 21 };
			label.SetBinding(Label.TextProperty, "Title");

			var descLabel = new Label() { Margin = new Thickness(30, 0, 30, 0), HorizontalTextAlignment = TextAlignment.Center, TextColor = Colors.GuidedTourDescriptionText };
			descLabel.SetBinding(Label.TextProperty, "Description");

			var page = new StackLayout { Spacing = 0 };
			page.Children.Add(imageView);
			page.Children.Add(label);
			page.Children.Add(descLabel);

			Content = page;
		}
	}
}
