/*
 * Builds a list cell for a document. The top row of a two-row grid shows the bound document type
 * title and a file type badge. The bottom row shows the upload date and file size, and a
 * navigation arrow on the right spans both rows. The grid's margin is bound, and the
 * divider-coloured outer view shows only where that margin leaves a gap around the white grid.
 */
using FreshMvvm;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class NavigationFleetDocumentCellView : ViewCell
    {
        public NavigationFleetDocumentCellView ()
        {
            var gridContent = new Grid
            {
                BackgroundColor = Colors.White,
                Padding = new Thickness (10, 5, 10, 5),
                ColumnSpacing = 10,
                RowSpacing = DeviceInfo.Platform == DevicePlatform.Android ? 0 : 1,
            }.Bind (Grid.MarginProperty, "Margin");

            gridContent.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Star) });
            gridContent.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Star) });
            gridContent.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
            // The star column takes the text. The Auto column sizes to the wider of the badge and
            // the file size, and the 10-unit column holds the arrow.
            gridContent.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Auto) });
            gridContent.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (10) });

            // The title is anchored to the bottom of row 0 and the date to the top of row 1, which
            // keeps the two lines close together in the middle of the cell. Long titles are cut
            // off with an ellipsis at the end.
            gridContent.Add (new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.Primary,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.TailTruncation
            }.Bind (Label.TextProperty, "DocumentTypeTitle"),0,0);

            gridContent.Add (new ContentView
            {
                BackgroundColor = Colors.HamburgerBackground,
                Padding = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Content = new Label
                {
                    FontSize = 17,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Colors.White,
                }.Bind (Label.TextProperty, "FileType")
            },1,0);

            gridContent.Add (new Image {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill,
                Source = "navi_arrow"
            },2,0);
            // Children[2] is the arrow only because it is the third child added, so reordering the
            // Add calls above would give the row span to a different view.
            Grid.SetRowSpan(((Image)gridContent.Children[2]),2);

            gridContent.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            }.Bind(Label.TextProperty, "UploadDate"), 0,1);

            gridContent.Add(new Label
            {
                TextColor = Colors.HamburgerBackground,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Start
            }.Bind(Label.TextProperty, "FileSize"), 1,1);

            View = new ContentView
            {
                BackgroundColor = Colors.Divider,
                Content = gridContent
            };
        }
    }
}
