/*
 * Builds a list cell holding one ClearableEntry whose text, placeholder, colors, keyboard and
 * enabled state all come from bindings on the cell's context, with a thin border drawn by the grid
 * around it.
 */
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class EntryCellView : ViewCell
    {
        public EntryCellView ()
        {
            var entry = new ClearableEntry
            {
                HeightRequest = 40
            };

            entry.SetBinding(ClearableEntry.TextProperty, "Title");
            entry.SetBinding(ClearableEntry.PlaceholderProperty, "Placeholder");
            entry.SetBinding(ClearableEntry.PlaceholderColorProperty, "PlaceholderColor");
            entry.SetBinding(ClearableEntry.TextColorProperty, "TextColor");
            entry.SetBinding(ClearableEntry.KeyboardProperty, "Keyboard");
            // IsEnabled follows the context's Enabled property, letting each item switch its field
            // off.
            entry.SetBinding(ClearableEntry.IsEnabledProperty, "Enabled");


            // The Divider background shows through the 1-unit padding as a border around the
            // entry, and the single star row and column let the entry fill the rest.
            var grid = new Grid
            {
                Margin = new Thickness(10,3,10,3),
                BackgroundColor = Colors.Divider,
                Padding = new Thickness(1),
                ColumnSpacing = 1,
                RowDefinitions =
                {
                    new RowDefinition 
                    {
                        Height = new GridLength (1, GridUnitType.Star)
                    }
                },
                ColumnDefinitions = 
                {
                    new ColumnDefinition 
                    {
                        Width = new GridLength (1, GridUnitType.Star) 
                    }
                },
                Children = { entry }
            };


            View = grid;
        }
    }
}
