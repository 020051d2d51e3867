/*
 * Builds a fixed-height list cell for a partner entry: a white three-row grid with a building
 * image down the left, three bound text lines in the middle, and a check mark on the right that
 * appears when the item is marked selected. The grid sits inside a ContentView painted in the
 * divider color. Whatever Margin the item supplies therefore shows that color around the white
 * card and acts as the separator between rows.
 */
namespace GalroVex.Mobile.App.Views.Cells;
public class PartnerNumberCellView : ViewCell {
    public PartnerNumberCellView() {
        var background = new Grid {
            HeightRequest = 96,
            BackgroundColor = Helpers.Colors.White,
            Padding = new Thickness(10, 12),
            ColumnSpacing = 8,
        };

        // Margin comes from the item; any nonzero value exposes the divider-colored ContentView
        // behind the grid.
        background.SetBinding(View.MarginProperty, "Margin");

        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });
        // The star column takes the width left over. For example, on a 375-wide cell with zero
        // margin, 375 - 20 padding - 45 - 32 - 16 spacing leaves 262 for the text.
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });

        var defaultImage = new Image {
            VerticalOptions = LayoutOptions.Center,
            Source = "navi_check",
        };

        // Selected is expected to be a bool on the item; when it is false the check image is
        // hidden and the right column stays empty.
        defaultImage.SetBinding(VisualElement.IsVisibleProperty, "Selected");

        var listImage = new Image {
            Margin = new Thickness(10, 0),
            VerticalOptions = LayoutOptions.StartAndExpand,
            Source = "navi_building",
        };

        // Grid.Add takes the column and then the row, so this puts the image in column 0, and the
        // next line spans it over all three rows.
        background.Add(listImage, 0, 0);
        background.SetRowSpan(listImage, 3);
        background.Add(defaultImage, 2, 0);

        var title = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };

        title.SetBinding(Label.TextProperty, "Title");
        background.Add(title, 1, 0);

        var address1 = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };

        address1.SetBinding(Label.TextProperty, "Address1");
        background.Add(address1, 1, 1);

        var addressDetails = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };

        addressDetails.SetBinding(Label.TextProperty, "Address2");
        background.Add(addressDetails, 1, 2);

        View = new ContentView
        {
            BackgroundColor = Helpers.Colors.Divider,
            Content = background,
        };
    }
}
