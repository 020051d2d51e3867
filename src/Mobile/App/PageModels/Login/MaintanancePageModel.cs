/*
 * Shows a maintenance screen with three parts: a warning banner giving the maintenance end time, a
 * two-item menu for changing language and opening a contact page, and a release text. It then
 * polls until maintenance is over. InitializeUi builds the menu cells, PostInitializeTranslations
 * gives them titles, and OnViewAppeared shows the banner from locally stored info. A five-minute
 * timer started in InitializeUiSynch calls Check on each tick until the page disappears. Once the
 * service reports no maintenance, Check registers the synchronization container, which decides the
 * next screen.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class MaintanancePageModel : BasePageModel
    {
        private readonly IMaintenanceService _maintenanceService;
        private readonly ILanguageService _languageService;
        private ICellViewModel _changeLanguageCell;
        private ICellViewModel _contactCell;
        private string _maintenanceEndTime;
        private string _releaseText;

        public MaintanancePageModel(
            ILanguageService languageService,
            IMaintenanceService maintenanceService)
        {
            _languageService = languageService;
            _maintenanceService = maintenanceService;

            TopHorizontalLineVisible = true;
        }

        /// <summary>
        /// Private bindable wrapper for the language cell. Like the contact cell wrapper below, the
        /// setter skips assignment and notification when the same instance is set again.
        /// </summary>
        private ICellViewModel _changeLanguageBaseCell
        {
            get => _changeLanguageCell;
            set
            {
                if (Equals(_changeLanguageCell, value))
                {
                    return;
                }
                _changeLanguageCell = value;
                RaisePropertyChanged(() => _changeLanguageBaseCell);
            }
        }

        private ICellViewModel _contactBaseCell
        {
            get => _contactCell;
            set
            {
                if (Equals(_contactCell, value))
                {
                    return;
                }
                _contactCell = value;
                RaisePropertyChanged(() => _contactBaseCell);
            }
        }

        /// <summary>
        /// Static, so every instance of this page model shares it. The timer callback reads it to
        /// decide whether to keep running.
        /// </summary>
        public static bool Visible { get; set; }
        public string ReleaseText
        {
            get => _releaseText;
            set
            {
                if (string.Equals(_releaseText, value))
                {
                    return;
                }
                _releaseText = value;
                RaisePropertyChanged(() => ReleaseText);
            }
        }

        public ObservableRangeCollection<ICellViewModel> ListItemsMaintenance
        {
            get => _ListItemsMaintenance;
            set
            {
                if (Equals(_ListItemsMaintenance, value))
                {
                    return;
                }
                _ListItemsMaintenance = value;
                RaisePropertyChanged(() => ListItemsMaintenance);
            }
        }
        private ObservableRangeCollection<ICellViewModel> _ListItemsMaintenance = new ObservableRangeCollection<ICellViewModel>();

        protected override void InitializeUiSynch()
        {
            base.InitializeUiSynch();
            Visible = true;
            // A StartTimer callback is rescheduled as long as it returns true, so the timer lives
            // until Visible turns false. The first tick comes five minutes after start, not
            // immediately.
            Task.Run(() =>
            {
                Application.Current.Dispatcher.StartTimer(new System.TimeSpan(0, 5, 0), Callback);
            });
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Makes the next timer tick return false, which stops the polling. A Check already
            // queued for an earlier tick still runs.
            Visible = false;
        }

        bool Callback()
        {
            // The check is queued on the main thread and not awaited. Callback therefore returns
            // at once with the current Visible value, not with the result of the check.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Check();
            });
            return Visible;
        }

        private async Task Check()
        {
            bool isMaintenanceActive = await _maintenanceService.IsInMaintenance();

            // Maintenance is over, so control passes to the synchronization page model's container
            // and the maintenance flag is cleared.
            if (!isMaintenanceActive)
            {
                App.RegisterNavigationContainer<SynchronizationPageModel>();
                IsMaintenance = false;
                return;
            }
            // Still in maintenance, so the banner is shown again with whatever maintenance info is
            // stored locally at this tick.
            IsMaintenance = true;
            await ShowMaintenanceStatus();
        }

        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("wartungsarbeiten");

            // Both cells are null until InitializeUi assigns them, so this step depends on
            // InitializeUi having run first.
            _changeLanguageBaseCell.Title = TranslationsService.Translate("andere_sprachen");
            _contactBaseCell.Title = TranslationsService.Translate("kontakt");
        }

        protected async Task ShowMaintenanceStatus()
        {
            var loadMaintenanceInfo = await _maintenanceService.LoadLocalMaintenanceInfo();
            // If no info is stored, a null end is passed to the converter. The message is built
            // from two translated texts, a space, the end time and a closing period.
            _maintenanceEndTime = await _languageService.ConvertDateAndTimeToString(loadMaintenanceInfo?.MaintenanceEnd);
            ShowTopNotification(
                TopNotificationType.Warning,
                TranslationsService.Translate("wichtiger_hinweis"),
                $"{TranslationsService.Translate("wartung_login_nicht_verfuegbar")} {TranslationsService.Translate("ende_wartungsarbeiten")} {_maintenanceEndTime}.");
        }

        protected override async Task OnViewAppeared()
        {
            // The banner reads only locally stored info, so it shows what was stored before
            // FetchMaintenanceInfo runs.
            await ShowMaintenanceStatus();
            await _maintenanceService.FetchMaintenanceInfo();
        }

        protected override async Task InitializeUi()
        {
            // Titles are left unset here; PostInitializeTranslations fills them in.
            _changeLanguageBaseCell = new NavigationCellViewModel
            {
                PrimaryIcon = "navi_language",
                ItemCommand = new Command(async () =>
                {
                    await CoreMethods.PushPageModel<ChangeLanguagePageModel>(true);
                })
            };

            _contactBaseCell = new NavigationCellViewModel
            {
                PrimaryIcon = "navi_contact",
                ItemCommand = new Command(async () =>
                {
                    await Browser.OpenAsync(await GetContactLink());
                })
            };

            // ReplaceRange swaps the whole list content, so repeated initialization leaves exactly
            // these two cells.
            ListItemsMaintenance.ReplaceRange(new List<ICellViewModel>
            {
                _changeLanguageBaseCell,
                _contactBaseCell
            });
            string currentLanguage = await _languageService.GetCurrentSelectedLanguage();

            // The stored language code goes straight into CultureInfo, so it must be a culture
            // name CultureInfo accepts, or the constructor throws.
            ReleaseText = Helpers.Version.GetRelaseText(new CultureInfo(currentLanguage));
        }

        private async Task<string> GetContactLink()
        {
            // The URL is resolved on each tap, so a language changed after the page loaded still
            // gives the matching contact URL.
            var contactUrlService = new ContactUrls();
            string currentLanguage = await _languageService.GetCurrentSelectedLanguage();
            return contactUrlService.GetContactUrl(currentLanguage);
        }
    }
}
