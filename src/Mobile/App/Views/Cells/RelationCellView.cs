/*
 * Builds a list cell that shows a relation as two rows, with the source above the destination.
 * Each row has a flag image, a formatted name and a formatted zip, and one arrow image spans both
 * rows at the right. Every value comes from a binding against the cell's binding context, so the
 * item object must expose SourceFlag, DestinationFlag, Source, Destination, SourceZip and
 * DestinationZip. The grid sits inside three nested ContentViews, whose paddings and backgrounds
 * draw the card's border, its left strip and the gap around it.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class RelationCellView : ViewCell
    {
        public RelationCellView()
        {
            // The columns are 22 units for the flag, the remaining width for the name, 40 for the
            // zip and 10 for the arrow; the auto rows let each line take the height of its text.
            var mainGrid = new Grid
            {
                ColumnSpacing = 4,
                RowSpacing = 6,
                Padding = 10,
                BackgroundColor = Colors.White,

		        RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },

		        ColumnDefinitions =
                {
		            new ColumnDefinition { Width = new GridLength(22, GridUnitType.Absolute) },
		            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(40, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(10, GridUnitType.Absolute) }
                }
            };

            var sourceFlagImage = new Image { HeightRequest = 22, WidthRequest = 22 };
            sourceFlagImage.SetBinding(Image.SourceProperty, "SourceFlag");
            mainGrid.Add(sourceFlagImage, 0, 0);

            var destinationFlagImage = new Image { HeightRequest = 22, WidthRequest = 22 };
            destinationFlagImage.SetBinding(Image.SourceProperty, "DestinationFlag");
            mainGrid.Add(destinationFlagImage, 0, 1);

            var sourceLabel = new Label { VerticalTextAlignment = TextAlignment.Center, TextColor = Colors.Black, LineBreakMode = LineBreakMode.TailTruncation };
            // The binding targets FormattedText rather than Text, so the bound values are expected
            // to be FormattedString instances; tail truncation keeps a long name inside the star
            // column.
            sourceLabel.SetBinding(Label.FormattedTextProperty, "Source");
            mainGrid.Add(sourceLabel, 1, 0);

            var destinationLabel = new Label { VerticalTextAlignment = TextAlignment.Center, TextColor = Colors.Black, LineBreakMode = LineBreakMode.TailTruncation };
            destinationLabel.SetBinding(Label.FormattedTextProperty, "Destination");
            mainGrid.Add(destinationLabel, 1, 1);

            var sourceZipLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalTextAlignment = TextAlignment.Center, TextColor = Colors.Black, LineBreakMode = LineBreakMode.TailTruncation };
            sourceZipLabel.SetBinding(Label.FormattedTextProperty, "SourceZip");
            mainGrid.Add(sourceZipLabel, 2, 0);

            var destinationZipLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalTextAlignment = TextAlignment.Center, TextColor = Colors.Black, LineBreakMode = LineBreakMode.TailTruncation };
            destinationZipLabel.SetBinding(Label.FormattedTextProperty, "DestinationZip");
            mainGrid.Add(destinationZipLabel, 2, 1);

            var arrowImage = new Image { VerticalOptions = LayoutOptions.Center, HeightRequest = 20, WidthRequest = 20, Aspect = Aspect.AspectFill, Source = "navi_arrow" };
            mainGrid.Add(arrowImage, 3, 0);
            // The span lets a single arrow serve both rows instead of one arrow per row.
            Grid.SetRowSpan(arrowImage, 2);

            // The 1-unit padding on the top, right and bottom lets the Divider background show as
            // a thin border around the white grid; the left side has no padding, so the next
            // layer's colour meets the grid directly there.
            var secondHierarchyContentView = new ContentView()
            {
                BackgroundColor = Colors.Divider,
                Padding = new Thickness(0, 1, 1, 1),
                Content = mainGrid
            };

            // The 5-unit left padding exposes this layer's background as a vertical strip along
            // the card's left edge.
            var spacingContentView = new ContentView()
            {
                Padding = new Thickness(5, 0, 0, 0),
                Content = secondHierarchyContentView,
                BackgroundColor = Colors.HamburgerBackground,
            };

            // The outer padding, 10 left and right and 5 top and bottom, separates neighbouring
            // cards; this layer sets no background of its own.
            var firstHierarchyContentView = new ContentView()
            {
                Padding = new Thickness(10, 5),
                Content = spacingContentView,
            };

            View = firstHierarchyContentView;
        }
    }
}
