/*
 * Lets the user pick a nationality from a selectable country list and returns the chosen ISO code
 * to the previous page. Init takes the current code as a string. InitializeUi builds a header
 * cell, one cell per country from the service and a final international entry in a helper list. It
 * then swaps them into ListItems with one ReplaceRange and scrolls to the preselected cell.
 * Selecting a cell pops the page with that cell's code.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Data;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmSelectNationalityCountryPageModel : BasePageModel
{
    #region Private fields

    private readonly ICountryService _countryService;

    private readonly NationalityHeaderCellViewModel _headerCellViewModel;

    private ObservableRangeCollection<ICellViewModel>
        _listItems = new ObservableRangeCollection<ICellViewModel>();

    private Country[] _countries;

    /// <summary>
    /// A staging list filled before ListItems is replaced in one step, so the view gets a single
    /// update.
    /// </summary>
    private List<ICellViewModel> _listItemsHelper = new List<ICellViewModel>();
    private string _selectedCountryCode;

    #endregion

    #region Public fields

    /// <summary>
    /// Set from the view. It has to be assigned before InitializeUi runs with a preselected code,
    /// because it is used to scroll.
    /// </summary>
    public ListView ListViewReference;

    public ObservableRangeCollection<ICellViewModel> ListItems
    {
        get => _listItems;
        set
        {
            if (Equals(_listItems, value))
            {
                return;
            }

            _listItems = value;
            RaisePropertyChanged(nameof(ListItems));
        }
    }

    public List<ICellViewModel> ListItemsHelper
    {
        get => _listItemsHelper;
        set
        {
            if (Equals(_listItemsHelper, value))
            {
                return;
            }

            _listItemsHelper = value;
            RaisePropertyChanged(nameof(ListItemsHelper));
        }
    }

    public string SelectedCountryCode
    {
        get => _selectedCountryCode;
        set
        {
            if (string.Equals(_selectedCountryCode, value, StringComparison.Ordinal))
            {
                return;
            }

            _selectedCountryCode = value;
            RaisePropertyChanged(nameof(SelectedCountryCode));
        }
    }

    #endregion


    public GpmSelectNationalityCountryPageModel(ICountryService countryService)
    {
        _countryService = countryService;
        _headerCellViewModel = new NationalityHeaderCellViewModel();
    }

    public override void Init(object initData)
    {
        base.Init(initData);
        // Non-string initData, including null, leaves no preselection.
        SelectedCountryCode = initData as string;
    }

    protected override async Task InitializeUi()
    {
        // Cleared first so that running InitializeUi again doesn't duplicate the header and
        // country cells.
        ListItemsHelper.Clear();

        try
        {
            PrepareServiceCallUi();
            await LoadAllCountries();
            ListItems.ReplaceRange(ListItemsHelper);

            if (!string.IsNullOrWhiteSpace(SelectedCountryCode))
            {
                var selectedItem = ListItems.FirstOrDefault(item => item.Selected);
                ListViewReference.ScrollTo(selectedItem, ScrollToPosition.Start, false);
            }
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
        Title = TranslationsService.Translate("nationalitaet");
        _headerCellViewModel.HeaderTitle = TranslationsService.Translate("wo_sind_sie_geboren");
        _headerCellViewModel.HeaderText = TranslationsService.Translate("bitte_waehlen_sie_1");
    }

    private async Task LoadAllCountries()
    {
        ListItemsHelper.Add(_headerCellViewModel);

        _countries = await _countryService.GetAllCountries();

        // Appended after the service's countries so that it is always the last cell; both of its
        // codes use the international constant.
        var otherCountry = new Country
        {
            CountryIsoCode = Constants.InternationalCountryIsoCode,
            CountryLkwCode = Constants.InternationalCountryIsoCode,
            NativeName = TranslationsService.Translate("international")
        };

        var countries = _countries.ToList();
        countries.Add(otherCountry);

        AddCountries(countries);
    }

    private void AddCountries(List<Country> countries)
    {
        foreach (var country in countries)
        {
            // Title example: a country with native name N and code XX shows as "N (XX)", while the
            // international entry shows only its native name. A cell is preselected when either
            // its ISO code or its Lkw code matches the given code, ignoring case. Only the final
            // list entry gets IsLastInSequence.
            var item = new SelectableCellViewModel
            {
                PrimaryIcon = country.FlagIconName,
                Title = country.CountryIsoCode == Constants.InternationalCountryIsoCode ? country.NativeName ?? "" : country.NativeName + " (" + country.CountryIsoCode +")",
                Data = country.CountryIsoCode,
                FontAttributes = FontAttributes.Bold,
                ItemCommand = SelectCountryCommand,
                Selected = country.CountryIsoCode.Equals(SelectedCountryCode, StringComparison.OrdinalIgnoreCase) || country.CountryLkwCode.Equals(SelectedCountryCode, StringComparison.OrdinalIgnoreCase),
                IsLastInSequence = countries.IndexOf(country) == countries.Count - 1
            };

            ListItemsHelper.Add(item);
        }
    }

    private Command _selectCountryCommand;

    /// <summary>
    /// Created once on first use and shared by every country cell.
    /// </summary>
    public Command SelectCountryCommand => _selectCountryCommand ??= new Command(SelectCountry);

    /// <summary>
    /// Marks the cell held in SelectedItem as selected and pops the page with its Data, the ISO
    /// code. FinishServiceCallUi sits after the try/catch, so the busy state ends on both paths.
    /// </summary>
    private async void SelectCountry()
    {
        try
        {
            PrepareServiceCallUi();
            SelectedItem.Selected = true;
            await CoreMethods.PopPageModel(SelectedItem.Data);
        }
        catch (Exception e)
        {
            await HandleException(e);
        }

        FinishServiceCallUi();
    }
}
