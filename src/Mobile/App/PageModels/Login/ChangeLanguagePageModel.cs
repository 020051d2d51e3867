/*
 * Builds the language picker list and switches the app language when a language cell is tapped.
 * InitializeUi fills a working list with a shared header cell plus one selectable cell per
 * supported language. It marks the cell whose code matches the stored language code, then swaps
 * the whole list into ListItems at once. PostInitializeTranslations supplies the header texts, and
 * every language cell runs ChangeLanguage, which applies SelectedItem's code, refreshes titles and
 * tutorials, then closes the page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class ChangeLanguagePageModel : BasePageModel
    {
        #region Fields
        private readonly ILanguageService _languageService;
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Created once in the constructor and reused on every rebuild, so the header texts set in
        /// PostInitializeTranslations land on the cell that is actually shown.
        /// </summary>
        private readonly LanguageHeaderCellViewModel _headerCellViewModel;
        private Command _changeLanguageCommand;
        #endregion

        #region Properties
        private ObservableRangeCollection<ICellViewModel> _listItems = new ObservableRangeCollection<ICellViewModel>();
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

        private List<ICellViewModel> _listItemsHelper = new List<ICellViewModel>();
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
        #endregion


        public ChangeLanguagePageModel(ILanguageService languageService, ISettingsRepository settingsRepository)
        {
            _languageService = languageService;
            _settingsRepository = settingsRepository;
            TopHorizontalLineVisible = true;

            _headerCellViewModel = new LanguageHeaderCellViewModel();
        }

        protected override async Task InitializeUi()
        {
            // Clearing first keeps repeated initialisation from stacking duplicate header and
            // language cells.
            ListItemsHelper.Clear();
            ListItemsHelper.Add(_headerCellViewModel);

            string currentLanguageCode = await _settingsRepository.GetLanguageCode();

            foreach (string languageCode in _languageService.GetSupportedLanguages())
            {
                SelectableCellViewModel selectableCellViewModel = new SelectableCellViewModel
                {
                    PrimaryIcon = _languageService.GetFlagIconName(languageCode),
                    Title = _languageService.GetLanguageName(languageCode),
                    Data = languageCode,
                    ItemCommand = ChangeLanguageCommand,
                    FontAttributes = FontAttributes.Bold
                };
                ListItemsHelper.Add(selectableCellViewModel);

                // The comparison ignores case, so a stored "DE" matches "de". If no code matches,
                // SelectedItem is not touched here and no cell starts selected.
                if (String.Equals(languageCode, currentLanguageCode, StringComparison.OrdinalIgnoreCase))
                {
                    SelectedItem = selectableCellViewModel;
                    selectableCellViewModel.Selected = true;
                }
            }

            // Fills the bound collection from the finished working list in a single call instead
            // of adding cells to it one by one.
            ListItems.ReplaceRange(ListItemsHelper);
        }

        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("andere_sprachen");
            _headerCellViewModel.Title = TranslationsService.Translate("kostenlos_in_27_sprachen_verfuegbar");
            _headerCellViewModel.Description = TranslationsService.Translate("bitte_sprache_waehlen");
        }




        /// <summary>
        /// Created lazily and shared by every language cell, so every tap runs the same
        /// ChangeLanguage handler.
        /// </summary>
        public Command ChangeLanguageCommand => _changeLanguageCommand ?? (_changeLanguageCommand = new Command(ChangeLanguage));
        /// <summary>
        /// The language code comes from SelectedItem, not from the tapped cell, so SelectedItem
        /// must already refer to the chosen cell when this runs.
        /// </summary>
        private async void ChangeLanguage()
        {
            try
            {
                PrepareServiceCallUi();

                await _languageService.ChangeLanguage(SelectedItem.Data);
                App.MasterDetailNavigationContainer?.SetTitles();

                // Update video tutorials for new language
                await App.SynchronizeVideoTutorials();

                SelectedItem.Selected = true;

                // The page is popped before the analytics event is logged, and the event records
                // the code that was just applied.
                await CoreMethods.PopPageModel(false, true);
                App.Firebase.LogEvent("WGS_language_select", new Parameter[] { new Parameter("WGS_language_new", SelectedItem.Data) });
            }
            catch (Exception e)
            {
                await HandleException(e, true);
            }
            // Reached both after success and after a handled exception, so the busy state started
            // by PrepareServiceCallUi ends either way.
            FinishServiceCallUi();
        }
    }
}
