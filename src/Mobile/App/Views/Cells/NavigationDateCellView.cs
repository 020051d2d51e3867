/*
 * Builds a list cell that shows a bound description beside a calendar icon inside a thin framed
 * box. A bordered frame spans both columns of a one-row grid. The icon and label are added after
 * it, so they sit on top of it. The label's text and colour come from the binding context's
 * Description and TextColor.
 */
using FreshMvvm;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Services;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class NavigationDateCellView : ViewCell
    {
        public NavigationDateCellView()
        {
            var grid = new Grid
            {
                Padding = new Thickness(10, 3),
                ColumnSpacing = 10
            };

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            // The star column holds the label, and the fixed 40-unit column fits the calendar
            // icon.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            // The frame is a divider-coloured grid whose 1-unit padding leaves a thin border
            // around a white content view that is 40 units tall.
            grid.Add(new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = new Thickness(1),
                ColumnSpacing = 1,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(40) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                },
                Children =
                {
                    new ContentView
                    {
                        BackgroundColor = Colors.White
                    }
                }
            },0,0);
            // Children[0] is the frame only because it is added first. Spanning it across both
            // columns puts it behind the icon as well.
            Grid.SetColumnSpan((Grid)grid.Children[0], 2);
            grid.Add(new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = "form_input_calendar"
            },1,0);
            grid.Add(new Label
            {
                Margin = new Thickness(10, 0),
                VerticalOptions = LayoutOptions.Center
            }.Bind(Label.TextProperty, "Description")
             .Bind(Label.TextColorProperty, "TextColor"),0,0
            );


            View = grid;
        }
    }
}
