/*
 * Builds a list cell for a single point of interest: a white three-row grid shows the bound icon
 * on the left, the bold name and two address lines in the middle, and the air distance beside an
 * arrow in the top right. All text and the icon come from the item's properties, while the arrow
 * image is fixed. The grid sits in a divider-colored ContentView with a 1-unit bottom margin, so
 * the item's Margin value controls how much divider color shows around the white area.
 */
namespace GalroVex.Mobile.App.Views.Cells;
public class PoisCellView : ViewCell
{
    public PoisCellView()
    {
        var background = new Grid {
            BackgroundColor = Helpers.Colors.White,
            Padding = new Thickness(5, 10, 5, 10),
        };

        background.SetBinding(View.MarginProperty, "Margin");

        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        // The middle column gets whatever width is left after the 40-unit icon column, the 80-unit
        // distance column and the 5-unit side paddings.
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

        var listImage = new Image {
            Margin = new Thickness(0, 2, 0, 0),
            WidthRequest = 26,
            HeightRequest = 26,
            VerticalOptions = LayoutOptions.Start,
        };

        listImage.SetBinding(Image.SourceProperty, "Icon");
        background.Add(listImage, 0, 0);
        // Start alignment plus the 2-unit top margin line the icon up with the name row while it
        // spans all three rows.
        background.SetRowSpan(listImage, 3);

        var title = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            FontAttributes = FontAttributes.Bold,
        };

        title.SetBinding(Label.TextProperty, "Name");
        background.Add(title, 1, 0);

        var address = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };

        address.SetBinding(Label.TextProperty, "Address");
        background.Add(address, 1, 1);

        var addressDetails = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };

        addressDetails.SetBinding(Label.TextProperty, "AddressDetails");
        background.Add(addressDetails, 1, 2);

        var airDistance = new Label {
            FontSize = 12,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
        };

        airDistance.SetBinding(Label.TextProperty, "AirDistance");

        var next = new Image {
            HeightRequest = 20,
            WidthRequest = 20,
            Aspect = Aspect.AspectFill,
            Source = "navi_arrow",
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
        };

        // Of the 80-unit column, 10 go to the left padding and 20 to the arrow, and the size-12
        // distance text gets what remains after the layout's spacing.
        var layout = new StackLayout {
            Padding = new Thickness(10, 0, 0, 0),
            Orientation = StackOrientation.Horizontal,
            Children = { airDistance, next },
            HorizontalOptions = LayoutOptions.End
        };

        // Only row 0 holds the distance and the arrow; the address lines in rows 1 and 2 stay
        // within the middle column, leaving the right side empty below the first row.
        background.Add(layout, 2, 0);

        View = new ContentView() {
            BackgroundColor = Helpers.Colors.Divider,
            Content = background,
            Margin = new Thickness(0, 0, 0, 1),
        };
    }
}
