/*
 * Abstract base for the app's FreshMvvm page models, supplying shared services, bindable state,
 * and common lifecycle, error and logout handling. Each appearance runs Reload1, then the base
 * appearing handler, then Reload2, which call the virtual hooks that subclasses override in a
 * fixed order and rebuild the shared popup configurations. One app-wide hourly timer, started by
 * the first instance, calls CheckMaintenanceStatus on whichever page model last ran Init. That
 * method and HandleServiceExceptions share the static IsMaintenance flag and swap the root
 * navigation container. HandleException sorts failures into connection, authorization,
 * service-error, certificate and generic cases, while the top-notification properties derive their
 * colors and visibility from type and text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Maintenance;
using Microsoft.Maui;
using Microsoft.Maui.Storage;
using Refit;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.Login;
using Microsoft.Maui.ApplicationModel;
using FreshMvvm.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels
{
    /// <summary>
    /// Every setter here raises PropertyChanged only when the value really changes, so bindings are
    /// not refreshed for repeated assignments of the same value.
    /// </summary>
    public abstract class BasePageModel : FreshBasePageModel
    {
        #region Services

        /// <summary>
        /// These service fields are filled once in the constructor and are not reassigned, so every
        /// method of one instance works against the same service objects.
        /// </summary>
        private readonly IMaintenanceService _maintenaceService;
        private readonly ILanguageService _langualgeService;
        private readonly ILoadsOverviewService _loadsOverviewService;
        private readonly IAuthenticationService _authService;


        #endregion

        #region Field

        /// <summary>
        /// Popup shown for a version mismatch. It is built only in ViewAppearingInitialization, so
        /// it stays null on a page model whose view has not yet appeared, and on popup page models.
        /// </summary>
        private ConfigurePopup _version;

        /// <summary>
        /// Connection-failure popup. It is built on appearance, or lazily by HandleException when
        /// it is still null.
        /// </summary>
        private ConfigurePopup _connectionFailurePopupConfig;

        /// <summary>
        /// Certificate-error popup, set only in ViewAppearingInitialization. Unlike the connection
        /// popup, HandleException does not build it lazily.
        /// </summary>
        private ConfigurePopup _connectionTrustPopupConfig;

        private INavigation _navigation;

        private INavigation _modalNavigation;

        /// <summary>
        /// Public fields that this class does not assign itself.
        /// </summary>
        public IReadOnlyList<Page> NavigationStack;
        public IReadOnlyList<Page> ModalNavigationStack;

        private bool _isBusy;

        /// <summary>
        /// Static, so the hourly maintenance timer is started at most once per process, whichever
        /// subclass is constructed first.
        /// </summary>
        private static bool _maintenanceTimerStarted;

        private ICellViewModel _selectedItem;

        private Command _impersonateTappedCommand;

        private Command<ICellViewModel> _itemTappedCommand;

        public ITranslationService TranslationsService;

        public ISettingsRepository SettingsRepository;

        #endregion

        #region Properties

        /// <summary>
        /// Declared with new, so it hides the base class's Navigation member. Code that reaches the
        /// object through the base type reads the base member instead.
        /// </summary>
        public new INavigation Navigation
        {
            get => _navigation;
            set
            {
                if (Equals(_navigation, value))
                    return;
                _navigation = value;
                RaisePropertyChanged();
            }
        }

        public INavigation ModalNavigation
        {
            get => _modalNavigation;
            set
            {
                if (Equals(_modalNavigation, value))
                    return;
                _modalNavigation = value;
                RaisePropertyChanged();
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy == value)
                    return;

                _isBusy = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Both flags are static and shared by every page model. IsMaintenance records whether the
        /// maintenance root container is currently registered.
        /// </summary>
        public static bool IsMaintenance { get; set; }
        public static bool IsLogin { get; set; }
   
        public ICellViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value)) return;
                _selectedItem = value;
                RaisePropertyChanged();
            }
        }

        public Command ImpersonateTappedCommand
        {
            get => _impersonateTappedCommand;
            set
            {
                if (Equals(_impersonateTappedCommand, value)) return;
                _impersonateTappedCommand = value;
                RaisePropertyChanged();
            }
        }
        
        public Command<ICellViewModel> ItemTappedCommand
        {
            get => _itemTappedCommand;
            set
            {
                if (Equals(_itemTappedCommand, value)) return;
                _itemTappedCommand = value;
                RaisePropertyChanged();
            }
        }

        public string CurrentContentLanguage
        {
            get => _currentContentLanguage;
            set
            {
                if (string.Equals(_currentContentLanguage, value, StringComparison.Ordinal))
                    return;
                _currentContentLanguage = value;
                RaisePropertyChanged();
            }
        }
        
        private string _currentContentLanguage;
        /// <summary>
        /// Starts as true. A subclass can set it to false to keep ShowMaintenanceInfo from pushing
        /// its warning popup while that page model is current.
        /// </summary>
        private bool _canShowWarningPopup = true;

        public bool CanShowWarningPopup
        {
            get => _canShowWarningPopup;
            set
            {
                if (_canShowWarningPopup == value)
                    return;
                _canShowWarningPopup = value;
                RaisePropertyChanged();
            }
        }

        private bool _impersonate;
        /// <summary>
        /// Copied from App.Impersonate in Reload1 each time the view appears, so it reflects the
        /// app-wide value as of the latest appearance.
        /// </summary>
        public bool Impersonate
        {
            get => _impersonate;
            set
            {
                if (_impersonate == value)
                    return;

                _impersonate = value;
                RaisePropertyChanged();
            }
        }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                _title = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Runs before Init, so CoreMethods-based navigation is not used here. Only the command
        /// objects are created, and they navigate later when executed.
        /// </summary>
        protected BasePageModel()
        {
            // Each service is resolved from the container and cast with as to its concrete class.
            // If the registered object is of another type, the field ends up null.
            SettingsRepository = App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;
            TranslationsService = App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService;
            _maintenaceService = App.ServiceProvider.GetService(typeof(IMaintenanceService)) as MaintenanceService;
            _langualgeService = App.ServiceProvider.GetService(typeof(ILanguageService)) as LanguageService;
            _loadsOverviewService = App.ServiceProvider.GetService(typeof(ILoadsOverviewService)) as LoadsOverviewService;
            _authService = App.ServiceProvider.GetService(typeof(IAuthenticationService)) as AuthenticationService;

            // Bound by list views. ItemTaped applies the selection rules for the tapped cell's
            // type.
            ItemTappedCommand = new Command<ICellViewModel>(ItemTaped);

            ImpersonateTappedCommand = new Command(async () =>
            {
                // call settings page and kill session to set new account
                await CoreMethods.SwitchSelectedRootPageModel<SettingsPageModel>();
                await LogoutAll();
            });

            // Runs the change handlers once with the initial field values. The title visibility
            // and the bar visibility both start false, and the colors come from the default
            // TopNotificationType. That default must be one of the handled members, or the
            // constructor throws.
            OnTopNotificationTitleChanged();
            OnTopNotificationTypeChanged();
            OnTopNotificationVerticalBarVisibleChanged();
            
            // The flag is set before the timer is scheduled, so page models constructed while
            // Task.Run is still pending do not start a second timer.
            if (!_maintenanceTimerStarted)
            {
                _maintenanceTimerStarted = true;
                Task.Run(() =>
                {
                    // Returning true from the callback keeps this timer repeating, so the maintenance
                    // check runs once an hour for as long as the app lives. Only one timer is started
                    // app-wide, and it runs the check on the current App.BasePageModel.
                    Application.Current.Dispatcher.StartTimer(new TimeSpan(hours: 1, minutes: 0, seconds: 0), ScheduledMaintenanceForCurrent);
                });
            }
        }

        /// <summary>
        /// The timer calls this method and keeps repeating while it returns true. With no current
        /// page model it still returns true, so the timer survives until a page model calls Init.
        /// </summary>
        private static bool ScheduledMaintenanceForCurrent()
        {
            return App.BasePageModel?.SchedueledMantenace() ?? true;
        }

        /// <summary>
        /// Each Init makes this instance the one the maintenance timer uses. Popups and other page
        /// models that pass through Init take over that role as well.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            App.BasePageModel = this;
            
            // Falls back to the master-detail container when FreshMvvm has not assigned a
            // navigation service to this page model.
            if (CurrentNavigationService == null)
            {
                SetCurrentNavigationService(App.MasterDetailNavigationContainer);
            }
        }

        #endregion

        #region Start Dismiss

        /// <summary>
        /// The check is only queued on the main thread, and the method returns true at once. The
        /// timer therefore never waits for the check and never stops because of its result.
        /// </summary>
        private bool SchedueledMantenace()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await CheckMaintenanceStatus();
            });

            return true;
        }

        /// <summary>
        /// Swaps the root container only on a transition. Entering maintenance registers the
        /// maintenance page and sets the flag. Leaving it registers the synchronization page and
        /// clears the flag. A repeated positive result returns early and shows no warning.
        /// </summary>
        public async Task CheckMaintenanceStatus()
        {
            try
            {
                // A failure here or in any later step is caught below and only logged, so a failed
                // check leaves IsMaintenance and the current root unchanged.
                bool maintenance = await _maintenaceService.IsInMaintenance();

                if (maintenance)
                {
                    // Already in maintenance: the container is not registered again, and
                    // ShowMaintenanceInfo is skipped.
                    if (IsMaintenance)
                        return;

                    App.RegisterNavigationContainer<MaintanancePageModel>();

                    IsMaintenance = true;
                }
                else
                {
                    // Clearing the flag only after a switch back means a plain negative result
                    // with no prior maintenance changes nothing, and execution goes straight on to
                    // the warning check.
                    if (IsMaintenance)
                    {
                        App.RegisterNavigationContainer<SynchronizationPageModel>();

                        IsMaintenance = false;
                    }
                }

                // Reached on entering maintenance and on every negative result, so an
                // upcoming-maintenance warning can appear as part of any periodic check.
                await ShowMaintenanceInfo();
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Error: " + e.Message);
            }
        }

        /// <summary>
        /// The virtual hooks below do nothing here. Reload1 and Reload2 call them in this order on
        /// each appearance: InitializeUiSynch, PreinitializeTranslations, InitializeUi,
        /// OnViewAppeared, PostInitializeTranslations.
        /// </summary>
        protected virtual Task InitializeUi()
        {
            return Task.CompletedTask;
        }

        protected virtual void PostInitializeTranslations()
        {
        }

        protected virtual void PreinitializeTranslations()
        {
        }

        protected virtual void InitializeUiSynch()
        {
        }

        protected virtual Task OnViewAppeared()
        {
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// A new GUID gives each call a distinct file name with a .jpg extension, for example
        /// "&lt;guid&gt;.jpg".
        /// </summary>
        public static string NewImageFilename()
        {
            return $"{Guid.NewGuid().ToString()}.jpg";
        }

        #endregion

        #region Maintenance

        /// <summary>
        /// Shows the upcoming-maintenance warning at most once, as recorded by the maintenance
        /// service, and only while CanShowWarningPopup is true on the current page model.
        /// </summary>
        private async Task ShowMaintenanceInfo()
        {


            // The block is skipped only when both the login page and the maintenance page report
            // themselves visible. If either one is not visible, the warning check runs.
            if (!LoginPageModel.Visible || !MaintanancePageModel.Visible)
            {
                if (await _maintenaceService.IsMaintenanceWarning())
                {
                    MaintenanceResponse warning = await _maintenaceService.LoadLocalMaintenanceInfo();

                    //If popup msg show was shown skip else show popup msg.
                    if (!await _maintenaceService.CheckWarningPopupAlreadyShown() && CanShowWarningPopup)
                    {
                        // The warning is marked as shown before the popup is built and pushed. A
                        // failure while formatting the dates or pushing still counts as shown, and
                        // the error is caught in CheckMaintenanceStatus.
                        await _maintenaceService.SetWarningPopupShown();

                        // The start and end of the maintenance window come from the locally stored
                        // maintenance info and are formatted by the language service for the
                        // current language.
                        ConfigurePopup popupConfig = new ConfigurePopup()
                        {
                            Title = TranslationsService.Translate("wichtiger_hinweis", false),
                            Content = $"{TranslationsService.Translate("wartung_bestimmter_zeitraum_nicht_verfuegbar", false)} {await _langualgeService.ConvertDateAndTimeToString(warning.MaintenanceStart)}.  {TranslationsService.Translate("ende_wartungsarbeiten", false)} {await _langualgeService.ConvertDateAndTimeToString(warning.MaintenanceEnd)}.",
                            OkText = TranslationsService.Translate("ok", false),
                        };

                        // Pushed as a modal popup through the PopupBasePageModel, with the
                        // configuration passed as its init data.
                        await CoreMethods.PushPageModel<PopupBasePageModel>(popupConfig, true);
                    }
                }
            }
        }

        #endregion

        #region Notification

        private string _topNotificationTitle;

        /// <summary>
        /// Setting the title also recomputes TopNotificationTitleVisibility before PropertyChanged
        /// for the title fires. A blank or whitespace title hides the title.
        /// </summary>
        public string TopNotificationTitle
        {
            get => _topNotificationTitle;
            set
            {
                if (string.Equals(_topNotificationTitle, value, StringComparison.Ordinal))
                    return;
                _topNotificationTitle = value;
                OnTopNotificationTitleChanged();
                RaisePropertyChanged();
            }
        }

        private void OnTopNotificationTitleChanged()
        {
            // Uses IsNullOrWhiteSpace, so a title of only spaces counts as absent. For example, "
            // " gives false and "Error" gives true.
            TopNotificationTitleVisibility = !string.IsNullOrWhiteSpace(TopNotificationTitle);
        }

        private Color _topNotificationVerticalBarColor;

        public Color TopNotificationVerticalBarColor
        {
            get => _topNotificationVerticalBarColor;
            set
            {
                if (Equals(_topNotificationVerticalBarColor, value))
                    return;
                _topNotificationVerticalBarColor = value;
                RaisePropertyChanged();
            }
        }

        private Color _topNotificationTitleColor;

        public Color TopNotificationTitleColor
        {
            get => _topNotificationTitleColor;
            set
            {
                if (Equals(_topNotificationTitleColor, value))
                    return;
                _topNotificationTitleColor = value;
                RaisePropertyChanged();
            }
        }

        private TopNotificationType _topNotificationType;

        /// <summary>
        /// Changing the type recolors the background, the vertical bar and the title in one step
        /// through OnTopNotificationTypeChanged.
        /// </summary>
        public TopNotificationType TopNotificationType
        {
            get => _topNotificationType;
            set
            {
                if (_topNotificationType == value)
                    return;
                _topNotificationType = value;
                OnTopNotificationTypeChanged();
                RaisePropertyChanged();
            }
        }

        private Color _topNotificationBackgroundColor;

        public Color TopNotificationBackgroundColor
        {
            get => _topNotificationBackgroundColor;
            set
            {
                if (Equals(_topNotificationBackgroundColor, value))
                    return;
                _topNotificationBackgroundColor = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Maps each notification type to three colors. Most types use their strong color for both
        /// the bar and the title. The two bonus-program types instead reuse their vertical bar
        /// colors for the title.
        /// </summary>
        private void OnTopNotificationTypeChanged()
        {
            switch (TopNotificationType)
            {
                case TopNotificationType.Error:
                    TopNotificationBackgroundColor = Colors.Error;
                    break;
                case TopNotificationType.Info:
                    TopNotificationBackgroundColor = Colors.Info;
                    break;
                case TopNotificationType.Warning:
                    TopNotificationBackgroundColor = Colors.Warning;
                    break;
                case TopNotificationType.Success:
                    TopNotificationBackgroundColor = Colors.Success;
                    break;
                case TopNotificationType.BonusProgramNote:
                    TopNotificationBackgroundColor = Colors.BonusProgramNoteBackgroundColor;
                    break;
                case TopNotificationType.BonusprogramError:
                    TopNotificationBackgroundColor = Colors.BonusProgramErrorBackgroundColor;
                    break;
                case TopNotificationType.Note:
                    TopNotificationBackgroundColor = Colors.Note;
                    break;
                // Any enum value not listed throws. A new TopNotificationType member must be added
                // to all three switches, or setting it throws ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (TopNotificationType)
            {
                case TopNotificationType.Error:
                    TopNotificationVerticalBarColor = Colors.ErrorStrong;
                    break;
                case TopNotificationType.Info:
                    TopNotificationVerticalBarColor = Colors.InfoStrong;
                    break;
                case TopNotificationType.Warning:
                    TopNotificationVerticalBarColor = Colors.WarningStrong;
                    break;
                case TopNotificationType.Success:
                    TopNotificationVerticalBarColor = Colors.SuccessStrong;
                    break;
                case TopNotificationType.BonusProgramNote:
                    TopNotificationVerticalBarColor = Colors.BonusProgramNoteVerticalBarColor;
                    break;
                case TopNotificationType.BonusprogramError:
                    TopNotificationVerticalBarColor = Colors.BonusProgramErrorVerticalBarColor;
                    break;
                case TopNotificationType.Note:
                    TopNotificationVerticalBarColor = Colors.NoteStrong;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // For example, Warning gives a background of Colors.Warning, with the bar and title
            // both set to Colors.WarningStrong.
            switch (TopNotificationType)
            {
                case TopNotificationType.Error:
                    TopNotificationTitleColor = Colors.ErrorStrong;
                    break;
                case TopNotificationType.Info:
                    TopNotificationTitleColor = Colors.InfoStrong;
                    break;
                case TopNotificationType.Warning:
                    TopNotificationTitleColor = Colors.WarningStrong;
                    break;
                case TopNotificationType.Success:
                    TopNotificationTitleColor = Colors.SuccessStrong;
                    break;
                case TopNotificationType.BonusProgramNote:
                    TopNotificationTitleColor = Colors.BonusProgramNoteVerticalBarColor;
                    break;
                case TopNotificationType.BonusprogramError:
                    TopNotificationTitleColor = Colors.BonusProgramErrorVerticalBarColor;
                    break;
                case TopNotificationType.Note:
                    TopNotificationTitleColor = Colors.NoteStrong;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool _topNotification;

        /// <summary>
        /// Shows or hides the whole notification area. The title, description and colors keep their
        /// values while it is hidden.
        /// </summary>
        public bool TopNotification
        {
            get => _topNotification;
            set
            {
                if (_topNotification == value)
                    return;
                _topNotification = value;
                RaisePropertyChanged();
            }
        }

        private bool _topNotificationTitleVisibility;

        public bool TopNotificationTitleVisibility
        {
            get => _topNotificationTitleVisibility;
            set
            {
                if (_topNotificationTitleVisibility == value)
                    return;
                _topNotificationTitleVisibility = value;
                RaisePropertyChanged();
            }
        }

        private string _topNotificationDescription;

        public string TopNotificationDescription
        {
            get => _topNotificationDescription;
            set
            {
                if (string.Equals(_topNotificationDescription, value, StringComparison.Ordinal))
                    return;
                _topNotificationDescription = value;
                RaisePropertyChanged();
            }
        }

        private bool _topHorizontalLineVisible;

        public bool TopHorizontalLineVisible
        {
            get => _topHorizontalLineVisible;
            set
            {
                if (_topHorizontalLineVisible == value)
                    return;
                _topHorizontalLineVisible = value;
                RaisePropertyChanged();
            }
        }

        private bool _topNotificationVerticalBarVisible;

        /// <summary>
        /// The value written here does not stick when it changes. The handler called next
        /// overwrites it based on whether a title or a description is present.
        /// </summary>
        public bool TopNotificationVerticalBarVisible
        {
            get => _topNotificationVerticalBarVisible;
            set
            {
                if (_topNotificationVerticalBarVisible == value)
                    return;
                _topNotificationVerticalBarVisible = value;
                // Called after the field is updated, and before PropertyChanged for the value the
                // handler settles on.
                OnTopNotificationVerticalBarVisibleChanged();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Recomputes the flag through the property. If the computed value differs from the one
        /// just stored, the setter runs this handler once more with the same result, and then stops
        /// because the value is unchanged.
        /// </summary>
        private void OnTopNotificationVerticalBarVisibleChanged()
        {
            // For example, with title null and description "Saved", the bar ends up visible. With
            // both blank it ends up hidden, whatever value was requested.
            if (string.IsNullOrWhiteSpace(TopNotificationTitle) &&
                string.IsNullOrWhiteSpace(TopNotificationDescription))
            {
                TopNotificationVerticalBarVisible = false;
                return;
            }

            TopNotificationVerticalBarVisible = true;
        }

        private FormattedString _bonusProgramTopNotificationTitle;

        public FormattedString BonusProgramTopNotificationTitle
        {
            get => _bonusProgramTopNotificationTitle;
            set
            {
                if (Equals(_bonusProgramTopNotificationTitle, value))
                    return;
                _bonusProgramTopNotificationTitle = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region HandleExceptions

        /// <summary>
        /// Runs as async void, so FreshMvvm does not wait for it. Reload1 completes before the base
        /// handler runs, and Reload2 starts only after that.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            // The translation cache is ensured here, so every hook in Reload2 can translate texts
            // without loading them itself.
            await Reload1();
            base.ViewIsAppearing(sender, e);
            await Reload2();
        }

        /// <summary>
        /// Public, so a page model can rerun the first half of the appearance sequence outside the
        /// lifecycle, for example after a language change.
        /// </summary>
        public async Task Reload1()
        {
            Impersonate = App.Impersonate;
            await TranslationsService.EnsureTranslationCache();
            InitializeUiSynch();
            PreinitializeTranslations();
        }

        /// <summary>
        /// ViewAppearingInitialization runs before the subclass hooks, so popup configurations are
        /// rebuilt with current translations before any of them can trigger an error popup.
        /// </summary>
        public async Task Reload2()
        {
            ViewAppearingInitialization();
            await InitializeUi();
            await OnViewAppeared();
            PostInitializeTranslations();
        }

        /// <summary>
        /// Shows the shared loading overlay with the constant loading text. HandleException always
        /// hides it, so callers that pass their errors there need not hide it themselves.
        /// </summary>
        public void PrepareServiceCallUi()
        {
            UserDialogs.Instance.ShowLoading(Constants.LoadingIndicatorText);
        }

        public void FinishServiceCallUi()
        {
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Rebuilds the connection, certificate and version popup configurations on every
        /// appearance. Their translated texts therefore follow the language that is active when the
        /// view appears.
        /// </summary>
        private void ViewAppearingInitialization()
        {
            // Popup page models skip this, so their own certificate and version popup fields stay
            // null.
            if (this is PopupBasePageModel)
            {
                return;
            }

            InitConnectionFailurePopupConfig();
            // Unlike the other popups, the title and content here are fixed English text and do
            // not go through the translation service.
            _connectionTrustPopupConfig = new ConfigurePopup()
            {
                Title = "Service Error", Content = "The remote server's certificate is expired or invalid. Please try again later!", OkImage = "header_rotate_left",
                OkText = TranslationsService.Translate("ok", false), OkCommand = new Command(() => { })
            };

            // The content joins two translation keys with a space. The OK button opens the store
            // page for the running platform, using the iOS store address on iOS and the Android
            // store address on every other platform.
            _version = new ConfigurePopup()
            {
                Title = TranslationsService.Translate("version", false),
                Content = TranslationsService.Translate(new[] { "neue_app_version_verfuegbar", "bitte_app_store_intallieren_version" }, " "),
                OkText = TranslationsService.Translate("ok"),
                OkCommand = new Command(async () =>
                {
                    await Browser.OpenAsync(
                        Device.RuntimePlatform == Device.iOS
                            ? new Uri("https://itunes.apple.com/app/galrovex/id000000000")
                            : new Uri(
                                "https://play.google.com/store/apps/details?id=com.example.galrovex"));
                })
            };
        }

        /// <summary>
        /// Only forwards to the base handler.
        /// </summary>
        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
        }

        /// <summary>
        /// Routes a failure to one response, in this order: a connection check, API status codes
        /// 401 and 400, a silent platform-not-ready case, I/O-type errors, certificate errors, and
        /// finally a generic service popup. When showPopup is false the popups are suppressed, but
        /// the logout and service-error handling still run.
        /// </summary>
        public async Task HandleException(Exception e, bool showPopup = true)
        {
            // The loading overlay is hidden before anything else, so it disappears even for a null
            // exception.
            FinishServiceCallUi();
            
            if (e == null) return;
            
            try
            {
                // The device's connectivity is checked first. With no connection, the connection
                // popup is shown, whatever kind of exception arrived.
                CheckInternet.EnsureInternetConnected();
            }
            catch (Exception exception)
            {
                // Other exceptions from the connectivity check are swallowed, and the original
                // exception is then handled by the steps below.
                if (exception is NoInternetException)
                {
                    if (showPopup)
                    {
                        if (_connectionFailurePopupConfig == null) InitConnectionFailurePopupConfig();

                        await CoreMethods.PushPageModel<PopupBasePageModel>(_connectionFailurePopupConfig, true);
                    }
                    return;
                }
            }

            // Refit signals non-success HTTP responses with ApiException, which carries the status
            // code and the response body.
            if (e is ApiException ex)
            {
                if (ex.StatusCode == HttpStatusCode.Unauthorized)
                {
                     // Logout is async void and is not awaited, so this method returns while the
                     // logout and navigation are still running.
                     Logout();
                    return;
                }
                // A 400 response is expected to carry an ErrorResponse body. When it parses to a
                // non-null value, the handling is delegated and ends here. A null body falls
                // through to the generic checks below.
                if (ex.StatusCode == HttpStatusCode.BadRequest)
                {
                    try
                    {
                        ErrorResponse response = await ex.GetContentAsAsync<ErrorResponse>();

                        if (response != null)
                        {
                            await HandleServiceExceptions(response, showPopup);
                            return;
                        }
                    }
                    catch
                    {
                        // If reading the body throws, this popup is pushed regardless of
                        // showPopup. Control then continues to the checks below, and the generic
                        // popup at the end can be pushed as well.
                        await CoreMethods.PushPageModel<PopupBasePageModel>(new ConfigurePopup()
                        {
                            Title = TranslationsService.Translate("login_fehler", false),
                            Content = TranslationsService.Translate("service_fehler_bitte_erneut", false),
                            OkText = TranslationsService.Translate("ok", false),
                        }, true);
                    }
                }
            }

            // An exception whose message is exactly this text is ignored without a popup. The
            // comparison is ordinal and case-sensitive.
            if (e.Message.Equals("Platform is not created"))
            {
                return;
            }

            // These types are treated as connection failures. The popup configuration is built on
            // demand when the view has not yet appeared.
            if (e is IOException || e is NoInternetException || e is WebException)
            {
                if (showPopup)
                {
                    if (_connectionFailurePopupConfig == null) InitConnectionFailurePopupConfig();

                    await CoreMethods.PushPageModel<PopupBasePageModel>(_connectionFailurePopupConfig, true);
                }
                return;
            }

            // TLS validation failures arrive wrapped in HttpRequestException. The inner exceptions
            // are searched for known marker texts.
            if (e is HttpRequestException httpRequestException)
            {
                // The messages are lowercased and compared with lowercased markers, so the match
                // ignores case. For example, an inner message containing "Certificate has expired"
                // matches "certificate".
                var exceptions = httpRequestException.InnerExceptions();
                if (exceptions.Any(x => x.Message.ToLower().Contains("CERTIFICATE".ToLower())))
                {
                    if (showPopup)
                    {
                        // _connectionTrustPopupConfig is set only when the view has appeared and
                        // this is not a popup page model. Otherwise the value pushed here is null.
                        await CoreMethods.PushPageModel<PopupBasePageModel>(_connectionTrustPopupConfig, true);
                    }
                    return;
                }
                
                // A second marker for certificate-path validation errors, which the first marker
                // does not match. It leads to the same trust popup.
                if (exceptions.Any(x => x.Message.ToLower().Contains("CertPathValidatorException".ToLower())))
                {
                    if (showPopup)
                    {
                        await CoreMethods.PushPageModel<PopupBasePageModel>(_connectionTrustPopupConfig, true);
                    }
                    return;
                }
            }

            // Anything not handled above gets the generic service-error popup. A failure while
            // pushing it is only logged, so HandleException does not throw from this step.
            if (showPopup)
            {
                try
                {
                    await CoreMethods.PushPageModel<PopupBasePageModel>(new ConfigurePopup()
                    {
                        Title = TranslationsService.Translate("login_fehler", false),
                        Content = TranslationsService.Translate("service_fehler_bitte_erneut", false),
                        OkText = TranslationsService.Translate("ok", false),
                    }, true);
                }
                catch (Exception innerException)
                {
                    Console.WriteLine(@"Error: " + innerException.Message);
                }
            }
        }

        /// <summary>
        /// The checks are separate if statements, but all of them compare the same ErrorType. At
        /// most one branch runs for a given response, and unknown types do nothing.
        /// </summary>
        public async Task HandleServiceExceptions(ErrorResponse errorResponse, bool showPopup = true)
        {
            // ErrorType comes from the parsed 400 response body.
            var exceptionType = errorResponse.ErrorType;

            if (exceptionType == ErrorType.ImageIsNull)
            {
                UserDialogs.Instance.HideLoading();

                // The single & evaluates both operands. A popup appears only when the server sent
                // a non-blank ErrorMessage and showPopup is true.
                if (!string.IsNullOrWhiteSpace(errorResponse.ErrorMessage) & showPopup)
                {
                    string eMesssage;

                    // When the response carries an exception object with a code, that code and its
                    // cause are shown on two lines. For example, Code "E12" and Cause "missing
                    // photo" give "E12\nmissing photo".
                    if (errorResponse.LkwException != null && !string.IsNullOrEmpty(errorResponse.LkwException.Code))
                    {
                        eMesssage = errorResponse.LkwException.Code + "\n" + errorResponse.LkwException.Cause;
                        await ShowErrorMessage2(eMesssage);
                    }
                    else
                    {
                        // ShowErrorMessage ignores both arguments and always shows the translated
                        // connection-check message.
                        await ShowErrorMessage(null, null);
                    }
                }
            }

            // Switches the root to the maintenance page at once, without waiting for the hourly
            // check. The shared flag lets the next negative check switch back.
            if (exceptionType == ErrorType.UnderMaintenance)
            {
                App.RegisterNavigationContainer<MaintanancePageModel>();
                IsMaintenance = true;
            }

            if (exceptionType == ErrorType.VersionMismatch)
            {
                // Uses the version popup built on appearance. On a page model whose view has not
                // appeared, that field is still null.
                await CoreMethods.PushPageModel<PopupBasePageModel>(_version, true);
            }

            if (exceptionType == ErrorType.PartnerNumber)
            {
                await UserDialogs.Instance.AlertAsync(TranslationsService.Translate(new[] { "haben_derzeit_keine_firma_ausgewaehlt", "aendern_ihre_einstellungen" }, " "));
            }

            // The notification is stored on LoginPageModel before the logout, so the login page
            // shown next can display it.
            if (exceptionType == ErrorType.UserRights)
            {
                LoginPageModel.Notification = new Notification()
                {
                    Show = true,
                    Type = TopNotificationType.Error,
                    Title = TranslationsService.Translate("achtung", false),
                    Text = TranslationsService.Translate(new[] { "unbekannter_fehler", "bitte_ueberpruefen_zugangsdaten_schreibweise_gross", "sollte_problem_ihren_persoenlichen_ansprechpartner" }, " ")
                };
                // This logout pops to the root before registering the login container.
                await LogoutAll();
            }

            // Validation failure for postal code or city. The popup has no cancel button.
            if (exceptionType == ErrorType.ZipOrCity)
            {
                ConfigurePopup modelPopup = new ConfigurePopup()
                {
                    Title = TranslationsService.Translate("eingabe_korrekt_unvollstaendig", false),
                    Content = TranslationsService.Translate("bitte_geben_gueltige_plzort", false),
                    OkText = TranslationsService.Translate("ok", false),
                    CancelVisible = false,
                };

                await CoreMethods.PushPageModel<PopupBasePageModel>(modelPopup, true);
            }

            // Reuses the connection-check message for a failed load application.
            if (exceptionType == ErrorType.ApplyForLoad)
            {
                ConfigurePopup modelPopup = new ConfigurePopup()
                {
                    Title = TranslationsService.Translate("login_fehler", false),
                    Content = TranslationsService.Translate("service_fehler_internetverbindung_ueberpruefen", false),
                    OkText = TranslationsService.Translate("ok", false),
                    CancelVisible = false,
                };

                await CoreMethods.PushPageModel<PopupBasePageModel>(modelPopup, true);
            }

            // The popup title is translated, but the body is the server's ErrorMessage as sent,
            // without translation.
            if (exceptionType == ErrorType.Keycloak)
            {
                UserDialogs.Instance.HideLoading();

                string title = TranslationsService.Translate("bitte_versuchen_sie_es_erneut", false);
                string text = errorResponse.ErrorMessage;

                await ShowKeycloakErrorMessage(title, text);
            }
        }

        /// <summary>
        /// Error routing for the transport-detail screens. A proxy-authentication (407) result
        /// prompts the user to log in again. An ApiException with 401 or 403 logs out. Other
        /// failures, except unmatched WebException and HttpRequestException, go to HandleException.
        /// </summary>
        public async Task HandleTransportDetailError(Exception e)
        {
            if (e is ApiException apiEx)
            {
                int errorCode = (int)apiEx.StatusCode;

                // The proxy-authentication check is made before the status-code branches, so a
                // response it recognises never reaches the 401/403 logout.
                if (BonusProgramHelpers.IsProxyAuthenticationRequired(apiEx))
                {
                    await CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(new ConfigurePopup()
                    {
                        Title = TranslationsService.Translate("hinweis", false),
                        Content = TranslationsService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = TranslationsService.Translate("abbrechen", false),
                        OkText = TranslationsService.Translate("zum_login", false)
                    });
                }
                else if (errorCode == 401 || errorCode == 403)
                {
                    // LogoutAll2 does not pop to the root. It only registers the login container
                    // and logs the screen event.
                    await LogoutAll2();
                }
                else
                {
                    // Any other API status gets the full HandleException routing, with popups
                    // enabled.
                    await HandleException(e, true);
                }
            }
            else if (e is WebException webEx)
            {
                // The 407 status is read through a helper for WebException. A WebException without
                // that status is not handled further here, and no popup is shown.
                if (BonusProgramHelpers.GetAndroidProxyAuthenticationRequired(webEx) == 407)
                {
                    // A guest session is ended before the prompt appears, so choosing to log in
                    // starts from a logged-out state.
                    if (App.IsGuestLoginSession)
                    {
                        await GuestSession.Logout();
                    }

                    await CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(new ConfigurePopup()
                    {
                        Title = TranslationsService.Translate("hinweis", false),
                        Content = TranslationsService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = TranslationsService.Translate("abbrechen", false),
                        OkText = TranslationsService.Translate("zum_login", false)
                    });
                }
            }
            else if (e is HttpRequestException httpEx)
            {
                // Same as the branch above, but the status is read through the
                // HttpRequestException helper. Other HttpRequestExceptions get no further handling
                // here.
                if (BonusProgramHelpers.GetIOSProxyAuthenticationRequired(httpEx) == 407)
                {
                    if (App.IsGuestLoginSession)
                    {
                        await GuestSession.Logout();
                    }

                    await CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(new ConfigurePopup()
                    {
                        Title = TranslationsService.Translate("hinweis", false),
                        Content = TranslationsService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = TranslationsService.Translate("abbrechen", false),
                        OkText = TranslationsService.Translate("zum_login", false)
                    });
                }
            }
            else
            {
                // Exceptions of any other type get the general handling.
                await HandleException(e, true);
            }
        }
        
        /// <summary>
        /// Both parameters are unused. The popup always shows the translated connection-check
        /// texts.
        /// </summary>
        public async Task ShowErrorMessage(string title, string text)
        {
            ConfigurePopup popupConfig = new ConfigurePopup()
            {
                Title = TranslationsService.Translate("login_fehler", false),
                Content = TranslationsService.Translate("service_fehler_internetverbindung_ueberpruefen", false),
                OkText = TranslationsService.Translate("ok", false),
                CancelVisible = false
            };

            await CoreMethods.PushPageModel<PopupBasePageModel>(popupConfig, true);
        }
        
        /// <summary>
        /// Shows the given text as the body under the translated error title, without translating
        /// the text.
        /// </summary>
        public async Task ShowErrorMessage2(string errorText)
        {
            ConfigurePopup popupConfig = new ConfigurePopup()
            {
                Title = TranslationsService.Translate("login_fehler", false),
                Content = errorText,
                OkText = TranslationsService.Translate("ok", false),
                CancelVisible = false
            };

            await CoreMethods.PushPageModel<PopupBasePageModel>(popupConfig, true);
        }

        /// <summary>
        /// Uses the caller's title and text unchanged. Only the OK label is translated.
        /// </summary>
        public async Task ShowKeycloakErrorMessage(string title, string text)
        {
            ConfigurePopup popupConfig = new ConfigurePopup()
            {
                Title = title,
                Content = text,
                OkText = TranslationsService.Translate("ok", false),
                CancelVisible = false
            };

            await CoreMethods.PushPageModel<PopupBasePageModel>(popupConfig, true);
        }

        /// <summary>
        /// The same texts as the generic popup in HandleException, but without the cancel button,
        /// for callers that catch their own errors.
        /// </summary>
        public async Task ShowServiceErrorTryAgain()
        {
            ConfigurePopup modelPopup = new ConfigurePopup()
            {
                Title = TranslationsService.Translate("login_fehler", false),
                Content = TranslationsService.Translate("service_fehler_bitte_erneut", false),
                OkText = TranslationsService.Translate("ok", false),
                CancelVisible = false,
            };

            await CoreMethods.PushPageModel<PopupBasePageModel>(modelPopup, true);
        }

        /// <summary>
        /// The type is set first, so the colors are right before the area appears. Setting the
        /// title updates its visibility.
        /// </summary>
        protected void ShowTopNotification(TopNotificationType topNotificationType, string topNotificationTitle, string topNotificationDescription, bool showVerticalBar = false)
        {
            TopNotificationType = topNotificationType;
            TopNotificationTitle = topNotificationTitle;
            TopNotificationDescription = topNotificationDescription;
            TopNotification = true;
            // The bar flag is applied last, after the title and description are in place. When
            // this assignment changes the flag, its handler sets the bar from whether a title or
            // description is present, not from showVerticalBar.
            TopNotificationVerticalBarVisible = showVerticalBar;
        }

        /// <summary>
        /// Only hides the area. The type, the texts and the colors stay, so showing it again by
        /// setting TopNotification alone redisplays the previous content.
        /// </summary>
        protected void HideTopNotification()
        {
            TopNotification = false;
        }

        #endregion

        #region Other

        /// <summary>
        /// The item must not be null, because CellType is read before the null-conditional calls
        /// below.
        /// </summary>
        private void ItemTaped(ICellViewModel selectedItem)
        {
            // Selectable, partner-number and relation cells clear the previous item's Selected
            // flag before replacing it, so only one of them appears selected. The other listed
            // types only replace SelectedItem and run the item's command.
            switch (selectedItem.CellType)
            {
                case CellType.Selectable:

                    // Only the old item's Selected flag is cleared here. Setting Selected on the
                    // new item is left to its own command or binding.
                    if (SelectedItem != null)
                        SelectedItem.Selected = false;

                    SelectedItem = selectedItem;
                    selectedItem?.ItemCommand?.Execute(null);
                    break;
                case CellType.PartnerNumber:

                    if (SelectedItem != null)
                        SelectedItem.Selected = false;

                    SelectedItem = selectedItem;
                    selectedItem?.ItemCommand?.Execute(null);
                    break;
                case CellType.Relation:

                    if (SelectedItem != null)
                        SelectedItem.Selected = false;

                    SelectedItem = selectedItem;
                    selectedItem?.ItemCommand?.Execute(null);
                    break;
                case CellType.Navigation:
                case CellType.Header:
                case CellType.Switch:
                case CellType.LoadOverview:
                case CellType.ContactCellViewModel:
                case CellType.LoadDetailsFooterCellViewModel:
                case CellType.LoadingPointCellViewModel:
                case CellType.ContactPerson:
                case CellType.LanguageHeader:
                case CellType.LoadsOverviewHeader:
                case CellType.ExportDutiesCellViewModel:
                case CellType.TrainFerryCellViewModel:
                case CellType.NavigationEntry:
                case CellType.NavigationButton:
                case CellType.SectionTitle:
                case CellType.LoadSearchResult:
                case CellType.NavigationDateCellViewModel:
                case CellType.EntryCellViewModel:
                case CellType.RelationHeader:
                case CellType.ContactResult:
                case CellType.SupportCellViewModel:
                case CellType.SpacingCellViewModel:
                case CellType.EditorCellViewModel:
                case CellType.TruckingOverview:
                case CellType.FleetDamageCellViewModel:
                case CellType.FleetDamageTiresCellViewModel:
                case CellType.GpmDocsNavigationCellViewModel:
                case CellType.GpmDocumentCellViewModel:
                case CellType.FleetTruckingOrdersListCellViewModel:
                case CellType.NavigationFleetDocumentCellViewModel:
                case CellType.TrainingDocumentsCellViewModel:
                    // These cell types never clear the previous item's Selected flag, so a
                    // highlighted item of a selectable type stays highlighted when one of these is
                    // tapped.
                    SelectedItem = selectedItem;
                    selectedItem?.ItemCommand?.Execute(null);
                    break;
                default:
                    // Any cell type not listed throws. New CellType members must be added to this
                    // switch.
                    throw new Exception("Take a look at switch in BasePageModel");
            }
        }
        
        private Command _logoutCommand;
        /// <summary>
        /// Created on first access and then reused, so every binding sees the same command
        /// instance.
        /// </summary>
        public Command LogoutCommand => _logoutCommand ??
                                        (_logoutCommand = new Command(Logout));

        /// <summary>
        /// Async void, because Command takes a void action. Failures in the logout navigation are
        /// routed to HandleException and do not escape to the command.
        /// </summary>
        private async void Logout()
        {
            try
            {
                await LogoutAll();
            }
            catch (Exception e)
            {
                await HandleException(e);
            }
        }
        
        /// <summary>
        /// Failures to clear the cached loads or to log out at the service are only logged.
        /// Navigation to the login page happens in every case, so the user leaves the session even
        /// when the server call fails.
        /// </summary>
        public async Task LogoutAll()
        {
            try
            {
                await _loadsOverviewService.InvalidateLoadsMemory();
                await _authService.Logout();
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Error: " + e.Message);
            }

            // Pops to the root without animation before the root container is replaced, so no
            // pushed pages remain on the old stack.
            await CoreMethods.PopToRoot(false);

            // Makes the login page the app's root navigation container.
            App.RegisterNavigationContainer<LoginPageModel>();

            // Logs a screen_view analytics event with the screen name login, after the navigation
            // has been set up.
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
        }

        /// <summary>
        /// Same sequence as LogoutAll, except that the current stack is not popped to its root
        /// before the login container is registered.
        /// </summary>
        public async Task LogoutAll2()
        {
            try
            {
                await _loadsOverviewService.InvalidateLoadsMemory();
                await _authService.Logout();
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Error: " + e.Message);
            }

            App.RegisterNavigationContainer<LoginPageModel>();

            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
        }

        /// <summary>
        /// The first and last moves are fixed, and the loop runs repeat-2 times. For example,
        /// repeat 4 (the default) gives 5, -10, 10, -10, 10, 0: six steps of 50 ms, 300 ms in total.
        /// A repeat of 2 or less gives only the nudge to 5 and back.
        /// </summary>
        public async Task Shake(View dots, int repeat = 4)
        {
            // Duration in milliseconds of each single move.
            uint duration = 50;

            await dots.TranslateTo(5, 0, duration, Easing.Linear);

            // Shake dots in login form
            for (int shake = 1; shake < repeat - 1; shake++)
            {
                await dots.TranslateTo(-10, 0, duration, Easing.Linear);
                await dots.TranslateTo(10, 0, duration, Easing.Linear);
            }

            // Always ends back at the view's original position, whatever the repeat count.
            await dots.TranslateTo(0.0, 0.0, duration, Easing.Linear);
        }

        #endregion

        #region ConditionalInit

        /// <summary>
        /// Called on every appearance, and lazily by HandleException when the field is still null.
        /// The texts are translated at the time of the call.
        /// </summary>
        private void InitConnectionFailurePopupConfig()
        {
            _connectionFailurePopupConfig = new ConfigurePopup()
            {
                Title = TranslationsService.Translate("verbindung", false),
                Content = TranslationsService.Translate("service_fehler_internetverbindung_ueberpruefen", false),
                OkImage = "header_rotate_left",
                OkText = TranslationsService.Translate("ok", false),
                OkCommand = new Command(() => { })
            };
        }

        #endregion
    }
}
