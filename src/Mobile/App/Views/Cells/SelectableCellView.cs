/*
 * Builds a selectable list row: an icon, a title and a check mark that appears when the item is
 * selected, all on a white grid laid over a divider-coloured background. The grid's margin comes
 * from the view model. Whatever margin it gets reveals the outer background as a border or gap
 * around the row.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class SelectableCellView : ViewCell
    {
        public SelectableCellView()
        {
            var maingrid = new Grid
            {
                BackgroundColor = Colors.White,
                Padding = 10,
                ColumnSpacing = 10,
		        RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },

		        ColumnDefinitions =
                {
		            new ColumnDefinition { Width = new GridLength(24, GridUnitType.Absolute) },
		            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) }
                  }
            };
            // The Divider-coloured ContentView wraps this grid, so a margin of 0 shows no border,
            // while a bottom margin of 1 shows a 1-unit line under the row.
            maingrid.SetBinding(View.MarginProperty, nameof(ViewModels.Cells.SelectableCellViewModel.Margin));

            var leftIcon = new Image { VerticalOptions = LayoutOptions.Center, HeightRequest = 24, WidthRequest = 24, Aspect = Aspect.Fill };
            leftIcon.SetBinding(Image.SourceProperty, nameof(ViewModels.Cells.SelectableCellViewModel.PrimaryIcon));
            maingrid.Add(leftIcon, 0, 0);

            var checkIcon = new Image { VerticalOptions = LayoutOptions.Center, HeightRequest = 20, WidthRequest = 20, Aspect = Aspect.Fill, Source = "navi_check" };
            // The check column keeps its fixed 20-unit width even when the icon is hidden, so the
            // title does not shift when the selection changes.
            checkIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(ViewModels.Cells.SelectableCellViewModel.Selected));
            maingrid.Add(checkIcon, 2, 0);

            var label = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
            label.SetBinding(Label.TextProperty, nameof(ViewModels.Cells.SelectableCellViewModel.Title));
            // The Bold set above holds only until this binding supplies a value; after that, the
            // view model's FontAttributes decides the weight.
            label.SetBinding(Label.FontAttributesProperty, nameof(ViewModels.Cells.SelectableCellViewModel.FontAttributes));
            maingrid.Add(label, 1, 0);

            var mainContentView = new ContentView()
            {
                BackgroundColor = Colors.Divider,
                Content = maingrid,
            };


            View = mainContentView;
        }
    }
}
