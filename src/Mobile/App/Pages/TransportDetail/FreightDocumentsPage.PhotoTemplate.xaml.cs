/*
 * Builds the row template for the freight document photo list. Each row shows the photo's
 * thumbnail, its name and crop and delete icons. Taps on those icons run commands on the enclosing
 * FreightDocumentsPageModel and pass the row's own item.
 */
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class FreightDocumentsPage : TemplatedBasePage
{
	private static DataTemplate CreatePhotoTemplate()
	{
		return new DataTemplate(() =>
		{
			// Column widths are 60 for the thumbnail, the remaining space for the name, and 40
			// each for crop and delete.
			var grid = new Grid
			{
				BackgroundColor = Colors.White,
				ColumnDefinitions =
				{
					new ColumnDefinition(new GridLength(60)),
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(new GridLength(40)),
					new ColumnDefinition(new GridLength(40))
				},
				ColumnSpacing = 8,
				HeightRequest = 60,
				VerticalOptions = LayoutOptions.Start
			};

			// Has no column set, so it sits in column 0 and fills the 60-wide cell from the item's
			// Path.
			var photo = new Image { Aspect = Aspect.AspectFill };
			photo.SetBinding(Image.SourceProperty, "Path");
			grid.Children.Add(photo);

			// Also in column 0, drawn over the thumbnail's bottom-right corner at 20x20. It has no
			// binding, so every row shows it.
			var okMark = new Image
			{
				Margin = new Thickness(5),
				Aspect = Aspect.AspectFill,
				HeightRequest = 20,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Source = ImageSource.FromFile("help_support_ok"),
				VerticalOptions = LayoutOptions.EndAndExpand,
				WidthRequest = 20
			};
			grid.Children.Add(okMark);

			var name = new Label
			{
				FontSize = 14,
				LineBreakMode = LineBreakMode.HeadTruncation,
				MaxLines = 1,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(name, 1);
			// OneTime means a later change to the item's Name does not update the label.
			name.SetBinding(Label.TextProperty, new Binding("Name", BindingMode.OneTime));
			grid.Children.Add(name);

			var crop = new Image
			{
				Source = ImageSource.FromFile("frachtdokumentupload_crop"),
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(crop, 2);
			var cropTap = new TapGestureRecognizer();
			// The row's BindingContext is the photo item, so the command is looked up on the
			// nearest ancestor whose context is the page model.
			cropTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CropPhotoCommand", BindingMode.OneTime,
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(FreightDocumentsPageModel))));
			// Self resolves to the recognizer's inherited BindingContext, so the tapped photo item
			// is passed to the command.
			cropTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext", BindingMode.OneTime,
				source: RelativeBindingSource.Self));
			crop.GestureRecognizers.Add(cropTap);
			grid.Children.Add(crop);

			var delete = new Image
			{
				Source = ImageSource.FromFile("frachtdokumentupload_delete"),
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(delete, 3);
			var deleteTap = new TapGestureRecognizer();
			deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("DeletePhotoCommand", BindingMode.OneTime,
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(FreightDocumentsPageModel))));
			deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext", BindingMode.OneTime,
				source: RelativeBindingSource.Self));
			delete.GestureRecognizers.Add(deleteTap);
			grid.Children.Add(delete);

			// The row is 61 high and the white grid is 60 high and top-aligned, so a 1-unit grey
			// strip shows below it as a separator.
			return new ContentView
			{
				BackgroundColor = Color.FromRgb(223, 229, 232),
				HeightRequest = 61,
				Content = grid
			};
		});
	}
}
