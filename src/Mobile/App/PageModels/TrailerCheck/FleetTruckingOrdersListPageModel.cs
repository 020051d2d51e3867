/*
 * Shows trucking orders of two types for yesterday, today and tomorrow, one day at a time behind
 * three tabs. RefreshTruckingsInitial fetches orders, keeps only the EntladeTrucking and
 * DepotfahrtTrailerAufnehmen types, and sorts them newest first. It then files those dated within
 * one day of TodayDate into three bucket lists. The three Selected flags are kept mutually
 * exclusive: turning one on clears the others and fills ItemsList, the collection the page
 * displays, from its bucket. Data loads on the first appearance and on RefreshCommand.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.LoadDetailsInfo.Cells;
using GalroVex.Shared.Models.Search;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Linq;
using System.Threading.Tasks;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.TrailerCheck
{
    public class FleetTruckingOrdersListPageModel : BasePageModel
    {
        private readonly ILanguageService _languageService;
        private readonly ITruckingOverviewService _truckingOverviewService;
        /// <summary>
        /// Holds the last fetched result. After a successful refresh it contains only the two
        /// accepted order types, newest ProgramDate first. If a later fetch throws, the lists are
        /// rebuilt from this previous array.
        /// </summary>
        private TruckingOrderResponse[] _resultInitial;

        private TruckingOrderResponse[] ResultInitial
        {
            get => _resultInitial;
            set
            {
                if (Equals(_resultInitial, value))
                    return;
                _resultInitial = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reference day for the three buckets. Each refresh resets it to DateTime.Today, so a
        /// refresh after midnight shifts every bucket by one day.
        /// </summary>
        private DateTime _todayDate = DateTime.Today;

        private DateTime TodayDate {
            get => _todayDate;
            set
            { 
                if(Equals(_todayDate, value))
                    return;
                _todayDate= value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Field initializers run before this body, so the lists already exist when TodaySelected
        /// fills ItemsList from the still empty TodayList. Today is therefore the tab shown first.
        /// </summary>
        public FleetTruckingOrdersListPageModel(ILanguageService languageService, ITruckingOverviewService truckingOverviewService)
        {
            _languageService = languageService;
            _truckingOverviewService = truckingOverviewService;
            TodaySelected = true; 
        }

        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("trailercheck", shouldUppercaseFirst: false);
        }

        /// <summary>
        /// The tab texts are not set here. UpdateText sets them after each refresh because they
        /// include the bucket counts.
        /// </summary>
        protected override void PreinitializeTranslations()
        {
            CurrentOrdersLabelText = TranslationsService.Translate("auftraege", shouldUppercaseFirst: false);
            GeneralReviewButtonTitle = TranslationsService.Translate("kennzeichen_manuell_eingeben", shouldUppercaseFirst: false);
            GeneralReviewLabelText = TranslationsService.Translate("transport_liste_moechten_transportunabhaengigen_tr", shouldUppercaseFirst: false);
        }

        /// <summary>
        /// Content is dereferenced before any check, so it must be assigned before the view
        /// appears. While the page is busy, for example while RefreshCommand runs, the rest is
        /// skipped.
        /// </summary>
        protected override async Task OnViewAppeared()
        {
            Content.IsVisible = true;

            if (IsBusy)
                return;

            try
            {
                PrepareServiceCallUi();

                // Only the first appearance fetches data; later appearances just call
                // PrepareServiceCallUi and FinishServiceCallUi. IsFirstLoad is cleared even when
                // loading failed, so the next appearance does not retry.
                if (IsFirstLoad)
                {
                    try
                    {
                        await RefreshTruckingsInitial();
                    }
                    catch (Exception exception)
                    {
                        await HandleException(exception, showPopup: true);
                    }
                    finally
                    {
                        FinishServiceCallUi();
                    }

                    IsFirstLoad = false;
                }
            }
            catch (Exception exception)
            {
                await HandleException(exception, showPopup: true);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }
        /// <summary>
        /// Returns true whenever it runs to the end, including after a failed search whose error
        /// has already been shown.
        /// </summary>
        public async Task<bool> RefreshTruckingsInitial()
        {
            IsBusy = true;

            try
            {
                ResultInitial = await _truckingOverviewService.SearchInitial();
            }
            catch (Exception exception)
            {
                // A failing search is reported here and not rethrown. ResultInitial then keeps its
                // previous value, so the lists below are rebuilt from the last successful result.
                // On a first load that value is null, which leaves the buckets empty and the
                // visibility and margin unchanged.
                IsBusy = false;
                await HandleException(exception, showPopup: true);
            }

            TodayDate = DateTime.Today;

            // clean up lists
            YesterdayList.Clear();
            TodayList.Clear();
            TomorrowList.Clear();
            // ItemsList is emptied as well, so it stays empty if no tab flag is set when the
            // buckets are refilled.
            ItemsList.Clear();

            if (ResultInitial != null)
            {
                // Order types are compared as strings against the enum member names. Because of
                // the descending sort, each bucket receives its orders latest time first.
                ResultInitial = ResultInitial.Where(x => x.TruckingOrderType == TruckingType.EntladeTrucking.ToString() || x.TruckingOrderType == TruckingType.DepotfahrtTrailerAufnehmen.ToString())
                    .OrderByDescending(x => x.ProgramDate).ToArray();

                // Visibility and margin follow the count of accepted orders of any date, not only
                // those in the three-day window. An order from last week keeps the list visible
                // even if all three tabs are empty. With no orders at all, the label moves down to
                // a top margin of 50.
                if (ResultInitial.Length != 0)
                {
                    IsListVisible = true;
                    GeneralReviewLabelMargin = new Thickness(10, 5, 10, 5);
                }
                else
                {
                    GeneralReviewLabelMargin = new Thickness(10, 50, 10, 5);
                    IsListVisible = false;
                }

                // we are generating the new list with elements
                var today = TodayDate;
                // Example with TodayDate as day D: an order at D minus 1, 23:00 goes to
                // YesterdayList; one at D, 08:00 goes to TodayList; one at D plus 2 is skipped.
                // Only the date part is compared, so the time of day never moves an order between
                // buckets.
                foreach (var fullLoadOverview in ResultInitial)
                {
                    //we take only items of yesterday, today and tomorrow
                    if (fullLoadOverview.ProgramDate.HasValue &&
                    (fullLoadOverview.ProgramDate.Value.Date.Equals(today.Date.AddDays(-1)) ||
                    fullLoadOverview.ProgramDate.Value.Date.Equals(today.Date) ||
                    fullLoadOverview.ProgramDate.Value.Date.Equals(today.Date.AddDays(1))))
                    {
                        // Formatting is awaited for each order in turn, so the buckets fill in the
                        // sorted order.
                        var convertedTrailerLoadingDate =
                            await _languageService.ConvertDateToString(fullLoadOverview.ProgramDate);

                        var viewModel = new FleetTruckingOrdersListCellViewModel
                        {
                            Date = convertedTrailerLoadingDate,
                            Status = fullLoadOverview.TruckingOrderTypeText,
                            Id = fullLoadOverview.Positionnumber,
                            TrailerPlate = fullLoadOverview.TrailerLicensePlate,
                            ItemCommand = null
                        };

                        if (fullLoadOverview.ProgramDate != null)
                        {
                            // Days are taken from TodayDate, set at the start of each refresh,
                            // the same date the filter above uses.
                            if (fullLoadOverview.ProgramDate.Value.Date.Equals(TodayDate.AddDays(-1).Date))
                            {
                                YesterdayList.Add(viewModel);
                            }
                            if (fullLoadOverview.ProgramDate.Value.Date.Equals(TodayDate.Date))
                            {
                                TodayList.Add(viewModel);
                            }
                            if (fullLoadOverview.ProgramDate.Value.Date.Equals(TodayDate.AddDays(1).Date))
                            {
                                TomorrowList.Add(viewModel);
                            }

                        }

                    }
                }
            }

            // update the items list that display on the list view
            if (YesterdaySelected)
            {
                // The buckets were refilled but ItemsList was only cleared, and a Selected setter
                // returns early when its flag is unchanged. This step therefore reloads ItemsList
                // from the selected tab's bucket. Because the flags are mutually exclusive, at
                // most one of these three calls runs.
                ItemsList.ReplaceRange(YesterdayList);
            }
            if (TodaySelected)
            {
                ItemsList.ReplaceRange(TodayList);
            }
            if (TomorrowSelected)
            {
                ItemsList.ReplaceRange(TomorrowList);
            }

           
            // Tab labels are rebuilt after the buckets because they show each bucket's count.
            await UpdateText();

            IsBusy = false;

            return true;
        }

        private bool _isRefreshing;
        private StackLayout _content;
        private string _currentOrdersLabelText;
        private string _generalReviewButtonTitle;
        private string _generalReviewLabelText;
        private bool _isListVisible = true;
        private bool _isFirstLoad = true;
        /// <summary>
        /// Margin used before the first refresh. A refresh replaces it with a top margin of 5 or 50
        /// and a bottom margin of 5.
        /// </summary>
        private Thickness _generalReviewLabelMargin = new Thickness(10, 5, 10, 10);
        private string _yesterdayText;
        private string _todayText;
        private string _tomorrowText;

        /// <summary>
        /// Per-day buckets, refilled on each refresh. The page shows ItemsList, which stays the
        /// same instance while its contents are replaced from the selected bucket.
        /// </summary>
        private ObservableRangeCollection<ICellViewModel> _yesterdayList = new ObservableRangeCollection<ICellViewModel>();
        private ObservableRangeCollection<ICellViewModel> _todayList = new ObservableRangeCollection<ICellViewModel>();
        private ObservableRangeCollection<ICellViewModel> _tomorrowList = new ObservableRangeCollection<ICellViewModel>();
        private ObservableRangeCollection<ICellViewModel> _allList = new ObservableRangeCollection<ICellViewModel>();
        private ObservableRangeCollection<ICellViewModel> _itemsList = new ObservableRangeCollection<ICellViewModel>();


        /// <summary>
        /// Each command is created on first access and cached here, so every binding gets the same
        /// instance.
        /// </summary>
        private Command _refreshCommand;
        private Command _yesterdayCommand;
        private Command _todayCommand;
        private Command _tomorrowCommand;





        public StackLayout Content
        {
            get => _content;
            set
            {
                if (Equals(_content, value))
                    return;
                _content = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Each bindable property below raises PropertyChanged only when the new value differs.
        /// Strings are compared ordinally, so a change of case counts as a change.
        /// </summary>
        public string CurrentOrdersLabelText
        {
            get => _currentOrdersLabelText;
            set
            {
                if (string.Equals(_currentOrdersLabelText, value, StringComparison.Ordinal))
                    return;
                _currentOrdersLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string GeneralReviewButtonTitle
        {
            get => _generalReviewButtonTitle;
            set
            {
                if (string.Equals(_generalReviewButtonTitle, value, StringComparison.Ordinal))
                    return;
                _generalReviewButtonTitle = value;
                RaisePropertyChanged();
            }
        }

        public string GeneralReviewLabelText
        {
            get => _generalReviewLabelText;
            set
            {
                if (string.Equals(_generalReviewLabelText, value, StringComparison.Ordinal))
                    return;
                _generalReviewLabelText = value;
                RaisePropertyChanged();
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                RaisePropertyChanged();
            }
        }

        public bool IsListVisible
        {
            get => _isListVisible;
            set
            {
                if (_isListVisible == value)
                    return;
                _isListVisible = value;
                RaisePropertyChanged();
            }
        }
        public bool IsFirstLoad
        {
            get => _isFirstLoad;
            set
            {
                if (_isFirstLoad == value)
                    return;
                _isFirstLoad = value;
                RaisePropertyChanged();
            }
        }

        public Thickness GeneralReviewLabelMargin
        {

            get => _generalReviewLabelMargin;
            set
            {
                // Thickness compares by value, so assigning an equal margin raises no
                // notification.
                if (_generalReviewLabelMargin == value)
                    return;
                _generalReviewLabelMargin = value;
                RaisePropertyChanged();
            }
        }

        public string YesterdayText
        {
            get => _yesterdayText;
            set
            {
                if (string.Equals(_yesterdayText, value, StringComparison.Ordinal))
                    return;
                _yesterdayText = value;
                RaisePropertyChanged();
            }
        }

        public string TodayText
        {
            get => _todayText;
            set
            {
                if (string.Equals(_todayText, value, StringComparison.Ordinal))
                    return;
                _todayText = value;
                RaisePropertyChanged();
            }
        }

        public string TomorrowText
        {
            get => _tomorrowText;
            set
            {
                if (string.Equals(_tomorrowText, value, StringComparison.Ordinal))
                    return;
                _tomorrowText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// These colors have no setters; the Selected setters raise their change notifications. A
        /// selected tab uses Accent and White, the others Primary and InactiveTab.
        /// </summary>
        public Color YesterdayButtonColor => YesterdaySelected ? Colors.Accent : Colors.Primary;
        public Color TodayButtonColor => TodaySelected ? Colors.Accent : Colors.Primary;
        public Color TomorrowButtonColor => TomorrowSelected ? Colors.Accent : Colors.Primary;

        public Color YesterdayTabColor => YesterdaySelected ? Colors.White : Colors.InactiveTab;
        public Color TodayTabColor => TodaySelected ? Colors.White : Colors.InactiveTab;
        public Color TomorrowTabColor => TomorrowSelected ? Colors.White : Colors.InactiveTab;

        /// <summary>
        /// Replacing a bucket instance does not update ItemsList. Only the Selected handlers and
        /// RefreshTruckingsInitial copy buckets into it.
        /// </summary>
        public ObservableRangeCollection<ICellViewModel> YesterdayList
        {
            get => _yesterdayList;
            set
            {
                if (Equals(_yesterdayList, value))
                    return;

                _yesterdayList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableRangeCollection<ICellViewModel> TodayList
        {
            get => _todayList;
            set
            {
                if (Equals(_todayList, value))
                    return;

                _todayList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableRangeCollection<ICellViewModel> TomorrowList
        {
            get => _tomorrowList;
            set
            {
                if (Equals(_tomorrowList, value))
                    return;

                _tomorrowList = value;
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<ICellViewModel> AllList
        {
            get => _allList;
            set
            {
                if (Equals(_allList, value))
                    return;

                _allList = value;
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<ICellViewModel> ItemsList
        {
            get => _itemsList;
            set
            {
                if (Equals(_itemsList, value))
                    return;

                _itemsList = value;
                RaisePropertyChanged();
            }
        }

        private bool _yesterdaySelected;
        private bool _todaySelected;
        private bool _tomorrowSelected;

        /// <summary>
        /// Setter order: store the flag, announce both colors, run the handler (which may clear the
        /// other flags and refill ItemsList), then announce YesterdaySelected itself. Setting a
        /// flag to false only updates colors and notifications and does not select another tab, so
        /// all three flags can end up false.
        /// </summary>
        public bool YesterdaySelected
        {

            get => _yesterdaySelected;

            set
            {
                if (_yesterdaySelected == value)
                    return;

                _yesterdaySelected = value;
                RaisePropertyChanged(nameof(YesterdayButtonColor));
                RaisePropertyChanged(nameof(YesterdayTabColor));
                OnYesterdaySelectedChanged();
                RaisePropertyChanged(nameof(YesterdaySelected));
            }
        }

        /// <summary>
        /// Acts only when the flag was turned on. Clearing the other two flags re-enters their
        /// setters. Those setters return early if the flag is already false, and otherwise raise
        /// their color changes. Their handlers do nothing for false, so control never loops back
        /// here.
        /// </summary>
        private void OnYesterdaySelectedChanged()
        {
            if (YesterdaySelected)
            {
                TodaySelected = false;
                TomorrowSelected = false;
                ItemsList.ReplaceRange(YesterdayList);
            }
        }

        public bool TodaySelected
        {
            get => _todaySelected;
            set
            {
                if (_todaySelected == value)
                    return;

                _todaySelected = value;
                RaisePropertyChanged(nameof(TodayButtonColor));
                RaisePropertyChanged(nameof(TodayTabColor));
                OnTodaySelectedChanged();
                RaisePropertyChanged(nameof(TodaySelected));
            }
        }

        /// <summary>
        /// Mirrors the yesterday handler, using TodayList.
        /// </summary>
        private void OnTodaySelectedChanged()
        {
            if (TodaySelected)
            {
                YesterdaySelected = false;
                TomorrowSelected = false;
                ItemsList.ReplaceRange(TodayList);
            }
        }

        public bool TomorrowSelected
        {
            get => _tomorrowSelected;
            set
            {
                if (_tomorrowSelected == value)
                    return;

                _tomorrowSelected = value;
                RaisePropertyChanged(nameof(TomorrowButtonColor));
                RaisePropertyChanged(nameof(TomorrowTabColor));
                OnTomorrowSelectedChanged();
                RaisePropertyChanged(nameof(TomorrowSelected));
            }
        }

        private void OnTomorrowSelectedChanged()
        {
            if (TomorrowSelected)
            {
                YesterdaySelected = false;
                TodaySelected = false;
                ItemsList.ReplaceRange(TomorrowList);
            }
        }












        public Command RefreshCommand => _refreshCommand
         ?? (_refreshCommand = new Command(ExecuteRefreshCommand));


        /// <summary>
        /// Runs as async void under the Command, so every exception is caught here rather than left
        /// to escape. The finally block resets IsBusy and IsRefreshing whatever the outcome.
        /// </summary>
        private async void ExecuteRefreshCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            IsRefreshing = true;

            try
            {
                await RefreshTruckingsInitial();
            }
            catch (Exception ex)
            {
                await HandleException(ex, showPopup: true);
            }
            finally
            {
                IsBusy = false;
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Tab commands only set a flag to true. Tapping the tab that is already selected does
        /// nothing, because the setter returns early.
        /// </summary>
        public Command YesterdayCommand => _yesterdayCommand
         ?? (_yesterdayCommand = new Command(Yesterday));

        private void Yesterday()
        {
            YesterdaySelected = true;
        }

        public Command TodayCommand => _todayCommand
        ?? (_todayCommand = new Command(Today));

        private void Today()
        {
            TodaySelected = true;
        }

        public Command TomorrowCommand => _tomorrowCommand
         ?? (_tomorrowCommand = new Command(Tomorrow));

        private void Tomorrow()
        {
            TomorrowSelected = true;
        }

        /// <summary>
        /// Example: with 3 cells in TodayList, TodayText becomes the upper-cased "heute"
        /// translation, a newline and "(3)". The yesterday and tomorrow labels use the language
        /// service's date string for TodayDate minus or plus one day.
        /// </summary>
        private async Task UpdateText()
        {
            var yesterday = await _languageService.ConvertDateToString(TodayDate.AddDays(-1).Date);
            var tomorrow = await _languageService.ConvertDateToString(TodayDate.AddDays(1).Date);

            YesterdayText = yesterday + Environment.NewLine + "(" + YesterdayList.Count + ")";
            TodayText = TranslationsService.Translate("heute", shouldUppercaseFirst: false).ToUpperInvariant() + Environment.NewLine + "(" + TodayList.Count + ")";
            TomorrowText = tomorrow + Environment.NewLine + "(" + TomorrowList.Count + ")";
        }
    }
}
