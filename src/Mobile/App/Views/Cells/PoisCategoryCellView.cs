/*
 * Builds a list cell for a point-of-interest category: a one-row white grid holds the category
 * icon, the bold name and a tappable switch image, and both the switch's picture and its command
 * come from the bound item. Tapping the switch area runs the item's ItemCommand. The cell keeps no
 * state of its own, so the picture only changes when the item's SwitchStateIcon value changes. The
 * grid is stacked between two divider lines, and the lower line is shown only for the last item.
 */
namespace GalroVex.Mobile.App.Views.Cells;
public class PoisCategoryCellView : ViewCell
{
    public PoisCategoryCellView()
    {
        var background = new Grid {
            BackgroundColor = Helpers.Colors.White,
            Padding = 5,
        };

        background.SetBinding(View.MarginProperty, "Margin");

        background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        background.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

        var icon = new Image {
            WidthRequest = 26,
            HeightRequest = 26,
            VerticalOptions = LayoutOptions.Center,
        };

        icon.SetBinding(Image.SourceProperty, "Icon");
        background.Add(icon, 0, 0);

        // Tail truncation keeps a long name on one line inside the star column instead of
        // overflowing the 40-unit row.
        var label = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            FontAttributes = FontAttributes.Bold,
            LineBreakMode = LineBreakMode.TailTruncation
        };

        label.SetBinding(Label.TextProperty, "Name");
        background.Add(label, 1, 0);

        var swicthState = new Image {
            WidthRequest = 44,
            HeightRequest = 26,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
        };

        swicthState.SetBinding(Image.SourceProperty, "SwitchStateIcon");

        // The 5-unit padding around the 44-wide image makes the tap target 54 wide, which still
        // fits within the 60-unit column.
        var switchStateLayout = new StackLayout {
            Padding = 5,
            Children = { swicthState }
        };

        var switchStateTapGesture = new TapGestureRecognizer();
        // No CommandParameter is bound, so the command runs without a parameter and must already
        // know which item it belongs to.
        switchStateTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ItemCommand");
        switchStateLayout.GestureRecognizers.Add(switchStateTapGesture);
        background.Add(switchStateLayout, 2, 0);

        var separatorTop = new BoxView()
        {
            HeightRequest = 1,
            BackgroundColor = Helpers.Colors.Divider
        };

        var separatorBottom = new BoxView()
        {
            HeightRequest = 1,
            BackgroundColor = Helpers.Colors.Divider
        };

        // Every cell draws its top line, so adding a bottom line only on the last item closes the
        // list without doubling the line between neighbors.
        separatorBottom.SetBinding(VisualElement.IsVisibleProperty, "IsLastInSequence");

        var main = new StackLayout {
            Spacing = 0,
            Children = { separatorTop, background, separatorBottom }
        };

        View = new ContentView() { Content = main };
    }
}
