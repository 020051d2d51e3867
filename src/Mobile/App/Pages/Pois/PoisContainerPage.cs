/*
 * Lays out the points-of-interest page, with almost every value bound by name to a
 * PoisContainerPageModel. A four-row grid stacks an info banner and a GPS row, both shown while
 * GpsSwitchStateOff is true, above map/list tab buttons and a map-plus-list container, both shown
 * while GpsSwitchStateOn is true. The grid starts hidden. Whenever a matching binding context
 * arrives, the page hands the grid and the two GPS-off layouts to the page model, so their later
 * state is left to that model. A toolbar item opens the filter through ShowFilterCommand.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.Pois;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Pois;

public class PoisContainerPage : TemplatedBasePage
{
    /// <summary>
    /// Created with IsVisible false and never shown by this page, so it stays hidden until the
    /// holder of the reference given out in OnBindingContextChanged changes it.
    /// </summary>
    private readonly Grid _gridContent;
    private readonly StackLayout _yellowLayout;
    private readonly StackLayout _gpsLayout;

    public PoisContainerPage()
    {
        var settingsIconTapItem = new ToolbarItem
        {
            IconImageSource = "poi_filter",
            Order = ToolbarItemOrder.Primary
        };

        settingsIconTapItem.SetBinding(MenuItem.CommandProperty, nameof(PageModels.Pois.PoisContainerPageModel.ShowFilterCommand));

        ToolbarItems.Add(settingsIconTapItem);

        var yellowLine = new ContentView
        {
            HeightRequest = 4,
            BackgroundColor = Colors.Accent
        };

        var infoLabel = new Label
        {
            LineBreakMode = LineBreakMode.WordWrap
        };

        infoLabel.SetBinding(Label.TextProperty, nameof(PageModels.Pois.PoisContainerPageModel.InfoText));

        var yellowLayoutContainer = new Grid
        {
            Padding = 10,
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Colors.LightGoldenrodYellow,
            RowDefinitions =
            {
                new RowDefinition
                {
                    // Auto height lets the single row grow with the word-wrapped InfoText.
                    Height = new GridLength(1, GridUnitType.Auto)
                }
            }
        };

        yellowLayoutContainer.Add(infoLabel, 0, 0);

        _yellowLayout = new StackLayout
        {
            Children =
            {
                yellowLine,
                yellowLayoutContainer
            }
        };

        // Shown only while the page model reports GpsSwitchStateOff; _gpsLayout uses the same
        // binding, so the banner and the GPS row appear and disappear together.
        _yellowLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(PageModels.Pois.PoisContainerPageModel.GpsSwitchStateOff));

        var iconImg = new Image
        {
            WidthRequest = 44,
            HeightRequest = 26
        };

        iconImg.SetBinding(Image.SourceProperty, nameof(PageModels.Pois.PoisContainerPageModel.GpsIcon));

        var gpsLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            FontAttributes = FontAttributes.Bold,
            VerticalOptions = LayoutOptions.Center
        };

        gpsLabel.SetBinding(Label.TextProperty, nameof(PageModels.Pois.PoisContainerPageModel.GpsLabel));

        var switchImg = new Image
        {
            HorizontalOptions = LayoutOptions.End,
            WidthRequest = 44,
            HeightRequest = 26,
            VerticalOptions = LayoutOptions.Center
        };

        switchImg.SetBinding(Image.SourceProperty, nameof(PageModels.Pois.PoisContainerPageModel.SwitchIcon));

        var gpsOnOffLayout = new StackLayout
        {
            Padding = 5,
            Children =
            {
                switchImg
            }
        };

        // The recognizer sits on the padded layout around the switch image, so the 5-unit padding
        // is tappable too and raises IconTappedCommand.
        var switchTapGesture = new TapGestureRecognizer();

        switchTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PageModels.Pois.PoisContainerPageModel.IconTappedCommand));

        gpsOnOffLayout.GestureRecognizers.Add(switchTapGesture);

        var listTopLine = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.Divider
        };

        var layout = new StackLayout
        {
            Padding = 10,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                gpsLabel,
                iconImg,
                gpsOnOffLayout
            }
        };

        _gpsLayout = new StackLayout
        {
            Children =
            {
                layout,
                listTopLine
            }
        };

        _gpsLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(PageModels.Pois.PoisContainerPageModel.GpsSwitchStateOff));

        var mapView = new PoisMapView
        {
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        // A path binding on BindingContext resolves against the inherited page model, so the map
        // view gets PoisMapViewModel as its own context; the list view below does the same with
        // PoisListViewModel.
        mapView.SetBinding(BindingContextProperty, nameof(PageModels.Pois.PoisContainerPageModel.PoisMapViewModel));

        var listView = new PoisListView
        {
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        listView.SetBinding(BindingContextProperty, nameof(PageModels.Pois.PoisContainerPageModel.PoisListViewModel));


        // Each NavigationButton binds its button's command and title and its underline colour to
        // separate page-model properties, one set for the map tab and one for the list tab.
        var mapViewBtn = new NavigationButton();

        mapViewBtn.ButtonImg1.SetBinding(Button.CommandProperty, nameof(PageModels.Pois.PoisContainerPageModel.MapViewContainerCommand));
        mapViewBtn.ButtonImg1.SetBinding(Button.TextProperty, nameof(PageModels.Pois.PoisContainerPageModel.MapViewTitle));
        mapViewBtn.Underline.SetBinding(VisualElement.BackgroundColorProperty, nameof(PageModels.Pois.PoisContainerPageModel.MapViewBtnColor));


        var listViewBtn = new NavigationButton();

        listViewBtn.ButtonImg1.SetBinding(Button.CommandProperty, nameof(PageModels.Pois.PoisContainerPageModel.ListViewContainerCommand));
        listViewBtn.ButtonImg1.SetBinding(Button.TextProperty, nameof(PageModels.Pois.PoisContainerPageModel.ListViewTitle));
        listViewBtn.Underline.SetBinding(VisualElement.BackgroundColorProperty, nameof(PageModels.Pois.PoisContainerPageModel.ListViewBtnColor));


        var btnLayout = new StackLayout
        {
            MinimumHeightRequest = 40,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                mapViewBtn,
                listViewBtn
            }
        };

        // The tab buttons and the map/list container use GpsSwitchStateOn rather than
        // GpsSwitchStateOff.
        btnLayout.SetBinding(StackLayout.IsVisibleProperty, nameof(PageModels.Pois.PoisContainerPageModel.GpsSwitchStateOn));

        // Map and list are stacked vertically, both with FillAndExpand; this page sets no
        // visibility on either one.
        var listContainer = new StackLayout
        {
            Children =
            {
                mapView,
                listView
            }
        };

        listContainer.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModels.Pois.PoisContainerPageModel.GpsSwitchStateOn));

        // Rows hold the banner (auto), the GPS row (auto), the tab bar fixed at 40 to match
        // btnLayout's MinimumHeightRequest, and the map/list container taking the remaining
        // height. The 40 row keeps its height even while btnLayout is hidden.
        _gridContent = new Grid
        {
            IsVisible = false,
            RowDefinitions =
            {
                new RowDefinition
                {
                    Height = GridLength.Auto
                },
                new RowDefinition
                {
                    Height = GridLength.Auto
                },
                new RowDefinition
                {
                    Height = new GridLength(40)
                },
                new RowDefinition
                {
                    Height = GridLength.Star
                }
            }
        };

        // All parts sit in column 0, and the row index places each one in the order of the row
        // definitions.
        _gridContent.Add(_yellowLayout, 0, 0);
        _gridContent.Add(_gpsLayout, 0, 1);
        _gridContent.Add(btnLayout, 0, 2);
        _gridContent.Add(listContainer, 0, 3);

        // The hidden content grid is wrapped in an outer grid, and GetAppSurvey receives the outer
        // one.
        var layoutContainer = new Grid();
        layoutContainer.Add(_gridContent);

        GetAppSurvey(layoutContainer);

        Content = layoutContainer;
    }

    /// <summary>
    /// Runs on every binding-context change, so each new PoisContainerPageModel receives these same
    /// view instances; a context of any other type gets no references.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is PageModels.Pois.PoisContainerPageModel viewModel)
        {
            viewModel.GridContent = _gridContent;
            viewModel.YellowLayout = _yellowLayout;
            viewModel.GpsLayout = _gpsLayout;
        }
    }
}
