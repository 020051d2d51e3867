/*
 * Builds a trailer document page: an empty-result label, a pull-to-refresh list of document cells
 * and an info note, stacked in one container that starts hidden. Everything shown is bound by name
 * to TrailerDocumentsPageModel; IsVisibleList drives both the list and the note, while the label
 * has its own flag. The page hands the stack to the page model when it becomes the binding
 * context, so revealing the content is left to the page model.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.Views.Cells;

namespace GalroVex.Mobile.App.Pages.Transports.Trailercheck;

public class TrailerDocumentsPage : TemplatedBasePage
{
    /// <summary>
    /// Created with IsVisible false; nothing in this page makes it visible, so the page stays blank
    /// until code holding the reference handed over in OnBindingContextChanged shows it.
    /// </summary>
    private readonly StackLayout _content;

    public TrailerDocumentsPage()
    {
        // Element and template recycling with a single fixed cell template, and a fixed 70-unit
        // RowHeight because HasUnevenRows is false.
        var listView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            RowHeight = 70,
            BackgroundColor = Colors.BackgroundDark,
            HasUnevenRows = false,
            ItemTemplate = new DataTemplate(typeof(NavigationFleetDocumentCellView)),
            IsPullToRefreshEnabled = true,
        };
        listView.SetBinding(ListView.ItemsSourceProperty,
                            nameof(TrailerDocumentsPageModel.ListItems));
        listView.SetBinding(ItemTapped.CommandProperty,
                            nameof(TrailerDocumentsPageModel.ItemTappedCommand));
        // A pull calls RefreshCommand and sets IsRefreshing; the spinner stays until the page
        // model sets IsRefreshing back to false.
        listView.SetBinding(ListView.RefreshCommandProperty,
                            nameof(TrailerDocumentsPageModel.RefreshCommand));
        listView.SetBinding(ListView.IsRefreshingProperty,
                            nameof(TrailerDocumentsPageModel.IsRefreshing));
        listView.SetBinding(IsVisibleProperty,
                            nameof(TrailerDocumentsPageModel.IsVisibleList));

        listView.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null) return;
            ((ListView)sender).SelectedItem = null;
        };

        var sorryNoSearchResultsLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            FontAttributes = FontAttributes.Bold
        };
        sorryNoSearchResultsLabel.SetBinding(Label.TextProperty,
                                          nameof(TrailerDocumentsPageModel.SorryNoSearchResultsLabelText));
        sorryNoSearchResultsLabel.SetBinding(IsVisibleProperty,
                                          nameof(TrailerDocumentsPageModel.IsVisibleSorryNoSearchResultsLabel));

        var noteInfo = new Image
        {
            Source = "navi_info",
            HeightRequest = 20,
            WidthRequest = 20,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(0, 5),
        };

        var labelNote = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
        };

        labelNote.SetBinding(Label.FormattedTextProperty,
            nameof(TrailerDocumentsPageModel.NoteLabelFormattedText));

        // Column 0 is 30 units wide to hold the 20-unit icon, column 1 takes the remaining width
        // for the note text, and the Auto row grows with the note's height.
        var viewNoteDocs = new Grid
        {
            Padding = new Thickness(5, 5, 10, 25),
            ColumnSpacing = 5,
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(1, GridUnitType.Auto)}
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
            }
        };

        viewNoteDocs.SetBinding(View.MarginProperty,
                                 nameof(TrailerDocumentsPageModel.NoteGridMargin));
        viewNoteDocs.SetBinding(IsVisibleProperty,
                                 nameof(TrailerDocumentsPageModel.IsVisibleList));
        viewNoteDocs.Add(noteInfo, 0, 0);
        viewNoteDocs.Add(labelNote, 1, 0);

        _content = new StackLayout()
        {
            Spacing = 0,
            Children = { sorryNoSearchResultsLabel, listView, viewNoteDocs },
            BackgroundColor = Colors.MenuBackground,
            IsVisible = false
        };

        var gridMain = new Grid();
        gridMain.Add(_content);

        // The wrapper grid is passed to the base page's GetAppSurvey before it becomes the page
        // content.
        GetAppSurvey(gridMain);

        Content = gridMain;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is TrailerDocumentsPageModel viewModel)
        {
            viewModel.Content = _content;
        }
    }
}
