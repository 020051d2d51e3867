/*
 * Loads the driver's transports and the services missing a time range, sorts the transports into
 * yesterday, today, tomorrow and all lists, and keeps the badges, notices, filter button and GPS
 * bar in step with them. OnViewAppeared and the four pull-to-refresh commands all lead to
 * LoadTransports. It reads the stored filter, fetches through the overview service and formats
 * each row's texts, then calls FillLists before and again after the open-task data arrives.
 * FillLists filters the shared _transports array with MatchesFilter, refills the four collections
 * and ends in UpdateVisibility, which tab switches also call on their own. ReverseInit takes a
 * filter or GPS state handed back by the pages this one pushes.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Transports;
using Microsoft.Maui.Graphics;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    /// <summary>
    /// The driver's transports in the tabs yesterday, today, tomorrow and all, narrowed by the stored
    /// filter, with open-task badges, the missing-time-range notice and the GPS bar. A row opens the
    /// transport; GuestSession uses FetchTransportDetails without navigation.
    /// </summary>
    public class TransportsOverviewPageModel : BasePageModel
    {
        /// <summary>
        /// Index of the all tab. UpdateVisibility maps 0, 1 and 2 to the day lists and any other
        /// value, this one included, to AllList.
        /// </summary>
        private const int TabAll = 3;

        private readonly ITransportsOverviewService _transportsOverviewService;
        private readonly ITransportsOverviewRepository _transportsOverviewRepository;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ILanguageService _languageService;

        /// <summary>
        /// Every transport from the last load, unfiltered. FillLists and
        /// HasPreviousMandatoryActions read it, and it starts empty so FillLists works before the
        /// first load and gives empty lists.
        /// </summary>
        private Leistungen[] _transports = Array.Empty<Leistungen>();
        /// <summary>
        /// Services from RefreshNamServicesOverview. Any entry turns on the missing-time-range
        /// notice, and the array is handed to the page that lists them.
        /// </summary>
        private NamServiceResponse[] _namServices = Array.Empty<NamServiceResponse>();
        /// <summary>
        /// The active filter. LoadTransports replaces it from the settings repository and
        /// ReverseInit from the filter page; MatchesFilter and CountActiveFilterCriteria read it.
        /// </summary>
        private LeistungenFilter _transportsFilter = new LeistungenFilter();

        public TransportsOverviewPageModel(ITransportsOverviewService transportsOverviewService, ITransportsOverviewRepository transportsOverviewRepository, ISettingsRepository settingsRepository)
        {
            _transportsOverviewService = transportsOverviewService;
            _transportsOverviewRepository = transportsOverviewRepository;
            _settingsRepository = settingsRepository;
            // The language service comes from the app's service provider, not the constructor.
            // SetDisplayTexts uses it to format the planned dates.
            _languageService = App.ServiceProvider.GetService(typeof(ILanguageService)) as LanguageService;

            // Index 1 opens the page on the today tab.
            SelectedTabIndex = 1;
            IsButtonFilterIconVisible = true;

            // Switching tabs only recomputes visibility. The lists already hold every tab's rows,
            // so no reload or refilter is needed.
            SelectedTabIndexChangedCommand = new Command<int>(index =>
            {
                SelectedTabIndex = index;
                UpdateVisibility();
            });
            // Each tab's pull-to-refresh drives only its own spinner flag, but all four share
            // RefreshTransports and reload every list.
            RefreshYesterdayCommand = new Command(async () => await RefreshTransports(refreshing => IsRefreshingYesterday = refreshing));
            RefreshTodayCommand = new Command(async () => await RefreshTransports(refreshing => IsRefreshingToday = refreshing));
            RefreshTommorowCommand = new Command(async () => await RefreshTransports(refreshing => IsRefreshingTomorrow = refreshing));
            RefreshAllCommand = new Command(async () => await RefreshTransports(refreshing => IsRefreshingAll = refreshing));
            // Jumps to the all tab, the only tab that shows transports from before yesterday,
            // including those with open tasks.
            GetAllTransportsCommand = new Command(() =>
            {
                SelectedTabIndex = TabAll;
                UpdateVisibility();
            });
            // Row taps always navigate. The parameter may be any object, since
            // FetchTransportDetails turns it into a string.
            FetchTransportDetailsCommand = new Command(async leistungsId => await FetchTransportDetails(leistungsId, true));
            // The lambda reads _namServices when tapped, so the pushed page gets the services of
            // the latest load, together with this page model.
            NavigateToTransportsMissingTimerangeOverviewPageCommand = new Command(async () =>
                await CoreMethods.PushPageModel<TransportsMissingTimerangeOverviewPageModel>(new object[] { _namServices, this }));
            // The filter and GPS pages hand their results back through ReverseInit.
            TransportsRoundButtonCommand = new Command(async () => await CoreMethods.PushPageModel<FilterPageModel>(null, true));
            ShowGpsTrackingPageCommand = new Command(async () => await CoreMethods.PushPageModel<GpsTrackingPageModel>(null, true, true));
        }

        #region Properties

        private TransportDetailViewModel _transportDetailViewModel;
        public TransportDetailViewModel TransportDetailViewModel { get => _transportDetailViewModel; set { if (Equals(_transportDetailViewModel, value)) return; _transportDetailViewModel = value; RaisePropertyChanged(nameof(TransportDetailViewModel)); } }

        private int _selectedTabIndex;
        public int SelectedTabIndex { get => _selectedTabIndex; set { if (_selectedTabIndex == value) return; _selectedTabIndex = value; RaisePropertyChanged(nameof(SelectedTabIndex)); } }

        private string _tabYesterdayText;
        public string TabYesterdayText { get => _tabYesterdayText; set { if (string.Equals(_tabYesterdayText, value, StringComparison.Ordinal)) return; _tabYesterdayText = value; RaisePropertyChanged(nameof(TabYesterdayText)); } }

        private string _tabTodayText;
        public string TabTodayText { get => _tabTodayText; set { if (string.Equals(_tabTodayText, value, StringComparison.Ordinal)) return; _tabTodayText = value; RaisePropertyChanged(nameof(TabTodayText)); } }

        private string _tabTomorrowText;
        public string TabTomorrowText { get => _tabTomorrowText; set { if (string.Equals(_tabTomorrowText, value, StringComparison.Ordinal)) return; _tabTomorrowText = value; RaisePropertyChanged(nameof(TabTomorrowText)); } }

        private string _tabAllText;
        public string TabAllText { get => _tabAllText; set { if (string.Equals(_tabAllText, value, StringComparison.Ordinal)) return; _tabAllText = value; RaisePropertyChanged(nameof(TabAllText)); } }

        private bool _isRefreshingYesterday;
        public bool IsRefreshingYesterday { get => _isRefreshingYesterday; set { if (_isRefreshingYesterday == value) return; _isRefreshingYesterday = value; RaisePropertyChanged(nameof(IsRefreshingYesterday)); } }

        private bool _isRefreshingToday;
        public bool IsRefreshingToday { get => _isRefreshingToday; set { if (_isRefreshingToday == value) return; _isRefreshingToday = value; RaisePropertyChanged(nameof(IsRefreshingToday)); } }

        private bool _isRefreshingTomorrow;
        public bool IsRefreshingTomorrow { get => _isRefreshingTomorrow; set { if (_isRefreshingTomorrow == value) return; _isRefreshingTomorrow = value; RaisePropertyChanged(nameof(IsRefreshingTomorrow)); } }

        private bool _isRefreshingAll;
        public bool IsRefreshingAll { get => _isRefreshingAll; set { if (_isRefreshingAll == value) return; _isRefreshingAll = value; RaisePropertyChanged(nameof(IsRefreshingAll)); } }

        private bool _isVisibleYesterdayTransports;
        public bool IsVisibleYesterdayTransports { get => _isVisibleYesterdayTransports; set { if (_isVisibleYesterdayTransports == value) return; _isVisibleYesterdayTransports = value; RaisePropertyChanged(nameof(IsVisibleYesterdayTransports)); } }

        private bool _isVisibleTodayTransports;
        public bool IsVisibleTodayTransports { get => _isVisibleTodayTransports; set { if (_isVisibleTodayTransports == value) return; _isVisibleTodayTransports = value; RaisePropertyChanged(nameof(IsVisibleTodayTransports)); } }

        private bool _isVisibleTomorrowTransports;
        public bool IsVisibleTomorrowTransports { get => _isVisibleTomorrowTransports; set { if (_isVisibleTomorrowTransports == value) return; _isVisibleTomorrowTransports = value; RaisePropertyChanged(nameof(IsVisibleTomorrowTransports)); } }

        private bool _isVisibleAllTransports;
        public bool IsVisibleAllTransports { get => _isVisibleAllTransports; set { if (_isVisibleAllTransports == value) return; _isVisibleAllTransports = value; RaisePropertyChanged(nameof(IsVisibleAllTransports)); } }

        public ObservableRangeCollection<Leistungen> YesterdayList { get; } = new ObservableRangeCollection<Leistungen>();
        public ObservableRangeCollection<Leistungen> TodayList { get; } = new ObservableRangeCollection<Leistungen>();
        public ObservableRangeCollection<Leistungen> TomorrowList { get; } = new ObservableRangeCollection<Leistungen>();
        public ObservableRangeCollection<Leistungen> AllList { get; } = new ObservableRangeCollection<Leistungen>();

        private bool _isVisibleNoResults;
        public bool IsVisibleNoResults { get => _isVisibleNoResults; set { if (_isVisibleNoResults == value) return; _isVisibleNoResults = value; RaisePropertyChanged(nameof(IsVisibleNoResults)); } }

        private string _noResultsLabelText;
        public string NoResultsLabelText { get => _noResultsLabelText; set { if (string.Equals(_noResultsLabelText, value, StringComparison.Ordinal)) return; _noResultsLabelText = value; RaisePropertyChanged(nameof(NoResultsLabelText)); } }

        private string _showAllTransportsLabel;
        public string ShowAllTransportsLabel { get => _showAllTransportsLabel; set { if (string.Equals(_showAllTransportsLabel, value, StringComparison.Ordinal)) return; _showAllTransportsLabel = value; RaisePropertyChanged(nameof(ShowAllTransportsLabel)); } }

        private bool _hasPreviousMandatoryActions;
        public bool HasPreviousMandatoryActions { get => _hasPreviousMandatoryActions; set { if (_hasPreviousMandatoryActions == value) return; _hasPreviousMandatoryActions = value; RaisePropertyChanged(nameof(HasPreviousMandatoryActions)); } }

        private bool _isVisiblePendingTasks;
        public bool IsVisiblePendingTasks { get => _isVisiblePendingTasks; set { if (_isVisiblePendingTasks == value) return; _isVisiblePendingTasks = value; RaisePropertyChanged(nameof(IsVisiblePendingTasks)); } }

        public string PendingTasksImage => "status_not_done";
        public string NoPendingTasksImage => "status_done";

        private string _pendingTasksLabelText;
        public string PendingTasksLabelText { get => _pendingTasksLabelText; set { if (string.Equals(_pendingTasksLabelText, value, StringComparison.Ordinal)) return; _pendingTasksLabelText = value; RaisePropertyChanged(nameof(PendingTasksLabelText)); } }

        private bool _isVisibleTransportsMissingTimerangeNotification;
        public bool IsVisibleTransportsMissingTimerangeNotification { get => _isVisibleTransportsMissingTimerangeNotification; set { if (_isVisibleTransportsMissingTimerangeNotification == value) return; _isVisibleTransportsMissingTimerangeNotification = value; RaisePropertyChanged(nameof(IsVisibleTransportsMissingTimerangeNotification)); } }

        private string _transportsMissingTimerangeNotificationTitle;
        public string TransportsMissingTimerangeNotificationTitle { get => _transportsMissingTimerangeNotificationTitle; set { if (string.Equals(_transportsMissingTimerangeNotificationTitle, value, StringComparison.Ordinal)) return; _transportsMissingTimerangeNotificationTitle = value; RaisePropertyChanged(nameof(TransportsMissingTimerangeNotificationTitle)); } }

        private string _transportsMissingTimerangeNotificationText;
        public string TransportsMissingTimerangeNotificationText { get => _transportsMissingTimerangeNotificationText; set { if (string.Equals(_transportsMissingTimerangeNotificationText, value, StringComparison.Ordinal)) return; _transportsMissingTimerangeNotificationText = value; RaisePropertyChanged(nameof(TransportsMissingTimerangeNotificationText)); } }

        private string _transportsMissingTimerangeNotificationLink;
        public string TransportsMissingTimerangeNotificationLink { get => _transportsMissingTimerangeNotificationLink; set { if (string.Equals(_transportsMissingTimerangeNotificationLink, value, StringComparison.Ordinal)) return; _transportsMissingTimerangeNotificationLink = value; RaisePropertyChanged(nameof(TransportsMissingTimerangeNotificationLink)); } }

        private string _transportsButtonText;
        public string TransportsButtonText { get => _transportsButtonText; set { if (string.Equals(_transportsButtonText, value, StringComparison.Ordinal)) return; _transportsButtonText = value; RaisePropertyChanged(nameof(TransportsButtonText)); } }

        private bool _isButtonFilterIconVisible;
        public bool IsButtonFilterIconVisible { get => _isButtonFilterIconVisible; set { if (_isButtonFilterIconVisible == value) return; _isButtonFilterIconVisible = value; RaisePropertyChanged(nameof(IsButtonFilterIconVisible)); } }

        private bool _isFilterActive;
        public bool IsFilterActive { get => _isFilterActive; set { if (_isFilterActive == value) return; _isFilterActive = value; RaisePropertyChanged(nameof(IsFilterActive)); } }

        private string _buttonFilterTextCount;
        public string ButtonFilterTextCount { get => _buttonFilterTextCount; set { if (string.Equals(_buttonFilterTextCount, value, StringComparison.Ordinal)) return; _buttonFilterTextCount = value; RaisePropertyChanged(nameof(ButtonFilterTextCount)); } }

        /// <summary>
        /// Starts from the app-wide flag. The field initializer bypasses the setter and so draws no
        /// GPS bar, which is why PreinitializeTranslations calls UpdateGpsBar itself.
        /// </summary>
        private bool _isGpsTrackingOn = App.IsGpsTrackingOn;
        /// <summary>
        /// The setter redraws the GPS bar, so appearing and ReverseInit update the label and colour
        /// as well. An unchanged value returns early and skips the redraw.
        /// </summary>
        public bool IsGpsTrackingOn { get => _isGpsTrackingOn; set { if (_isGpsTrackingOn == value) return; _isGpsTrackingOn = value; RaisePropertyChanged(nameof(IsGpsTrackingOn)); UpdateGpsBar(); } }

        private string _activateGpsLabelText;
        public string ActivateGpsLabelText { get => _activateGpsLabelText; set { if (string.Equals(_activateGpsLabelText, value, StringComparison.Ordinal)) return; _activateGpsLabelText = value; RaisePropertyChanged(nameof(ActivateGpsLabelText)); } }

        private Color _activateGpsColor;
        public Color ActivateGpsColor { get => _activateGpsColor; set { if (Equals(_activateGpsColor, value)) return; _activateGpsColor = value; RaisePropertyChanged(nameof(ActivateGpsColor)); } }

        public ICommand SelectedTabIndexChangedCommand { get; }
        public ICommand RefreshYesterdayCommand { get; }
        public ICommand RefreshTodayCommand { get; }
        public ICommand RefreshTommorowCommand { get; }
        public ICommand RefreshAllCommand { get; }
        public ICommand GetAllTransportsCommand { get; }
        public ICommand FetchTransportDetailsCommand { get; }
        public ICommand NavigateToTransportsMissingTimerangeOverviewPageCommand { get; }
        public ICommand TransportsRoundButtonCommand { get; }
        public ICommand ShowGpsTrackingPageCommand { get; }

        #endregion

        /// <summary>
        /// Sets the fixed texts from the translation service. The per-row and filter-dependent
        /// texts come later, from SetDisplayTexts and FillLists.
        /// </summary>
        protected override void PreinitializeTranslations()
        {
            Title = TranslationsService.Translate("transporte");
            TabYesterdayText = TranslationsService.Translate("gestern");
            TabTodayText = TranslationsService.Translate("heute");
            TabTomorrowText = TranslationsService.Translate("morgen");
            TabAllText = TranslationsService.Translate("alle");
            ShowAllTransportsLabel = TranslationsService.Translate("alle_transporte_anzeigen");
            TransportsMissingTimerangeNotificationTitle = TranslationsService.Translate("hinweis");
            TransportsMissingTimerangeNotificationText = TranslationsService.Translate("derzeit_koennen_transporte_grund_daten");
            TransportsMissingTimerangeNotificationLink = TranslationsService.Translate("transporte_anzeigen");
            TransportsButtonText = TranslationsService.Translate("filtern__50691");
            // Draws the bar for the initial switch state, because the setter only redraws when the
            // value changes.
            UpdateGpsBar();
        }

        /// <summary>
        /// Reads the cached overview (the service fetches again once its 90-second cache is stale).
        /// </summary>
        protected override async Task OnViewAppeared()
        {
            // The switch state is read before loading, so the bar is current even when the load
            // fails or is skipped because another load is running.
            IsGpsTrackingOn = await Fleet.IsAvailableGpsSwitchState();
            await LoadTransports();
        }

        /// <summary>
        /// A filter comes back from the filter page, the GPS switch state from the GPS page.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is LeistungenFilter leistungenFilter)
            {
                // Replaces the filter and refilters the transports already loaded, without a
                // server call. The next LoadTransports reads the filter from the settings
                // repository again and overwrites this one.
                _transportsFilter = leistungenFilter;
                FillLists();
                // Logged after FillLists, so the count is the number of transports that passed the
                // new filter.
                Analytics.LogFirebaseEventWGSFilterLoadingItem(leistungenFilter, AllList.Count);
            }

            if (returnedData is GpsSwitchState gpsSwitchState)
                IsGpsTrackingOn = gpsSwitchState.Value;
        }

        /// <summary>
        /// Loads the transport's storyline; with navigation the transport opens when the data could
        /// be loaded, without it (guest session) the caller shows TransportDetailViewModel itself.
        /// </summary>
        public async Task FetchTransportDetails(object leistungsId, bool navigateToTransport)
        {
            // Each call replaces the previous view model; a null id becomes a null string.
            TransportDetailViewModel = new TransportDetailViewModel(leistungsId?.ToString());

            // InitialiseData reports whether loading worked. On false nothing is pushed, but the
            // view model stays set.
            var proceed = await TransportDetailViewModel.InitialiseData();

            if (navigateToTransport && proceed)
                await CoreMethods.PushPageModel<TransportContainerPageModel>(TransportDetailViewModel);
        }

        /// <summary>
        /// setRefreshing lets each tab's command reuse this method with its own spinner property.
        /// </summary>
        private async Task RefreshTransports(Action<bool> setRefreshing)
        {
            // A pull asks the server again instead of the cache.
            setRefreshing(true);
            // Invalidating first makes the following load bypass the service's cache. If a load is
            // already running, LoadTransports returns at once and the spinner clears without new
            // data, but the invalidation still applies to the next load.
            _transportsOverviewService.InvalidateTransportsMemory();
            await LoadTransports();
            setRefreshing(false);
        }

        private async Task LoadTransports()
        {
            // Guards against overlapping loads, such as the view appearing while a pull refresh
            // runs; the second call does nothing.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                PrepareServiceCallUi();

                // The stored filter is read on every load, and a missing one becomes an empty
                // filter. Null results from the service likewise become empty arrays, so the LINQ
                // calls below never see null.
                _transportsFilter = await _settingsRepository.GetTransportsFilter() ?? new LeistungenFilter();
                _transports = await _transportsOverviewService.RefreshTransportsOverview() ?? Array.Empty<Leistungen>();
                _namServices = await _transportsOverviewService.RefreshNamServicesOverview() ?? Array.Empty<NamServiceResponse>();
                IsVisibleTransportsMissingTimerangeNotification = _namServices.Any();

                // Plates and service ids of yesterday to tomorrow for the GPS push.
                await Fleet.SetListsForTransportsPushGps();

                // Must run before FillLists, because it sets FromPlannedDate, which both the sort
                // order and the day buckets use.
                foreach (var transport in _transports)
                    await SetDisplayTexts(transport);

                // The rows show a spinner until the open tasks are known.
                FillLists();
                // Ends the loading UI before the open-task request so the rows show while it runs.
                // The finally block calls it again for the error path.
                FinishServiceCallUi();

                // The second FillLists reapplies the open-task filter and the task summary, which
                // read MandatoryActionsResponse and NumberOfMandatoryActions from the rows.
                await _transportsOverviewService.RefreshMandatoryActionsOverview(_transports);
                FillLists();
            }
            catch (Exception e)
            {
                // Errors from any step go to the base handler. The lists keep whatever the last
                // FillLists put in them.
                await HandleException(e);
            }
            finally
            {
                FinishServiceCallUi();
                // Cleared last, so a new load can start only after the UI has been reset.
                IsBusy = false;
            }
        }

        private async Task SetDisplayTexts(Leistungen transport)
        {
            // A transport without a start milestone gets the default value. It sorts to the end,
            // falls into no day tab and shows only under all, and it counts as before yesterday
            // for the task summary.
            transport.FromPlannedDate = transport.VonTransportMeilenstein?.Meilenstein?.PlanZeitVon ?? default;
            // Without a milestone the formatter receives null.
            transport.FromPlannedDateFormatted = await _languageService.ConvertDateAndTimeToString(transport.VonTransportMeilenstein?.Meilenstein?.PlanZeitVon.DateTime);
            transport.ToPlannedDateFormatted = await _languageService.ConvertDateAndTimeToString(transport.NachTransportMeilenstein?.Meilenstein?.PlanZeitVon.DateTime);
            // The fixed labels are copied onto every row so the row template can bind to them
            // directly.
            transport.NoDriverAddedLabelText = TranslationsService.Translate("kein_fahrer_hinzugefuegt");
            transport.IncludingTripToDepotLabelText = TranslationsService.Translate("inkl_depotfahrt");
            transport.TransportDataMayVaryLabelText = TranslationsService.Translate("daten_koennen_konkrete_details_hinweis");
            transport.TransportsSavedFor30DaysLabelText = TranslationsService.Translate("transporte_fuer_30_tage_gespeichert");
        }

        /// <summary>
        /// Sorts the filtered transports into the day tabs by their planned start, newest first; the
        /// last row of "all" notes that transports are kept for 30 days.
        /// </summary>
        private void FillLists()
        {
            // Today is read once, so every bucket uses the same day even if the clock passes
            // midnight during the call.
            var today = DateTime.Today;
            // Filters first, then sorts by planned start, newest first. The sorted list feeds
            // every tab, so each tab keeps that order.
            var transports = _transports.Where(MatchesFilter).OrderByDescending(x => x.FromPlannedDate).ToList();

            // Only the last, oldest row after filtering gets the 30-day note; with no matching
            // transports no row gets it.
            foreach (var transport in transports)
                transport.IsVisibleTransportsSavedFor30DaysLabel = transport == transports.Last();

            // Buckets compare calendar days only, so a transport planned for 23:30 today lands in
            // TodayList. AllList also holds the rows outside these three days.
            YesterdayList.ReplaceRange(transports.Where(x => x.FromPlannedDate.Date == today.AddDays(-1)));
            TodayList.ReplaceRange(transports.Where(x => x.FromPlannedDate.Date == today));
            TomorrowList.ReplaceRange(transports.Where(x => x.FromPlannedDate.Date == today.AddDays(1)));
            AllList.ReplaceRange(transports);

            // Open tasks of transports before yesterday are only reachable through "all".
            HasPreviousMandatoryActions = _transports.Any(x => x.FromPlannedDate.Date < today.AddDays(-1) && x.NumberOfMandatoryActions > 0);
            // The check above reads the unfiltered _transports, so the task summary ignores the
            // active filter; the label text follows its result.
            PendingTasksLabelText = TranslationsService.Translate(HasPreviousMandatoryActions ? "gibt_vergangene_transporte_offenen_aufgaben" : "keine_offenen_aufgaben");

            // Example: search text "ab" plus the trailer-check switch count as 2, so the button
            // shows "(2)" and the no-results text refers to the filter.
            var activeCriteria = CountActiveFilterCriteria();
            IsFilterActive = activeCriteria > 0;
            ButtonFilterTextCount = $"({activeCriteria})";
            NoResultsLabelText = TranslationsService.Translate(IsFilterActive ? "ausgewaehlten_filterkriterien_konnten_treffer_ermittelt" : "derzeit_liegen_keine_ladungen_vor");

            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            IsVisibleYesterdayTransports = YesterdayList.Any();
            IsVisibleTodayTransports = TodayList.Any();
            IsVisibleTomorrowTransports = TomorrowList.Any();
            IsVisibleAllTransports = AllList.Any();
            // The notice about transports with missing time ranges takes the place of the task summary.
            IsVisiblePendingTasks = !IsVisibleTransportsMissingTimerangeNotification;

            // Example: SelectedTabIndex 2 with an empty TomorrowList shows the no-results text,
            // even when other tabs have rows.
            var selectedList = SelectedTabIndex switch
            {
                0 => YesterdayList,
                1 => TodayList,
                2 => TomorrowList,
                _ => AllList
            };
            IsVisibleNoResults = !selectedList.Any();
        }

        /// <summary>
        /// Text search (two characters or more) in the row's texts; open-task switches keep the
        /// transports with any of the chosen tasks; transport-type switches keep the chosen types.
        /// </summary>
        private bool MatchesFilter(Leistungen transport)
        {
            var filter = _transportsFilter;

            // Terms shorter than two characters are ignored, as in CountActiveFilterCriteria. The
            // term is lowered and string.Contains compares ordinally, so it matches only lowercase
            // text in FullSearchText.
            if (filter.TextSearch.Length >= 2 && !transport.FullSearchText.Contains(filter.TextSearch.ToLower()))
                return false;

            // With the open-task filter on, a transport stays if at least one of its open actions
            // is among the chosen ones. A transport without MandatoryActionsResponse has no
            // actions and is dropped.
            if (!filter.IsFilterOffMandatoryActions)
            {
                var actions = transport.MandatoryActionsResponse?.MandatoryActions ?? Array.Empty<string>();
                var wanted = new List<string>();
                if (filter.IncludeSendFreightDocuments) wanted.Add(MandatoryActionsType.FREIGHT_DOCUMENT_OPEN.ToString());
                if (filter.IncludeSendRejectedFreightDocuments) wanted.Add(MandatoryActionsType.FREIGHT_DOCUMENT_REJECTED.ToString());
                if (filter.IncludeTrailerCheck) wanted.Add(MandatoryActionsType.TRAILERCHECK.ToString());
                if (filter.IncludeDocumentLoadSecuring) wanted.Add(MandatoryActionsType.LOAD_SECURITY.ToString());
                if (filter.IncludedRecordArrivalDeparture) wanted.Add(MandatoryActionsType.ARRIVAL_DEPARTURE.ToString());

                // If no switch is set, wanted stays empty and no transport passes this check.
                if (!actions.Any(wanted.Contains))
                    return false;
            }

            // Once a type is selected, any transport type not listed below is dropped.
            if (filter.IsSelectedTransportType)
            {
                // Road transports carry no loading/unloading mark, so either road switch keeps them.
                var type = transport.StatusLeistungArtInfo;
                // Example: a BELADETRUCKING transport with only
                // IncludeTransportsTruckingUnLoadingOnly set gives false and is filtered out.
                var isWanted = (type == Leistungen.TransportType.STREET && (filter.IncludeTransportsRoadLoadingOnly || filter.IncludeTransportsRoadUnLoadingOnly)) ||
                               (type == Leistungen.TransportType.BELADETRUCKING && filter.IncludeTransportsTruckingLoadingOnly) ||
                               (type == Leistungen.TransportType.ENTLADETRUCKING && filter.IncludeTransportsTruckingUnLoadingOnly);

                if (!isWanted)
                    return false;
            }

            return true;
        }

        private int CountActiveFilterCriteria()
        {
            var filter = _transportsFilter;
            // Each true entry counts once, so the two road switches count as two criteria although
            // MatchesFilter treats them alike. IsFilterOffMandatoryActions and
            // IsSelectedTransportType are not counted.
            return new[]
            {
                filter.TextSearch.Length >= 2,
                filter.IncludeSendFreightDocuments,
                filter.IncludeSendRejectedFreightDocuments,
                filter.IncludeTrailerCheck,
                filter.IncludeDocumentLoadSecuring,
                filter.IncludedRecordArrivalDeparture,
                filter.IncludeTransportsRoadLoadingOnly,
                filter.IncludeTransportsRoadUnLoadingOnly,
                filter.IncludeTransportsTruckingLoadingOnly,
                filter.IncludeTransportsTruckingUnLoadingOnly
            }.Count(x => x);
        }

        private void UpdateGpsBar()
        {
            // Called from PreinitializeTranslations and the IsGpsTrackingOn setter. The on or off
            // suffix is appended as is to the translated text.
            ActivateGpsLabelText = IsGpsTrackingOn ? TranslationsService.Translate("gps_tracking") + " on" : TranslationsService.Translate("gps_tracking") + " off";
            ActivateGpsColor = IsGpsTrackingOn ? Colors.GpsTrackingOn : Colors.GpsTrackingOff;
        }
    }
}
