/*
 * Shows POI categories as switch cells and stores which ones are enabled. On first appearance,
 * GetPoisCategories loads the categories from the POI service and the saved on/off settings. It
 * builds one cell per category under a header, picks an icon by type, and swaps the list into
 * ListItems. RefreshCommand runs the same load without the busy overlay. Tapping a cell runs
 * SaveFilterCategories, which flips that cell, writes the state of every category cell back to
 * settings and logs the change. Init must run before any load, because it creates both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Pois
{
    public class PoisFilterPageModel : BasePageModel
    {
        #region Fields
        private readonly IRalraliaPoisService _ralraliaPoisService;
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Maps each category type key to its display name, as returned by GetPoiCategories. Keys
        /// become cell Types and values become cell Names.
        /// </summary>
        private Dictionary<string, string> _poisCategoriesValue;
        private StackLayout _content;
        private string _notificationText;
        private bool _isVisibleNotification;
        private ObservableRangeCollection<ICellViewModel> _listItems;
        private List<ICellViewModel> _listItemsHelper;
        /// <summary>
        /// Starts true so that the first OnViewAppeared triggers the load.
        /// </summary>
        private bool _isFirstLoad = true;
        private bool _isRefreshing;
        private Command _refreshCommand;
        #endregion


        #region Properties

        private Dictionary<string, string> _poisCategories
        {
            get { return _poisCategoriesValue; }
            set
            {
                if (Equals(_poisCategoriesValue, value))
                    return;
                _poisCategoriesValue = value;
                RaisePropertyChanged("_poisCategories");
            }
        }

        public StackLayout Content
        {
            get { return _content; }
            set
            {
                if (Equals(_content, value))
                    return;
                _content = value;
                RaisePropertyChanged("Content");
            }
        }

        public string NotificationText
        {
            get { return _notificationText; }
            set
            {
                if (String.Equals(_notificationText, value, StringComparison.Ordinal))
                    return;
                _notificationText = value;
                RaisePropertyChanged("NotificationText");
            }
        }

        public bool IsVisibleNotification
        {
            get { return _isVisibleNotification; }
            set
            {
                if (_isVisibleNotification == value)
                    return;
                _isVisibleNotification = value;
                RaisePropertyChanged("IsVisibleNotification");
            }
        }

        public ObservableRangeCollection<ICellViewModel> ListItems
        {
            get { return _listItems; }
            set
            {
                if (Equals(_listItems, value))
                    return;
                _listItems = value;
                RaisePropertyChanged("ListItems");
            }
        }

        public List<ICellViewModel> ListItemsHelper
        {
            get { return _listItemsHelper; }
            set
            {
                if (Equals(_listItemsHelper, value))
                    return;
                _listItemsHelper = value;
                RaisePropertyChanged("ListItemsHelper");
            }
        }

        public bool IsFirstLoad
        {
            get { return _isFirstLoad; }
            set
            {
                if (_isFirstLoad == value)
                    return;
                _isFirstLoad = value;
                RaisePropertyChanged("IsFirstLoad");
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }
        #endregion


        public PoisFilterPageModel(IRalraliaPoisService ralraliaPoisService, ISettingsRepository settingsRepository)
        {
            _ralraliaPoisService = ralraliaPoisService;
            _settingsRepository = settingsRepository;
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Both lists are created here rather than at declaration, so GetPoisCategories depends
            // on Init having run first.
            ListItems = new ObservableRangeCollection<ICellViewModel>();
            ListItemsHelper = new List<ICellViewModel>();
        }

        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("poifilter");
        }

        protected override void PreinitializeTranslations()
        {
            NotificationText = TranslationsService.Translate("hier_koennen_poikategorien_auswaehlen_karte");
        }

        protected override async Task OnViewAppeared()
        {
            //get filter settings for each category and populate to cells
            if (IsFirstLoad)
            {
                await GetPoisCategories();
                // Cleared even when the load failed, because GetPoisCategories handles its own
                // exceptions. Later appearances only show Content, and RefreshCommand is what
                // reloads.
                IsFirstLoad = false;
            }
            Content.IsVisible = true;
        }

        /// <summary>
        /// When isRefreshing is true (the RefreshCommand path), it skips PrepareServiceCallUi and
        /// FinishServiceCallUi and leaves progress display to IsRefreshing.
        /// </summary>
        private async Task GetPoisCategories(bool isRefreshing = false)
        {
            try
            {
                if (!isRefreshing)
                    PrepareServiceCallUi();

                // Both lists are emptied before any await, so the view shows no cells until the
                // rebuilt list is swapped in.
                ListItems.Clear();
                ListItemsHelper.Clear();

                HeaderCellViewModel headerCellViewModel = new HeaderCellViewModel
                {
                    Title = TranslationsService.Translate("kategorien")
                };
                ListItemsHelper.Add(headerCellViewModel);

                _poisCategories = await _ralraliaPoisService.GetPoiCategories();

                // With no categories, the method returns before ReplaceRange, so ListItems stays
                // empty and not even the header shows. The finally block still ends the busy
                // state.
                if (_poisCategories.Count == 0)
                    return;

                Dictionary<string, bool> _poisCategorySettings = await _settingsRepository.GetPoisCategories();

                // Dictionary keys are unique, so comparing each pair with the last pair flags
                // exactly one cell as IsLastInSequence.
                KeyValuePair<string, string> lastPoisItem = _poisCategories.Last();
                // Declared outside the loop, so when no settings were saved it stays default for
                // every category and every switch starts on.
                KeyValuePair<string, bool> poisCategorySetting = default(KeyValuePair<string, bool>);
                foreach (KeyValuePair<string, string> kvp in _poisCategories)
                {

                    if (_poisCategorySettings != null)
                        poisCategorySetting = _poisCategorySettings.FirstOrDefault(x => x.Key == kvp.Key);

                    PoisCategoryCellViewModel poisCategoryCellViewModel = kvp.Equals(lastPoisItem) ? new PoisCategoryCellViewModel
                    {
                        Type = kvp.Key,
                        Name = kvp.Value,
                        SwitchState = poisCategorySetting.Key != null ? poisCategorySetting.Value : true,
                        IsLastInSequence = true
                    } : new PoisCategoryCellViewModel
                    {
                        Type = kvp.Key,
                        Name = kvp.Value,
                        SwitchState = poisCategorySetting.Key != null ? poisCategorySetting.Value : true,
                    };
                    // Each command captures its own cell, so a tap saves starting from the cell
                    // that was tapped.
                    poisCategoryCellViewModel.ItemCommand = new Command(async () => await SaveFilterCategories(poisCategoryCellViewModel));

                    //poi category icons and corrseponding poi category types from API, since it uses different translations
                    switch (poisCategoryCellViewModel.Type)
                    {
                        case "TANKSTELLE":
                            poisCategoryCellViewModel.Icon = "poi_tankstelle";
                            break;
                        case "PARKPLATZ":
                        // Both parking types share one icon while remaining separate cells and
                        // separate settings.
                        case "SICHERHEITSPARKPLATZ":
                            poisCategoryCellViewModel.Icon = "poi_parkplatz";
                            break;
                        case "WERKSTATT":
                            poisCategoryCellViewModel.Icon = "poi_werkstatt";
                            break;
                        case "REIFENWERKSTATT":
                            poisCategoryCellViewModel.Icon = "poi_reifenwerkstatt";
                            break;
                        case "WASCHMOEGLICHKEIT":
                            poisCategoryCellViewModel.Icon = "poi_waschmoeglichkeit";
                            break;
                        case "DEPOT":
                            poisCategoryCellViewModel.Icon = "poi_depot";
                            break;
                        case "CHECKPOINT":
                            poisCategoryCellViewModel.Icon = "poi_checkpoint";
                            break;
                        case "HOTEL":
                            poisCategoryCellViewModel.Icon = "poi_hotel";
                            break;
                        default:
                            // Any type not listed above gets the fallback icon.
                            poisCategoryCellViewModel.Icon = "poi_undefined";
                            break;
                    }

                    ListItemsHelper.Add(poisCategoryCellViewModel);
                }
                ListItems.ReplaceRange(ListItemsHelper);
            }
            catch (Exception e)
            {
                await HandleException(e, true);
            }
            finally
            {
                if (!isRefreshing)
                    FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Flips the tapped cell, then rebuilds the settings map from every category cell in
        /// ListItems and hands the whole map to SetPoisCategories, not just the changed entry.
        /// Example: with PARKPLATZ and SICHERHEITSPARKPLATZ both on, tapping PARKPLATZ turns it
        /// off. The saved map holds PARKPLATZ=false and SICHERHEITSPARKPLATZ=false, and the secure
        /// parking switch is then turned off to match.
        /// </summary>
        private async Task SaveFilterCategories(PoisCategoryCellViewModel poisCategoryCellViewModel)
        {
            // The flip happens before the map is built, so the saved and logged values are the new
            // state.
            poisCategoryCellViewModel.SwitchState = !poisCategoryCellViewModel.SwitchState;
            Dictionary<string, bool> _poisCategorySettings = new Dictionary<string, bool>();
            #region SecSpots-hardfix
            //API treats truck parkings and secure truck parkings as one poi category
            //app splits it in two isntead, and secure truck parkings are hardfixed
            PoisCategoryCellViewModel truckParkingsSecurityPoisCategoryCellViewModel = null;
            #endregion
            // Dictionary.Add throws if two cells share a Type. The cells come from dictionary
            // keys, so each Type appears only once.
            foreach (ICellViewModel listItem in ListItems)
            {
                if (listItem is PoisCategoryCellViewModel poisCategoryCell)
                {
                    #region SecSpots-hardfix
                    // Only a tap on the parking cell carries the secure parking entry along.
                    // Tapping the secure parking cell itself saves just its own new state.
                    if (poisCategoryCellViewModel.Type == "PARKPLATZ" && poisCategoryCell.Type == "SICHERHEITSPARKPLATZ")
                    {
                        truckParkingsSecurityPoisCategoryCellViewModel = poisCategoryCell;
                        _poisCategorySettings.Add(poisCategoryCell.Type, poisCategoryCellViewModel.SwitchState);
                    } 
                    else
                        _poisCategorySettings.Add(poisCategoryCell.Type, poisCategoryCell.SwitchState);
                    #endregion
                }
            }
            await _settingsRepository.SetPoisCategories(_poisCategorySettings);
            // Set only after the save has been awaited without throwing.
            App.IsPoisRefreshNeeded = true;

            #region SecSpots-hardfix

            switch (poisCategoryCellViewModel.Type)
            {
                case "PARKPLATZ":
                    if (truckParkingsSecurityPoisCategoryCellViewModel != null)
                        truckParkingsSecurityPoisCategoryCellViewModel.SwitchState = poisCategoryCellViewModel.SwitchState;
                    break;
            }
            #endregion


            // Logs the tapped cell's new state, for example "off" right after a category is
            // switched off.
            string state = poisCategoryCellViewModel.SwitchState ? "on" : "off";
            Parameter[] parameters = { new Parameter("WGS_categorie", poisCategoryCellViewModel.Type), new Parameter("WGS_toggle", state) };
            App.Firebase.LogEvent("WGS_pois_filter", parameters);
        }

        public Command RefreshCommand => _refreshCommand ?? (_refreshCommand = new Command(ExecuteRefreshCommand));


        /// <summary>
        /// IsRefreshing stays true until the reload finishes, including a reload whose exception
        /// was handled inside GetPoisCategories.
        /// </summary>
        private async void ExecuteRefreshCommand()
        {
            IsRefreshing = true;
            await GetPoisCategories(true);
            IsRefreshing = false;
        }
    }
}
