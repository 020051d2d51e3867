/*
 * Builds a list cell that shows one document: an icon on the left, and to its right up to four
 * stacked text lines bound to the item's type, number, issue date and validity end. Each line has
 * its own visibility flag, so an item can hide the lines it has no data for.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
	public class GpmDocumentsCellView : ViewCell
	{
		public GpmDocumentsCellView()
		{
			// All four rows have a fixed 22-unit height, so a hidden label still leaves its row's
			// space empty. The cell's height does not shrink when a line is hidden.
			var grid = new Grid
			{
				BackgroundColor = Helpers.Colors.White,
				Padding = new Thickness(10, 12),
				ColumnSpacing = 8,

				RowDefinitions = {
					new RowDefinition{Height = 22},
					new RowDefinition{Height  = 22},
					new RowDefinition{Height  = 22},
					new RowDefinition{Height  = 22},
				},

				ColumnDefinitions = {
					new ColumnDefinition { Width = 45 },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};
			// Margin comes from the item, and the grid sits inside a divider-coloured ContentView.
			// Any margin therefore shows that colour around the white grid, for example as a
			// separator line between rows.
			grid.SetBinding(Grid.MarginProperty, "Margin");

			// StartAndExpand keeps the icon at the top of its four-row span instead of centring it
			// beside the text.
			var icon = new Image
			{
				Margin = new Thickness(10, 0),
				VerticalOptions = LayoutOptions.StartAndExpand,
				HeightRequest = 18,
				WidthRequest = 18,
				Aspect = Aspect.AspectFit
			};
			icon.SetBinding(Image.SourceProperty, "Icon");
			grid.Add(icon, 0, 0);
			// Spanning all four rows keeps column 0 free for the icon alone, so the text labels in
			// column 1 stack beside it.
			Grid.SetRowSpan(icon, 4);

			var documentType = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold
			};
			documentType.SetBinding(Label.TextProperty, "DocumentType");
			// The colour is bound per item, so each document type can have its own heading colour.
			documentType.SetBinding(Label.TextColorProperty, "DocumentTypeColor");
			grid.Add(documentType, 1, 0);

			var documentNumber = new Label();
			documentNumber.SetBinding(Label.TextProperty, "DocumentNumber");
			documentNumber.SetBinding(Label.IsVisibleProperty, "IsVisibleDocumentNumber");
			grid.Add(documentNumber, 1, 1);

			var issuedOn = new Label();
			issuedOn.SetBinding(Label.TextProperty, "IssuedOn");
			issuedOn.SetBinding(Label.IsVisibleProperty, "IsVisibleIssuedOn");
			grid.Add(issuedOn, 1, 2);

			var validUntil = new Label();
			validUntil.SetBinding(Label.TextProperty, "ValidUntil");
			validUntil.SetBinding(Label.IsVisibleProperty, "IsVisibleValidUntil");
			grid.Add(validUntil, 1, 3);

			View = new ContentView
			{
				BackgroundColor = Helpers.Colors.Divider,
				Content = grid
			};
		}
	}
}
