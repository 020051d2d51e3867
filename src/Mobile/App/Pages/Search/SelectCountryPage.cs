/*
 * Builds a country-selection screen in code: a search row with a clear icon above a list, with
 * each state and action bound by name to SelectCountryPageModel. The toolbar item toggles the
 * search row through the page model's command, the entry's text feeds SearchPhrase, and list taps
 * go to ItemTappedCommand. The page keeps the entry in a field and hands it to the page model
 * whenever a SelectCountryPageModel becomes the binding context, so the page model and the clear
 * icon act on the same control.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Search;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Pages.Search;

public class SelectCountryPage : TemplatedBasePage
{
    /// <summary>
    /// Created once in the constructor, so it already exists when a binding context arrives and can
    /// be handed over in OnBindingContextChanged.
    /// </summary>
    private readonly SearchEntry _search;

    public SelectCountryPage()
    {
        var toolbarItem = new ToolbarItem
        {
            IconImageSource = "header_search",
            Order = ToolbarItemOrder.Primary,
        };

        toolbarItem.SetBinding(MenuItem.TextProperty,
                   nameof(SelectCountryPageModel.ToolbarItemText));

        toolbarItem.SetBinding(MenuItem.CommandProperty,
                       nameof(SelectCountryPageModel.ToggleSearchCommand));

        ToolbarItems.Add(toolbarItem);

        _search = new SearchEntry()
        {
            BackgroundColor = Colors.White
        };

        _search.SetBinding(Entry.TextProperty, nameof(SelectCountryPageModel.SearchPhrase));
        _search.SetBinding(Entry.PlaceholderProperty, nameof(SelectCountryPageModel.SearchPhrasePlaceholder));

        var gridSearch = new Grid
        {
            BackgroundColor = Colors.Primary,
            Padding = new Thickness(10, 0, 10, 10),
        };

        var pin1 = new Image
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            HeightRequest = 11,
            WidthRequest = 11,
            Aspect = Aspect.AspectFit,
            Source = "header_formdelete"
        };

        var pin1Tap = new TapGestureRecognizer();
        pin1Tap.Tapped += Pin1Tap_Tapped;
        pin1.GestureRecognizers.Add(pin1Tap);

        gridSearch.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) });
        gridSearch.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        gridSearch.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });

        // Grid.Add takes (left, right, top, bottom): the entry spans columns 0 to 2 and so fills
        // the full width, while pin1 sits in column 1 and overlays the entry's right 32 units in
        // the same 40-unit row.
        gridSearch.Add(_search, 0, 2, 0, 1);
        gridSearch.Add(pin1, 1, 2, 0, 1);

        gridSearch.SetBinding(IsVisibleProperty, nameof(SelectCountryPageModel.SearchIsVisible));

        var list = new FixedListView()
        {
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = true,
            BackgroundColor = Colors.BackgroundDark,
        };

        list.SetBinding(ListView.ItemsSourceProperty,
                        nameof(SelectCountryPageModel.ListItems));

        list.SetBinding(ItemTapped.CommandProperty,
                        nameof(SelectCountryPageModel.ItemTappedCommand));

        list.SetBinding(IsVisibleProperty, nameof(SelectCountryPageModel.ListResultsVisible));

        // Clears the selection right after it is made so a row never stays highlighted; clearing
        // raises ItemSelected again with null, and the null check ends that second call.
        list.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
                return;
            ((FixedListView)sender).SelectedItem = null;
        };

        list.SetBinding(IsVisibleProperty, nameof(SelectCountryPageModel.NoSearchResultsMsgNotShown));

        var boxLine = new BoxView
        {
            HeightRequest = 4,
            BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#4699CE"),
        };


        var stackLayout = new StackLayout
        {
            BackgroundColor = Colors.BackgroundDark,
            Spacing = 0,
            Children = { gridSearch, boxLine, list }
        };

        Content = stackLayout;
    }

    /// <summary>
    /// Empties the search text, which flows back to SearchPhrase through the two-way Entry binding,
    /// and returns focus to the entry.
    /// </summary>
    private void Pin1Tap_Tapped(object sender, EventArgs e)
    {
        _search.Text = string.Empty;
        _search.Focus();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is SelectCountryPageModel viewModel)
        {
            viewModel.SearchEntry = _search;
        }
    }
}
