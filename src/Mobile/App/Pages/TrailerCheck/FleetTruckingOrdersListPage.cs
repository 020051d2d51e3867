/*
 * Builds a trucking-orders screen in code: three day tabs (yesterday, today, tomorrow), a bound
 * heading, a pull-to-refresh list of orders, and a general-review section with a label and an
 * arrow link. Nearly everything is bound to FleetTruckingOrdersListPageModel, including tab
 * colours, list visibility and refresh state, so the model drives which day looks selected. The
 * whole layout is built hidden. Once the binding context is set, the page hands that layout object
 * to the model through its Content property, and this class never makes the layout visible itself.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.TrailerCheck;
using GalroVex.Mobile.App.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.TrailerCheck;

public class FleetTruckingOrdersListPage : TemplatedBasePage
{
    /// <summary>
    /// Kept as a field so OnBindingContextChanged can pass this exact layout instance to the page
    /// model.
    /// </summary>
    private readonly StackLayout _content;

    public FleetTruckingOrdersListPage()
    {
        var pageHeader = new Label
        {
            FontSize = 18,
            FontAttributes = FontAttributes.Bold,
            TextColor = Colors.GuidedTourDescriptionText
        };
        pageHeader.SetBinding(Label.TextProperty, nameof(FleetTruckingOrdersListPageModel.CurrentOrdersLabelText));

        var hdr = new StackLayout { Padding = new Thickness(10, 5, 10, 5), Children = { pageHeader } };

        var topDivider = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.Divider
        };

        // RecycleElementAndDataTemplate reuses cells per template as rows scroll. HasUnevenRows
        // lets templates chosen by the selector have different heights.
        var ordersListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            IsPullToRefreshEnabled = true,
            BackgroundColor = Colors.BackgroundDark,
        };
        ordersListView.SetBinding(ListView.ItemsSourceProperty, nameof(FleetTruckingOrdersListPageModel.ItemsList));
        // The tap command is bound through ItemTapped's attached CommandProperty, not through a
        // handler on the ListView's own event.
        ordersListView.SetBinding(ItemTapped.CommandProperty, nameof(FleetTruckingOrdersListPageModel.ItemTappedCommand));
        ordersListView.SetBinding(ListView.RefreshCommandProperty, nameof(FleetTruckingOrdersListPageModel.RefreshCommand));
        ordersListView.SetBinding(ListView.IsRefreshingProperty, nameof(FleetTruckingOrdersListPageModel.IsRefreshing));
        ordersListView.SetBinding(IsVisibleProperty, nameof(FleetTruckingOrdersListPageModel.IsListVisible));

        // Clearing the selection after each pick leaves no row highlighted and lets the same row
        // be chosen again.
        ordersListView.ItemSelected += (sender, e) =>
        {
            // Setting SelectedItem to null raises ItemSelected again with a null item. This early
            // return stops that second call from looping.
            if (e.SelectedItem == null) return;
            ((ListView) sender).SelectedItem = null;
        };

        // Each tab binds four things: its command, its label text, its underline colour and its
        // text colour. The model marks the active day by changing the two colours.
        var yesterdayNavBtn = new NavigationButton2();
        yesterdayNavBtn.ButtonImg1.SetBinding(Button.CommandProperty, nameof(FleetTruckingOrdersListPageModel.YesterdayCommand));
        yesterdayNavBtn.Number.SetBinding(Label.TextProperty, nameof(FleetTruckingOrdersListPageModel.YesterdayText));
        yesterdayNavBtn.Underline.SetBinding(BackgroundColorProperty, nameof(FleetTruckingOrdersListPageModel.YesterdayButtonColor));
        yesterdayNavBtn.ButtonImg1.SetBinding(Button.TextColorProperty, nameof(FleetTruckingOrdersListPageModel.YesterdayTabColor));

        var todayNavBtn = new NavigationButton2();
        todayNavBtn.ButtonImg1.SetBinding(Button.CommandProperty, nameof(FleetTruckingOrdersListPageModel.TodayCommand));
        todayNavBtn.Number.SetBinding(Label.TextProperty, nameof(FleetTruckingOrdersListPageModel.TodayText));
        todayNavBtn.Underline.SetBinding(BackgroundColorProperty, nameof(FleetTruckingOrdersListPageModel.TodayButtonColor));
        todayNavBtn.ButtonImg1.SetBinding(Button.TextColorProperty, nameof(FleetTruckingOrdersListPageModel.TodayTabColor));

        var tomorrowAvBtn = new NavigationButton2();
        tomorrowAvBtn.ButtonImg1.SetBinding(Button.CommandProperty, nameof(FleetTruckingOrdersListPageModel.TomorrowCommand));
        tomorrowAvBtn.Number.SetBinding(Label.TextProperty, nameof(FleetTruckingOrdersListPageModel.TomorrowText));
        tomorrowAvBtn.Underline.SetBinding(BackgroundColorProperty, nameof(FleetTruckingOrdersListPageModel.TomorrowButtonColor));
        tomorrowAvBtn.ButtonImg1.SetBinding(Button.TextColorProperty, nameof(FleetTruckingOrdersListPageModel.TomorrowTabColor));

        var generalReviewLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
        };
        generalReviewLabel.SetBinding(Label.TextProperty, nameof(FleetTruckingOrdersListPageModel.GeneralReviewLabelText));
        // The label's margin is bound as well, so the model controls how far the review text sits
        // from the list.
        generalReviewLabel.SetBinding(Microsoft.Maui.Controls.View.MarginProperty, nameof(FleetTruckingOrdersListPageModel.GeneralReviewLabelMargin));

        var bottomDivider = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.Divider
        };
        // Shares the list's visibility binding, so the divider disappears together with the list
        // instead of leaving a stray line.
        bottomDivider.SetBinding(IsVisibleProperty, nameof(FleetTruckingOrdersListPageModel.IsListVisible));

        var grToLabelBtn = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center,
            TextColor = Colors.Primary,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        grToLabelBtn.SetBinding(Label.TextProperty, nameof(FleetTruckingOrdersListPageModel.GeneralReviewButtonTitle));
        
        var grToLabelBtnIcon = new Image
        {
            Source = "navi_arrow_blue",
            HeightRequest= 22,
            WidthRequest = 22,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
        };

        // The text takes the star column. The 22-unit arrow sits in a fixed 25-unit column, so it
        // stays at the right edge for any text length.
        var grToLabelGrid = new Grid
        {
            ColumnSpacing = 0,
            Padding =new Thickness(10,10,10,15),
            RowDefinitions =
            {
                new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)}
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(25) }
            }
        };

        grToLabelGrid.Add(grToLabelBtn, 0, 0);
        grToLabelGrid.Add(grToLabelBtnIcon, 1, 0);
        
        
        var generalReview = new StackLayout
        {
            Spacing = 0,
            Children =
            {
                generalReviewLabel,
                grToLabelGrid,
            }
        };

        var tn = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Children = { yesterdayNavBtn, todayNavBtn, tomorrowAvBtn}
        };

        // Order from top to bottom: tabs, heading, divider, list, divider, review section.
        // IsVisible starts false, and nothing in this class sets it to true.
        _content = new StackLayout
        {
            BackgroundColor = Colors.BackgroundDark,
            Spacing = 0,
            Children =
            {
                tn,
                hdr,
                topDivider,
                ordersListView,
                bottomDivider,
                generalReview
            },
            IsVisible = false,
            
        };

        Content = _content;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // The pattern match skips a null context or one of another type, so the layout is only
        // handed to a FleetTruckingOrdersListPageModel.
        if (BindingContext is FleetTruckingOrdersListPageModel fleetTruckingOrdersListPageModel)
        {
            fleetTruckingOrdersListPageModel.Content = _content;
        }
    }
}
