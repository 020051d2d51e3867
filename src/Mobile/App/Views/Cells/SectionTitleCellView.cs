/*
 * Builds a section heading cell: a bold title followed on the same line by a 1-unit divider that
 * fills the remaining width, with padding supplied by the view model.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class SectionTitleCellView : ViewCell
    {
        public SectionTitleCellView()
        {
            var titleLabel = new Label
            {
                FontSize = 19,
                HeightRequest = 25,
                Margin = new Thickness(12, 15, 0, 10),
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.TextLoadsTitle
            };
            // nameof ties the binding path to the view-model property, so renaming that property
            // keeps the binding in step.
            titleLabel.SetBinding(Label.TextProperty, nameof(ViewModels.Cells.SectionTitleCellViewModel.Title));

            // The title starts 15 units down and is 25 units tall, so the 33-unit top margin
            // places the line roughly level with the title text.
            var line = new ContentView
            {
                Margin = new Thickness(0, 33, 10, 16),
                BackgroundColor = Colors.Divider,
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var stackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {titleLabel, line},
                Spacing = 5
            };
            // The view model's Margin is applied as the layout's Padding, so the bound value must
            // be a Thickness.
            stackLayout.SetBinding(Layout.PaddingProperty, nameof(ViewModels.Cells.SectionTitleCellViewModel.Margin));

            View = stackLayout;
        }
    }
}
