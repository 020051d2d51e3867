/*
 * Lists countries for picking one and returns the picked ISO code to the previous page.
 * InitializeUi loads all countries and the last used ones into arrays. FillList rebuilds ListItems
 * from those arrays whenever the search phrase changes, either as two sections or as one result
 * section. Tapping a country cell runs SelectCountry, which records the country as last used and
 * pops with its code.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Shared.Models.Data;

namespace GalroVex.Mobile.App.PageModels.Search;

/// <summary>
/// Country picker for the contact search: the last used countries, then all countries, filtered by
/// the search phrase. The chosen ISO code goes back on pop.
/// </summary>
public class SelectCountryPageModel : BasePageModel
{
    #region Private fields

    private readonly ICountryService _countryService;

    private ObservableRangeCollection<ICellViewModel> _listItems = new ObservableRangeCollection<ICellViewModel>();

    /// <summary>
    /// Both start empty so FillList can run before loading has finished.
    /// </summary>
    private Country[] _countries = Array.Empty<Country>();
    private Country[] _lastUsedCountries = Array.Empty<Country>();

    private string _toolbarItemText;
    private bool _searchIsVisible;
    private string _searchPhrase;
    private string _searchPhrasePlaceholder;
    private bool _noSearchResultsMsgNotShown = true;
    private bool _listResultsVisible = true;

    #endregion

    #region Public fields

    /// <summary>
    /// Assigned by the page; ToggleSearch focuses it when the search opens and skips that step
    /// while it is null.
    /// </summary>
    public SearchEntry SearchEntry;

    public ObservableRangeCollection<ICellViewModel> ListItems
    {
        get => _listItems;
        set
        {
            if (Equals(_listItems, value))
                return;

            _listItems = value;
            RaisePropertyChanged(nameof(ListItems));
        }
    }

    public string ToolbarItemText
    {
        get => _toolbarItemText;
        set
        {
            if (string.Equals(_toolbarItemText, value, StringComparison.Ordinal))
                return;

            _toolbarItemText = value;
            RaisePropertyChanged(nameof(ToolbarItemText));
        }
    }

    public bool SearchIsVisible
    {
        get => _searchIsVisible;
        set
        {
            if (_searchIsVisible == value)
                return;

            _searchIsVisible = value;
            RaisePropertyChanged(nameof(SearchIsVisible));
        }
    }

    public string SearchPhrase
    {
        get => _searchPhrase;
        set
        {
            if (string.Equals(_searchPhrase, value, StringComparison.Ordinal))
                return;

            _searchPhrase = value;
            RaisePropertyChanged(nameof(SearchPhrase));
            // Every change of the phrase, including clearing it, rebuilds the list at once.
            FillList();
        }
    }

    public string SearchPhrasePlaceholder
    {
        get => _searchPhrasePlaceholder;
        set
        {
            if (string.Equals(_searchPhrasePlaceholder, value, StringComparison.Ordinal))
                return;

            _searchPhrasePlaceholder = value;
            RaisePropertyChanged(nameof(SearchPhrasePlaceholder));
        }
    }

    public bool NoSearchResultsMsgNotShown
    {
        get => _noSearchResultsMsgNotShown;
        set
        {
            if (_noSearchResultsMsgNotShown == value)
                return;

            _noSearchResultsMsgNotShown = value;
            RaisePropertyChanged(nameof(NoSearchResultsMsgNotShown));
        }
    }

    public bool ListResultsVisible
    {
        get => _listResultsVisible;
        set
        {
            if (_listResultsVisible == value)
                return;

            _listResultsVisible = value;
            RaisePropertyChanged(nameof(ListResultsVisible));
        }
    }

    #endregion

    public SelectCountryPageModel(ICountryService countryService)
    {
        _countryService = countryService;
    }

    protected override async Task InitializeUi()
    {
        try
        {
            PrepareServiceCallUi();
            _countries = await _countryService.GetAllCountries();
            // Copied to an array because CountryCells takes an array.
            _lastUsedCountries = (await _countryService.GetLastUsedCountries()).ToArray();
            // The list is built only after both loads; if either throws, HandleException runs and
            // the list keeps its previous items.
            FillList();
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    protected override void PostInitializeTranslations()
    {
        Title = TranslationsService.Translate(TranslationKeys.SelectCountry);
        ToolbarItemText = TranslationsService.Translate(TranslationKeys.Search);
        SearchPhrasePlaceholder = TranslationsService.Translate(TranslationKeys.EnterSearchTerm);
    }

    /// <summary>
    /// Without a search phrase the last used countries come first; with one, only the matches are
    /// listed under the result title.
    /// </summary>
    private void FillList()
    {
        var items = new List<ICellViewModel>();

        if (string.IsNullOrWhiteSpace(SearchPhrase))
        {
            if (_lastUsedCountries.Any())
            {
                items.Add(new SectionTitleCellViewModel { Title = TranslationsService.Translate(TranslationKeys.LastUsed), IsFirstInSequence = true });
                items.AddRange(CountryCells(_lastUsedCountries));
            }

            // This title is first in the sequence only when no last-used section comes before it.
            // Example: two last used countries give a title, two cells, then this title with
            // false, then all countries.
            items.Add(new SectionTitleCellViewModel { Title = TranslationsService.Translate(TranslationKeys.AllAvailableCountries), IsFirstInSequence = !items.Any() });
            items.AddRange(CountryCells(_countries));
        }
        else
        {
            // Matching is done by the country service against all countries, using the trimmed
            // phrase.
            var matches = _countryService.SearchCountries(SearchPhrase.Trim(), _countries);

            // No matches means no title either, so the list ends up empty.
            if (matches.Any())
            {
                items.Add(new SectionTitleCellViewModel { Title = TranslationsService.Translate(TranslationKeys.Result), IsFirstInSequence = true });
                items.AddRange(CountryCells(matches));
            }
        }

        // Without a phrase the list always holds at least the all-countries title, so only a
        // search with no matches hides the list and shows the no-results message.
        ListResultsVisible = items.Any();
        NoSearchResultsMsgNotShown = items.Any();
        // The existing collection is refilled rather than replaced, so the binding keeps the same
        // instance.
        ListItems.ReplaceRange(items);
    }

    private IEnumerable<ICellViewModel> CountryCells(Country[] countries)
    {
        // Each cell shows the flag and the native name with the code in brackets, e.g. "Österreich
        // (AT)", and carries the code as Data. IsLastInSequence marks the final cell of each
        // section, since the index restarts for each array passed in.
        return countries.Select((country, index) => new SelectableCellViewModel
        {
            PrimaryIcon = country.FlagIconName,
            Title = country.NativeName + " (" + country.CountryIsoCode + ")",
            Data = country.CountryIsoCode,
            FontAttributes = FontAttributes.Bold,
            ItemCommand = SelectCountryCommand,
            IsLastInSequence = index == countries.Length - 1
        });
    }

    private Command _toggleSearchCommand;

    public Command ToggleSearchCommand => _toggleSearchCommand ??= new Command(ToggleSearch);

    private void ToggleSearch()
    {
        SearchIsVisible = !SearchIsVisible;

        // A closed search shows the whole list again.
        if (SearchIsVisible)
            SearchEntry?.Focus();
        else
            SearchPhrase = string.Empty;
    }

    private Command _selectCountryCommand;

    /// <summary>
    /// Shared by every country cell, so all of them run the same handler.
    /// </summary>
    public Command SelectCountryCommand => _selectCountryCommand ??= new Command(SelectCountry);

    /// <summary>
    /// async void because it runs as a command handler; exceptions from the lookup, the saving or
    /// the navigation go to HandleException.
    /// </summary>
    private async void SelectCountry()
    {
        // If no loaded country has the tapped code, First throws, nothing is saved and the page
        // stays open.
        try
        {
            // SelectedItem is the tapped row; its Data is the ISO code handed back to the caller.
            var country = _countries.First(c => c.CountryIsoCode == SelectedItem.Data);
            // Saved before the pop, so a failure here means no navigation and HandleException runs
            // instead.
            await _countryService.SetLastUsedCountry(country);
            await CoreMethods.PopPageModel(SelectedItem.Data);
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
    }
}
