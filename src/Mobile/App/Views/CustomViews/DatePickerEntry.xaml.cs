/*
 * Shows a bordered white field with a calendar icon on the right and a Title label whose text and
 * colour bind to Description and TextColor on the inherited binding context.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.CustomViews;

public class DatePickerEntry : ContentView
{
    public Label Title;

	public DatePickerEntry ()
	{
		var grid = new Grid
        {
            BackgroundColor = Colors.Divider,
            Padding = 1,
            ColumnSpacing = 10,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(40)
            }
        };

        // Added first and spanning both columns, this white layer sits under the icon and label,
        // leaving only the grid's 1-unit padding in the Divider colour.
        var background = new Grid();
        background.Add(new ContentView { BackgroundColor = Colors.White }, 0, 0);
        grid.Add(background, 0, 0);
        Grid.SetColumnSpan(background, 2);

        grid.Add(new Image
        {
            VerticalOptions = LayoutOptions.Center,
            Source = "form_input_calendar",
            Margin = 5
        }, 1, 0);

        Title = new Label
        {
            Margin = new Thickness(10, 0),
            VerticalOptions = LayoutOptions.Center
        };
        Title.SetBinding(Label.TextProperty, "Description");
        Title.SetBinding(Label.TextColorProperty, "TextColor");
        grid.Add(Title, 0, 0);

        Content = grid;
    }
}
