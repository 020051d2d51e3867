/*
 * Builds one row of a fleet trucking order list in code. The row shows a bold date and a status
 * side by side, the trailer plate beneath them, and an arrow image at the right. All text comes
 * from bindings to Date, Status and TrailerPlate on the row's binding context, so the cell keeps
 * no state of its own. The grid sits inside a white view, which sits inside a divider-coloured
 * view with 1-unit padding. An outer padded view becomes the cell's View.
 */
namespace GalroVex.Mobile.App.Views.LoadDetails.LoadDetailsInfo.Cells
{
    public class FleetTruckingOrdersListCellView : ViewCell
    {
        public FleetTruckingOrdersListCellView()
        {
            // The first column takes whatever width is left for the text, and the second is a
            // fixed 10-unit column that holds the arrow image.
            Grid MainGrid = new Grid()
            {
                Margin = 10,
                ColumnSpacing = 5,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star)}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition{Width = new GridLength(10, GridUnitType.Absolute)}
                }
            };

            Label DateLabel = new Label()
            {
                TextColor = Helpers.Colors.Black,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center
            };

            DateLabel.SetBinding(Label.TextProperty, "Date");

            // Tail truncation keeps a long status on one line so it cannot push the trailer plate
            // down.
            Label StatusLabel = new Label()
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Helpers.Colors.HamburgerBackground,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            StatusLabel.SetBinding(Label.TextProperty, "Status");

            // The date gets a fixed 100-unit column, so the status starts at the same horizontal
            // position in every row whatever the date text's width.
            Grid DateStatusGrid = new Grid()
            {
                ColumnSpacing = 5,

                RowDefinitions =
                {
                   new RowDefinition{Height = new GridLength(1, GridUnitType.Star)}
                },

                ColumnDefinitions =
                {
                    new ColumnDefinition{Width = new GridLength(100, GridUnitType.Absolute)},
                    new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)}
                }
            };

            DateStatusGrid.Add(DateLabel, 0, 0);
            DateStatusGrid.Add(StatusLabel, 1, 0);

            Label TrailerPlateLabel = new Label()
            {
                FontSize = 17,
                FontAttributes = FontAttributes.Bold,
                TextColor = Helpers.Colors.Primary,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            TrailerPlateLabel.SetBinding(Label.TextProperty, "TrailerPlate");

            // The date and status row is stacked above the plate, with 5 units between them.
            StackLayout TextInfoStackLayout = new StackLayout()
            {
                Spacing = 5,

                Children ={
                    DateStatusGrid,
                    TrailerPlateLabel
                    }
            };

            MainGrid.Add(TextInfoStackLayout, 0, 0);

            Image NextArrowImage = new Image()
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill,
                Source = "navi_arrow_blue"
            };

            MainGrid.Add(NextArrowImage, 1, 0);

            ContentView MainContentView = new ContentView()
            {
                BackgroundColor = Helpers.Colors.White,
                Content = MainGrid,
            };

            // The divider colour shows only through the 1-unit padding around the white inner
            // view, which draws a thin border around the card.
            ContentView MarginContentView = new ContentView()
            {
                BackgroundColor = Helpers.Colors.Divider,
                Padding = new Thickness(1, 1),
                Content = MainContentView
            };

            // Thickness(10, 5) gives 10 units left and right and 5 top and bottom, so two adjacent
            // cards end up 10 units apart vertically.
            View = new ContentView()
            {
                Padding = new Thickness(10, 5),
                Content = MarginContentView
            };
        }
    }
}
