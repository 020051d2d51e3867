#if ANDROID
using Google.Android.Material.Behavior;
#endif
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Pages;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Mobile.App.Views.Cells;
using Newtonsoft.Json;
using Image = Microsoft.Maui.Controls.Image;
using ContentView = Microsoft.Maui.Controls.ContentView;
using DLToolkit.Maui.Controls.FlowListView;

namespace GalroVex.Mobile.App.Pages.Loads;

public partial class DashboardPage : TemplatedBasePage
{
    /// <summary>
    /// Dashboard layout from top to bottom: optional banner, a two-column tile grid, and a help
    /// link.
    /// </summary>
    public DashboardPage()
    {
        var settingsMenu = new ToolbarItem
        {
            IconImageSource = "header_settings",
            Order = ToolbarItemOrder.Primary
        };
        settingsMenu.SetBinding(MenuItem.CommandProperty, "SettingsCommand");
        ToolbarItems.Add(settingsMenu);

        var ltAppBanner = new LtAppBanner();
        ltAppBanner.SetBinding(IsVisibleProperty, "IsVisibleLtNowBanner");

        // FlowColumnCount 2 with RowHeight set to half the screen width makes the tiles roughly
        // square, e.g. a width of 411 gives a row height of Math.Round(205.5) = 206, which is
        // banker's rounding.
        var listView = new FlowListView
        {
            BackgroundColor = Helpers.Colors.BackgroundDark,
            FlowColumnCount = 2,
            SeparatorVisibility = SeparatorVisibility.None,
            FlowColumnExpand = FlowColumnExpand.None,
            Header = new Label { HeightRequest = 5 },
            FlowColumnTemplate = new DataTemplate(typeof(DashboardCellView)),
            Footer = null,
            HasUnevenRows = false,
            RowHeight = (int)Math.Round(App.ScreenSize.Width / 2),
        };
        listView.SetBinding(FlowListView.FlowItemsSourceProperty, "Items");
        // LastTappedItem and ItemTappedCommand are bound separately; both come from the binding
        // context.
        listView.SetBinding(FlowListView.FlowLastTappedItemProperty, "LastTappedItem");
        listView.SetBinding(FlowListView.FlowItemTappedCommandProperty, "ItemTappedCommand");

        var helpImage = new Image { Source = "help_and_support", VerticalOptions = LayoutOptions.Center, HeightRequest = 18, WidthRequest = 18, Aspect = Aspect.AspectFill };
        var helpLabel = new Label
        {
            TextColor = Colors.HamburgerBackground,
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            VerticalOptions = LayoutOptions.Center
        };
        helpLabel.SetBinding(Label.TextProperty, "LablelHelpSupportText");
        var helpSuppotLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 5,
            Margin = 15,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Children =
            {
                helpImage,
                helpLabel
            }
        };
        var helpTapGestureRecognizer = new TapGestureRecognizer();
        helpTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "HelpSupportCommand");
        helpSuppotLayout.GestureRecognizers.Add(helpTapGestureRecognizer);


        // Banner and help rows are Auto, so a hidden banner takes no space and the list fills the
        // star row.
        var gridMain = new Grid { RowSpacing = 0 };
        gridMain.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        gridMain.Add(ltAppBanner, 0, 0);
        gridMain.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        gridMain.Add(listView, 0, 1);
        gridMain.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        gridMain.Add(helpSuppotLayout, 0, 2);

        // Extra outer grid so GetAppSurvey can add content over gridMain rather than inside its
        // rows.
        var mainGrid = new Grid();
        mainGrid.Add(gridMain);
        GetAppSurvey(mainGrid);

        Content = mainGrid;
    }
}
