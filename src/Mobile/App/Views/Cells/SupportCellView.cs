/*
 * Builds, in code, a tappable card for a support entry. A white three-row grid shows a name
 * between two status images, then an email line and a company line, each bound by property name to
 * the cell's binding context. The grid sits inside nested padded views that draw a thin divider
 * border and a coloured strip on the left. A tap anywhere on the outermost view runs the bound
 * TapCommand.
 */
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Views.Cells;

/// <summary>
/// Support cell view.
/// </summary>
public class SupportCellView : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SupportCellView"/> class.
    /// </summary>
    public SupportCellView()
    {
        // Each row is Auto height, so the card grows to fit its three lines.
        Grid containerGrid = new Grid
        {
            RowSpacing = 5,
            Padding = 10,
            BackgroundColor = Colors.White,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
            }
        };
        
        // Long names are cut off at the end with an ellipsis instead of wrapping.
        Label name = new Label
        {                
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalTextAlignment = TextAlignment.Center,                
            FontSize = 20,
            FontAttributes = FontAttributes.Bold,
            TextColor = Colors.TextPrimary,
            LineBreakMode = LineBreakMode.TailTruncation,
        };
        name.SetBinding(Label.TextProperty, "Name");
        
        Image imgStatus = new Image
        {
            HeightRequest = 14,
            WidthRequest = 14,
        };
        imgStatus.SetBinding(Image.SourceProperty, "Indicator");
        
        // This indicator is twice as wide as the first one and is shown or hidden through
        // Indicator2Visibility.
        Image imgStatus2 = new Image
        {
            HeightRequest = 14,
            WidthRequest = 28,
        };
        imgStatus2.SetBinding(Image.SourceProperty, "Indicator2");
        imgStatus2.SetBinding(Image.IsVisibleProperty, "Indicator2Visibility");
        
        HorizontalStackLayout horizontalStackLayout = new HorizontalStackLayout
        {
            Spacing = 5,
            Children =
            {
                imgStatus,
                name,
                imgStatus2,
            }
        };
        containerGrid.Add(horizontalStackLayout, 0, 0);

        Label emailLabel = new Label
        {
            VerticalTextAlignment = TextAlignment.Center,
            TextColor = Colors.Black,
        };
        emailLabel.SetBinding(Label.TextProperty, "Email");
        containerGrid.Add(emailLabel, 0, 1);
        
        Label companyLabel = new Label
        {
            VerticalTextAlignment = TextAlignment.Center,
            TextColor = Colors.Black,
            FontSize = 14,
        };
        companyLabel.SetBinding(Label.TextProperty, "Company");
        containerGrid.Add(companyLabel, 0, 2);

        // The Divider background shows through this padding as a 1-unit line on the top, right and
        // bottom of the white grid, but not on the left.
        ContentView borderForeground = new ContentView
        {
            BackgroundColor = Colors.Divider,
            Padding = new Thickness(0, 1, 1, 1),
            Content = containerGrid,
        };
        
        ContentView viewAtLeft = new ContentView
        {
            Padding = new Thickness(5, 0, 0, 0),
            Content = borderForeground,  
        };
        // CellColor fills the 5-unit left padding, which forms a coloured strip beside the card.
        viewAtLeft.SetBinding(BackgroundColorProperty, "CellColor");
        
        // Adds an outer margin of 10 on the left and right and 5 on the top and bottom around the
        // card.
        ContentView borderBackground = new ContentView
        {
            Padding = new Thickness(10, 5),
            Content = viewAtLeft,
        };

        Content = borderBackground;
        
        TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "TapCommand");
        // The recognizer is attached to the outermost view, so taps on the margin area also run
        // the command.
        Content.GestureRecognizers.Add(tapGestureRecognizer);
    }
}
