/*
 * Drives a two-tab contacts screen: a search form that looks up contacts for a source and
 * destination country with optional zip codes, and a tab listing the user's saved relation
 * contacts. The form is a list of cell view models that the constructor builds once. The zip entry
 * cells are inserted into that list only after a country has been picked on the country selection
 * page and handed back through ReverseInit. SelectCountryType records which side (source or
 * destination) that pick is for. Search validates the form, queries the contact service and opens
 * the details page. Each time the view appears, the saved list is reloaded, and the empty-state
 * animation is derived from the active tab and whether any contacts exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Search;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Contact;
using GalroVex.Shared.Models.Data;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.ContactPerson
{
    public class SearchContactsPageModel : BasePageModel
    {
        #region Fields

        /// <summary>
        /// Search form cells in display order. InitializeSearchForm adds the title, source country,
        /// title, destination country and button cells (indexes 0 to 4); ReverseInit inserts the
        /// zip cells later and its clear callbacks remove them.
        /// </summary>
        private ObservableRangeCollection<ICellViewModel> _formList = new ObservableRangeCollection<ICellViewModel>();
        private readonly IContactsService _contactService;

        /// <summary>
        /// Starts true so the search tab is the one shown first; the contacts tab flag starts
        /// false.
        /// </summary>
        private bool _formListVisible = true;
        private bool _animationVisible;
        private string _destination;
        private NavigationEntryCellViewModel _destinationCountry;
        private string _destinationZip;
        private EntryCellViewModel _destinationZipCode;
        private bool _destinationZipMandatory;
        private NavigationButtonCellViewModel _formButtonSearch;
        private string _formButtonText;
        private SectionTitleCellViewModel _fromLandTitle;

        /// <summary>
        /// Rebuilt by InitializeContactsList: it is cleared and refilled with one cell per saved
        /// relation.
        /// </summary>
        private ObservableRangeCollection<ICellViewModel> _contactsList =
            new ObservableRangeCollection<ICellViewModel>();

        private bool _hasContacts;
        private string _contactsButtonText;
        private bool _contactsTabVisible;
        private string _noResultsText;
        private string _noResultsTitle;
        /// <summary>
        /// Written by the country cells' commands just before the selection page opens, and read by
        /// ReverseInit to decide whether the returned country fills the source or the destination
        /// side.
        /// </summary>
        private SelectCountryType _selectCountryType;
        private string _source;
        private NavigationEntryCellViewModel _sourceCountry;
        private string _sourceZip;
        private EntryCellViewModel _sourceZipCode;
        private bool _sourceZipMandatory;
        private SectionTitleCellViewModel _toLandTitle;
        private readonly ICountryService _countryService;

        #endregion

        /// <summary>
        /// The form cells must exist before anything else runs, because ReverseInit,
        /// CheckValidation, ClearErrors and PostInitializeTranslations dereference them without
        /// null checks. The two change handlers then compute AnimationVisible for the initial tab
        /// state. With the contacts tab hidden, that result is false.
        /// </summary>
        public SearchContactsPageModel(
            IContactsService contactService,
            ICountryService countryService
        )
        {
            _countryService = countryService;
            _contactService = contactService;

            InitializeSearchForm();
            OnFormListVisibleChanged();
            OnContactsTabVisibleChanged();
        }

        /// <summary>
        /// ContactsListVisible is derived from this value, so its change is raised here as well.
        /// </summary>
        public bool AnimationVisible
        {
            get => _animationVisible;
            set
            {
                if (_animationVisible == value)
                    return;

                _animationVisible = value;
                RaisePropertyChanged("ContactsListVisible");
                RaisePropertyChanged("AnimationVisible");
            }
        }

        public string Destination
        {
            get => _destination;
            set
            {
                // Ordinal comparison; a null replaced by null counts as unchanged and raises
                // nothing.
                if (string.Equals(_destination, value, System.StringComparison.Ordinal))
                    return;

                _destination = value;
                RaisePropertyChanged("Destination");
            }
        }

        public NavigationEntryCellViewModel DestinationCountry
        {
            get => _destinationCountry;
            set
            {
                if (Equals(_destinationCountry, value))
                    return;

                _destinationCountry = value;
                RaisePropertyChanged("SelectTabContactsCommand");
                RaisePropertyChanged("DestinationCountry");
            }
        }

        public string DestinationZip
        {
            get => _destinationZip;
            set
            {
                if (string.Equals(_destinationZip, value, System.StringComparison.Ordinal))
                    return;

                _destinationZip = value;
                RaisePropertyChanged("DestinationZip");
            }
        }

        public EntryCellViewModel DestinationZipCode
        {
            get => _destinationZipCode;
            set
            {
                if (Equals(_destinationZipCode, value))
                    return;

                _destinationZipCode = value;
                RaisePropertyChanged("SelectTabContactsCommand");
                RaisePropertyChanged("DestinationZipCode");
            }
        }

        public bool DestinationZipMandatory
        {
            get => _destinationZipMandatory;
            set
            {
                if (_destinationZipMandatory == value)
                    return;

                _destinationZipMandatory = value;
                RaisePropertyChanged("DestinationZipMandatory");
            }
        }

        public NavigationButtonCellViewModel FormButtonSearch
        {
            get => _formButtonSearch;
            set
            {
                if (Equals(_formButtonSearch, value))
                    return;

                _formButtonSearch = value;
                RaisePropertyChanged("FormButtonSearch");
            }
        }

        public string FormButtonText
        {
            get => _formButtonText;
            set
            {
                if (string.Equals(_formButtonText, value, System.StringComparison.Ordinal))
                    return;

                _formButtonText = value;
                RaisePropertyChanged("FormButtonText");
            }
        }

        /// <summary>
        /// Accent while the search tab is active, Primary otherwise. It is refreshed because the
        /// FormListVisible setter raises this property's name.
        /// </summary>
        public Microsoft.Maui.Graphics.Color FormButtonUnderlineColor =>
            FormListVisible ? Colors.Accent : Colors.Primary;

        private Command _selectTabSearchCommand;

        /// <summary>
        /// Created lazily on first access, and the same instance is returned after that.
        /// </summary>
        public Command SelectTabSearchCommand =>
            _selectTabSearchCommand ?? (_selectTabSearchCommand = new Command(SelectTabSearch));

        public ObservableRangeCollection<ICellViewModel> FormList
        {
            get => _formList;
            set
            {
                if (Equals(_formList, value))
                    return;

                _formList = value;
                RaisePropertyChanged("FormList");
            }
        }

        /// <summary>
        /// Raises the two derived tab colours before the value's own notification, and recomputes
        /// AnimationVisible through OnFormListVisibleChanged.
        /// </summary>
        public bool FormListVisible
        {
            get => _formListVisible;
            set
            {
                if (_formListVisible == value)
                    return;

                _formListVisible = value;
                RaisePropertyChanged("FormButtonUnderlineColor");
                RaisePropertyChanged("FormsButtonColor");
                OnFormListVisibleChanged();
                RaisePropertyChanged("FormListVisible");
            }
        }

        public Microsoft.Maui.Graphics.Color FormsButtonColor =>
            FormListVisible ? Colors.White : Colors.InactiveTab;

        public SectionTitleCellViewModel FromLandTitle
        {
            get => _fromLandTitle;
            set
            {
                if (Equals(_fromLandTitle, value))
                    return;

                _fromLandTitle = value;
                RaisePropertyChanged("FromLandTitle");
            }
        }

        public ObservableRangeCollection<ICellViewModel> ContactsList
        {
            get => _contactsList;
            set
            {
                if (Equals(_contactsList, value))
                    return;

                _contactsList = value;
                RaisePropertyChanged("ContactsList");
            }
        }

        public bool HasContacts
        {
            get => _hasContacts;
            set
            {
                if (_hasContacts == value)
                    return;

                _hasContacts = value;
                RaisePropertyChanged("HasContacts");
            }
        }

        public string ContactsButtonText
        {
            get => _contactsButtonText;
            set
            {
                if (string.Equals(_contactsButtonText, value, System.StringComparison.Ordinal))
                    return;

                _contactsButtonText = value;
                RaisePropertyChanged("ContactsButtonText");
            }
        }

        private Command _selectTabContactsCommand;

        public Command SelectTabContactsCommand =>
            _selectTabContactsCommand ?? (_selectTabContactsCommand = new Command(SelectTabContacts));

        /// <summary>
        /// True only on the contacts tab while the empty-state animation is hidden. For example,
        /// with the contacts tab open and no saved contacts, AnimationVisible is true, so the list
        /// is hidden.
        /// </summary>
        public bool ContactsListVisible => ContactsTabVisible && !AnimationVisible;

        /// <summary>
        /// Besides its own notification, raises the three properties derived from it and recomputes
        /// AnimationVisible, since CheckAnimationVisible reads this flag.
        /// </summary>
        public bool ContactsTabVisible
        {
            get => _contactsTabVisible;
            set
            {
                if (_contactsTabVisible == value)
                    return;

                _contactsTabVisible = value;
                RaisePropertyChanged("ContactsListVisible");
                RaisePropertyChanged("ContactsButtonColor");
                RaisePropertyChanged("ContactsButtonUnderlineColor");
                OnContactsTabVisibleChanged();
                RaisePropertyChanged("ContactsTabVisible");
            }
        }

        public string NoResultsText
        {
            get => _noResultsText;
            set
            {
                if (string.Equals(_noResultsText, value, System.StringComparison.Ordinal))
                    return;

                _noResultsText = value;
                RaisePropertyChanged("NoResultsText");
            }
        }

        public string NoResultsTitle
        {
            get => _noResultsTitle;
            set
            {
                if (string.Equals(_noResultsTitle, value, System.StringComparison.Ordinal))
                    return;

                _noResultsTitle = value;
                RaisePropertyChanged("NoResultsTitle");
            }
        }

        public Microsoft.Maui.Graphics.Color ContactsButtonColor =>
            ContactsTabVisible ? Colors.White : Colors.InactiveTab;

        public Microsoft.Maui.Graphics.Color ContactsButtonUnderlineColor =>
            ContactsTabVisible ? Colors.Accent : Colors.Primary;

        private Command _searchCommand;

        public Command SearchCommand => _searchCommand ?? (_searchCommand = new Command(Search));

        public SelectCountryType SelectCountryType
        {
            get => _selectCountryType;
            set
            {
                if (_selectCountryType == value)
                    return;

                _selectCountryType = value;
                RaisePropertyChanged("SelectCountryType");
            }
        }

        public string Source
        {
            get => _source;
            set
            {
                if (string.Equals(_source, value, System.StringComparison.Ordinal))
                    return;

                _source = value;
                RaisePropertyChanged("Source");
            }
        }

        public NavigationEntryCellViewModel SourceCountry
        {
            get => _sourceCountry;
            set
            {
                if (Equals(_sourceCountry, value))
                    return;

                _sourceCountry = value;
                RaisePropertyChanged("SelectTabContactsCommand");
                RaisePropertyChanged("SourceCountry");
            }
        }

        public string SourceZip
        {
            get => _sourceZip;
            set
            {
                if (string.Equals(_sourceZip, value, System.StringComparison.Ordinal))
                    return;

                _sourceZip = value;
                RaisePropertyChanged("SourceZip");
            }
        }

        public EntryCellViewModel SourceZipCode
        {
            get => _sourceZipCode;
            set
            {
                if (Equals(_sourceZipCode, value))
                    return;

                _sourceZipCode = value;
                RaisePropertyChanged("SelectTabContactsCommand");
                RaisePropertyChanged("SourceZipCode");
            }
        }

        public bool SourceZipMandatory
        {
            get => _sourceZipMandatory;
            set
            {
                if (_sourceZipMandatory == value)
                    return;

                _sourceZipMandatory = value;
                RaisePropertyChanged("SourceZipMandatory");
            }
        }

        public SectionTitleCellViewModel ToLandTitle
        {
            get => _toLandTitle;
            set
            {
                if (Equals(_toLandTitle, value))
                    return;

                _toLandTitle = value;
                RaisePropertyChanged("ToLandTitle");
            }
        }

        /// <summary>
        /// Receives the value handed back by the country selection page. Nothing changes when no
        /// data comes back or the service finds no country for the code; otherwise the side named
        /// by SelectCountryType is filled in.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData == null)
                return;

            var countryCode = returnedData as string;
            var fetchedCountry = await _countryService.GetCountry(countryCode);
            if (fetchedCountry == null)
                return;

            switch (SelectCountryType)
            {
                case SelectCountryType.Source:
                    // Source holds the ISO code that Search sends to the service, and Title holds
                    // the readable label shown in the cell, e.g. the native name followed by the
                    // code in brackets.
                    Source = fetchedCountry.CountryIsoCode;
                    SourceCountry.PrimaryIcon = fetchedCountry.FlagIconName;
                    SourceCountry.Title = fetchedCountry.NativeName + " (" + fetchedCountry.CountryIsoCode + ")";
                    SourceCountry.ValidationFailed = false;
                    // Index 2 is directly after SourceCountry (index 1) in the order
                    // InitializeSearchForm builds. The Contains check stops a second pick from
                    // inserting the cell twice.
                    if (!FormList.Contains(SourceZipCode))
                    {
                        FormList.Insert(2, SourceZipCode);
                    }
                    // Replaces any earlier callback. Clearing empties Source, so the next
                    // validation marks the source country, and removes the zip cell from the form.
                    SourceCountry.OnClearButtonTapped = () =>
                    {
                        Source = string.Empty;
                        FormList.Remove(SourceZipCode);
                    };
                    // Whether a zip is required comes from the selected country; CheckValidation
                    // reads this flag.
                    SourceZipMandatory = fetchedCountry.ZipCodeRequired;
                    // The zip typed for the previously selected country is discarded, so it is
                    // never sent along with the new country.
                    SourceZipCode.Title = String.Empty;
                    SourceZipCode.Clear();
                    SourceZip = null;
                    break;
                case SelectCountryType.Dest:
                    Destination = fetchedCountry.CountryIsoCode;
                    DestinationCountry.PrimaryIcon = fetchedCountry.FlagIconName;
                    DestinationCountry.ValidationFailed = false;
                    DestinationCountry.Title = fetchedCountry.NativeName + " (" + fetchedCountry.CountryIsoCode + ")";
                    DestinationZipMandatory = fetchedCountry.ZipCodeRequired;
                    DestinationZipCode.Clear();
                    if (!FormList.Contains(DestinationZipCode))
                    {
                        // Uses IndexOf because DestinationCountry's position depends on whether
                        // the source zip cell was inserted. It sits at index 4 with the source zip
                        // present (zip goes to 5) and at index 3 without it (zip goes to 4).
                        FormList.Insert(FormList.IndexOf(DestinationCountry) + 1, DestinationZipCode);
                    }
                    DestinationCountry.OnClearButtonTapped = () =>
                    {
                        Destination = string.Empty;
                        FormList.Remove(DestinationZipCode);
                    };
                    DestinationZip = null;
                    break;

                default:
                    // Only the Source and Dest cases are handled; any other value throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Runs on every appearance, so the saved list picks up changes made on other pages, such
        /// as on the details page.
        /// </summary>
        protected override async Task OnViewAppeared()
        {
            ClearErrors();

            try
            {
                PrepareServiceCallUi();

                var savedContacts = await _contactService.GetUserRelationContacts();
                // HasContacts is set before the list is built. It feeds CheckAnimationVisible, so
                // the empty state follows the reloaded list (e.g. after the last route was deleted).
                HasContacts = savedContacts.Length != 0;
                // Computed before the list is built, from the HasContacts value just set.
                AnimationVisible = CheckAnimationVisible();
                await InitializeContactsList(savedContacts);
            }
            catch (Exception ex)
            {
                await HandleException(ex, true);
            }
            finally
            {
                // Runs on success and on failure, so the busy UI set up by PrepareServiceCallUi is
                // always undone.
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Sets every user-visible label from translation keys. The form cells it writes to must
        /// already exist, which the constructor ensures.
        /// </summary>
        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("ansprechpartner", false);
            FormButtonSearch.Title = TranslationsService.Translate("ansprechpartner_suchen", false);
            FormButtonText = TranslationsService.Translate("suche", false);
            ContactsButtonText = TranslationsService.Translate("kontakte", false);
            FromLandTitle.Title = TranslationsService.Translate("von_land", false);
            SourceCountry.Placeholder = TranslationsService.Translate("land_waehlen", false);
            DestinationCountry.Placeholder = TranslationsService.Translate("land_waehlen", false);
            ToLandTitle.Title = TranslationsService.Translate("nach_land", false);
            SourceZipCode.Placeholder = TranslationsService.Translate("plz_angeben", false);
            DestinationZipCode.Placeholder = TranslationsService.Translate("plz_angeben", false);
            NoResultsTitle = TranslationsService.Translate("aktuell_wurden_keine_ansprechpartner_hinzugefuegt", false);
            NoResultsText = TranslationsService.Translate("suchen_ansprechpartner_fuegen_kontakt_liste", false);
        }

        /// <summary>
        /// The empty-state animation shows only on the contacts tab with no saved contacts. With
        /// contacts present, or on the search tab, the result is false.
        /// </summary>
        private bool CheckAnimationVisible()
        {
            return ContactsTabVisible && !HasContacts;
        }

        /// <summary>
        /// Runs all four checks without stopping early, so every invalid field is marked in one
        /// pass. For example, a source picked whose zip is required but left empty, and no
        /// destination picked, marks two fields and returns false with the error notification
        /// shown.
        /// </summary>
        private bool CheckValidation()
        {
            // Markings from an earlier attempt are removed first, so only the current failures
            // stay highlighted.
            ClearErrors();

            var isValid = true;
            if (string.IsNullOrWhiteSpace(Source))
            {
                isValid = false;
                SourceCountry.ValidationFailed = true;
            }

            // A zip is checked only when the selected country requires one. The flag is false
            // until ReverseInit sets it, and the zip text is read from the cell's Title.
            if (string.IsNullOrWhiteSpace(SourceZipCode.Title) && SourceZipMandatory)
            {
                isValid = false;
                SourceZipCode.ValidationFailed = true;
            }

            if (string.IsNullOrWhiteSpace(Destination))
            {
                isValid = false;
                DestinationCountry.ValidationFailed = true;
            }

            if (string.IsNullOrWhiteSpace(DestinationZipCode.Title) && DestinationZipMandatory)
            {
                isValid = false;
                DestinationZipCode.ValidationFailed = true;
            }

            if (!isValid)
            {
                ShowTopNotification(
                    TopNotificationType.Error,
                    TranslationsService.Translate("login_fehler", false),
                    TranslationsService.Translate("bitte_fuellen_rot_markierten_felder", false),
                    true);
                App.Firebase.LogEvent("WGS_error_message");
            }
            else
            {
                HideTopNotification();
            }

            return isValid;
        }

        /// <summary>
        /// Hides the notification and resets every highlighted field. Called before validating,
        /// when the view appears and when switching to the contacts tab.
        /// </summary>
        private void ClearErrors()
        {
            HideTopNotification();

            SourceZipCode.ValidationFailed = false;
            DestinationZipCode.ValidationFailed = false;
            SourceCountry.ValidationFailed = false;
            DestinationCountry.ValidationFailed = false;
        }

        /// <summary>
        /// Command handler for the search button. Nothing is sent to the service when validation
        /// fails. Zip values go to the service as the cells' Title text, which may be empty when no
        /// zip was required.
        /// </summary>
        private async void Search()
        {
            if (!CheckValidation())
                return;

            try
            {
                PrepareServiceCallUi();
                var relationContacts =
                    await _contactService.GetRelationContacts(
                        Source,
                        Destination,
                        SourceZipCode.Title,
                        DestinationZipCode.Title);
                Helpers.Analytics.LogFirebaseEventWGSSearchContact(Source, SourceZipCode.Title, Destination, DestinationZipCode.Title);
                // The details page receives the service result as its init data.
                await CoreMethods.PushPageModel<ContactDetailsPageModel>(relationContacts, false, true);
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "contact_details"));
            }
            catch (Exception ex)
            {
                await HandleException(ex, true);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Clears first, so a reload replaces the list rather than appending to it. A null array
        /// leaves the list empty.
        /// </summary>
        private async Task InitializeContactsList(UserRelationContacts[] relations)
        {
            ContactsList.Clear();
            if (relations is null)
                return;
            foreach (var relation in relations)
            {
                var item = new RelationCellViewModel();
                // Each command captures its own loop variable, so tapping a cell opens that cell's
                // relation. The data is wrapped as a single-item array marked as saved and
                // carrying the relation id, in the same shape Search passes to the details page.
                item.ItemCommand = new Command(async () =>
                {
                    await CoreMethods.PushPageModel<ContactDetailsPageModel>(new[]
                    {
                        new RelationContacts
                        {
                            Contacts = relation.Contacts,
                            CountryFrom = relation.CountryFrom,
                            CountryTo = relation.CountryTo,
                            ZipCodeFrom = relation.ZipCodeFrom,
                            ZipCodeTo = relation.ZipCodeTo,
                            IsSaved = true,
                            RelationId = relation.RelationContactsId
                        }
                    }, false, true);
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "contact_details"));
                });
                // Awaited one at a time, so cells are added in the order the service returned the
                // relations.
                await item.SetData(relation.CountryFrom, relation.ZipCodeFrom, relation.CountryTo, relation.ZipCodeTo);
                ContactsList.Add(item);
            }
        }

        /// <summary>
        /// Creates every form cell but adds only the titles, the two country pickers and the
        /// button; the zip cells stay out of the list until ReverseInit inserts them. Each country
        /// cell sets SelectCountryType before opening the selection page, so the returned code
        /// lands on the right side.
        /// </summary>
        private void InitializeSearchForm()
        {
            FromLandTitle = new SectionTitleCellViewModel
            {
                IsFirstInSequence = true
            };
            SourceCountry = new NavigationEntryCellViewModel
            {
                ItemCommand = new Command(async () =>
                {
                    SelectCountryType = SelectCountryType.Source;
                    await CoreMethods.PushPageModel<SelectCountryPageModel>(true);
                })
            };
            SourceZipCode = new EntryCellViewModel();
            ToLandTitle = new SectionTitleCellViewModel();
            DestinationCountry = new NavigationEntryCellViewModel
            {
                ItemCommand = new Command(async () =>
                {
                    SelectCountryType = SelectCountryType.Dest;
                    await CoreMethods.PushPageModel<SelectCountryPageModel>(true);
                })
            };
            DestinationZipCode = new EntryCellViewModel();
            FormButtonSearch = new NavigationButtonCellViewModel
            {
                IsLastInSequence = true,
                ItemCommand = SearchCommand
            };
            FormList.Add(FromLandTitle);
            FormList.Add(SourceCountry);
            FormList.Add(ToLandTitle);
            FormList.Add(DestinationCountry);
            FormList.Add(FormButtonSearch);
        }

        /// <summary>
        /// Each setter recomputes AnimationVisible, so after this switch the animation is always
        /// hidden.
        /// </summary>
        private void SelectTabSearch()
        {
            FormListVisible = true;
            ContactsTabVisible = false;
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "contact_search"));
        }

        /// <summary>
        /// Clears validation errors so a red notification from the search form does not stay
        /// visible over the contacts list.
        /// </summary>
        private void SelectTabContacts()
        {
            FormListVisible = false;
            ContactsTabVisible = true;
            ClearErrors();
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "contact_list"));
        }

        /// <summary>
        /// Recomputes the animation flag on a search-tab change; the result itself depends only on
        /// the contacts tab and HasContacts.
        /// </summary>
        private void OnFormListVisibleChanged()
        {
            AnimationVisible = CheckAnimationVisible();
        }

        /// <summary>
        /// Recomputes the animation flag whenever the contacts tab is shown or hidden.
        /// </summary>
        private void OnContactsTabVisibleChanged()
        {
            AnimationVisible = CheckAnimationVisible();
        }
    }
}
