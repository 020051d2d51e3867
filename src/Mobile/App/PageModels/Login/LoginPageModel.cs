/*
 * Drives the login screen: it holds the bound email and password fields, enables login only when
 * both are non-blank, and passes them to the authentication service. After a successful login,
 * DoLogin sends the user to the support, terms, partner-number or main container, whichever
 * matches first. InitializeUi builds five navigation cells, and PostInitializeTranslations sets
 * their titles, so it assumes InitializeUi has already run. Each time the view appears it shows
 * top notifications for maintenance, for the static Notification and for deep-link outcomes. A
 * dispatcher timer polls the maintenance state every five minutes while the static Visible flag
 * stays true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.Videos;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Maintenance;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Version = GalroVex.Mobile.App.Helpers.Version;

namespace GalroVex.Mobile.App.PageModels.Login;

public class LoginPageModel : BasePageModel
{
    /// <summary>
    /// Services are injected once in the constructor and used by the commands, the maintenance
    /// checks and the post-login routing.
    /// </summary>
    private readonly ILanguageService _languageService;
    private readonly IAuthenticationService _authenticationService;
    private readonly ITermsOfUseService _termsOfUseService;
    private readonly IMaintenanceService _maintenanceService;
    private readonly ISettingsRepository _settingsRepository;
    
    /// <summary>
    /// The five cell properties below raise change notifications only when a different instance is
    /// assigned; InitializeUi assigns new instances every time it runs.
    /// </summary>
    private ICellViewModel _changeLanguageBaseCell;
    private ICellViewModel ChangeLanguageBaseCell
    {
        get => _changeLanguageBaseCell; 
        set
        {
            if (Equals(_changeLanguageBaseCell, value))
                return;
            _changeLanguageBaseCell = value;
            RaisePropertyChanged(nameof(ChangeLanguageBaseCell));
        }
    }

    private ICellViewModel _forgottenPasswordBaseCell;
    private ICellViewModel ForgottenPasswordBaseCell
    {
        get => _forgottenPasswordBaseCell; 
        set
        {
            if (Equals(_forgottenPasswordBaseCell, value))
                return;
            _forgottenPasswordBaseCell = value;
            RaisePropertyChanged(nameof(ForgottenPasswordBaseCell));
        }
    }

    private ICellViewModel _privacyPolicyCell;

    private ICellViewModel PrivacyPolicyCell
    {
        get => _privacyPolicyCell;
        set
        {
            if (Equals(_privacyPolicyCell, value))
                return;
            _privacyPolicyCell = value;
            RaisePropertyChanged(nameof(PrivacyPolicyCell));
        }
    }

    private ICellViewModel _guidedTourBaseCell;
    private ICellViewModel GuidedTourBaseCell
    {
        get => _guidedTourBaseCell; 
        set
        {
            if (Equals(_guidedTourBaseCell, value))
                return;
            _guidedTourBaseCell = value;
           RaisePropertyChanged(nameof(GuidedTourBaseCell));
        }
    }

    private ICellViewModel _contactBaseCell;
    private ICellViewModel ContactBaseCell
    {
        get => _contactBaseCell; 
        set
        {
            if (Equals(_contactBaseCell, value))
                return;
            _contactBaseCell = value;
            RaisePropertyChanged(nameof(ContactBaseCell));
        }
    }

    /// <summary>
    /// The constructor calls OnValidationFailedChanged so the color and icon bindings have values
    /// before any login attempt: with ValidationFailed false they get TextPrimary and the normal
    /// icons.
    /// </summary>
    public LoginPageModel(ILanguageService languageService,
        IAuthenticationService authenticationService,
        ITermsOfUseService termsOfUseService,
        IMaintenanceService maintenanceService,ISettingsRepository settingsRepository)
    {
        this._languageService = languageService;
        this._authenticationService = authenticationService;
        this._termsOfUseService = termsOfUseService;
        this._maintenanceService = maintenanceService;
        _settingsRepository = settingsRepository;
        TopHorizontalLineVisible = true;
        CanShowWarningPopup = false;
        OnValidationFailedChanged();
    }

    private string _email;
    private bool _validationFailed;
    private bool _loginEnabled;
    private string _emailPlaceholder;
    private string _password;
    private string _passwordPlaceholder;
    private string _loginButtonTitle;
    private string _releaseText;
    private string _loginVideoName;
    private bool _isVisibleLoginVideo;
    private StackLayout _content;
    /// <summary>
    /// Starts true so the first OnViewAppeared makes Content visible once and then clears the flag.
    /// </summary>
    private bool _isFirstLoad = true;
    private Color _loginValidationColor;
    private string _emailIconPath;
    private string _passwordIconPath;
    private Command _loginCommand;
    private Command _loginVideoCommand;

    /// <summary>
    /// Static so other code can leave a message for the next appearance of this page;
    /// ShowNotificationIfRequired consumes it.
    /// </summary>
    public static Notification Notification { get; set; }

    /// <summary>
    /// A null Notification counts as "do not show" through the null-conditional and the default of
    /// false. The field is cleared in every case, so a message is shown at most once and a hidden
    /// one is discarded.
    /// </summary>
    private void ShowNotificationIfRequired()
    {
        if (Notification?.Show ?? false)
            ShowTopNotification
            (
                Notification.Type,
                Notification.Title,
                Notification.Text,
                true
            );
        Notification = null;
    }

    public string Email
    {
        get => _email;
        set
        {
            // The ordinal comparison means that setting the same text again skips OnEmailChanged
            // and the change notification.
            if (string.Equals(_email, value, StringComparison.Ordinal))
                return;
            _email = value;
            // LoginEnabled is recomputed before the Email change is raised, so bindings see a
            // consistent button state.
            OnEmailChanged();
            RaisePropertyChanged(nameof(Email));
        }
    }

    public bool ValidationFailed
    {
        get => _validationFailed;
        set
        {
            if (_validationFailed == value)
                return;
            _validationFailed = value;
            // Updates the color and icons before ValidationFailed itself is announced.
            OnValidationFailedChanged();
            RaisePropertyChanged(nameof(ValidationFailed));
        }
    }

    public bool LoginEnabled
    {
        get => _loginEnabled;
        set
        {
            if (_loginEnabled == value)
                return;
            _loginEnabled = value;
            RaisePropertyChanged(nameof(LoginEnabled));
        }
    }

    public string EmailPlaceholder
    {
        get => _emailPlaceholder;
        set
        {
            if (string.Equals(_emailPlaceholder, value, StringComparison.Ordinal))
                return;
            _emailPlaceholder = value;
            RaisePropertyChanged(nameof(EmailPlaceholder));
        }
    }

    public string Password
    {
        get => _password;
        set
        {
            if (string.Equals(_password, value, StringComparison.Ordinal))
                return;
            _password = value;
            // Same pattern as Email: LoginEnabled is re-evaluated on every real change of the
            // password.
            OnPasswordChanged();
            RaisePropertyChanged(nameof(Password));
        }
    }

    public string PasswordPlaceholder
    {
        get => _passwordPlaceholder;
        set
        {
            if (string.Equals(_passwordPlaceholder, value, StringComparison.Ordinal))
                return;
            _passwordPlaceholder = value;
            RaisePropertyChanged(nameof(PasswordPlaceholder));
        }
    }

    public string LoginButtonTitle
    {
        get => _loginButtonTitle;
        set
        {
            if (string.Equals(_loginButtonTitle, value, StringComparison.Ordinal))
                return;
            _loginButtonTitle = value;
            RaisePropertyChanged(nameof(LoginButtonTitle));
        }
    }

    public string ReleaseText
    {
        get => _releaseText;
        set
        {
            if (string.Equals(_releaseText, value, StringComparison.Ordinal))
                return;
            _releaseText = value;
            RaisePropertyChanged(nameof(ReleaseText));
        }
    }

    public string LoginVideoName
    {
        get => _loginVideoName;
        set
        {
            if (string.Equals(_loginVideoName, value, StringComparison.Ordinal))
                return;
            _loginVideoName = value;
            RaisePropertyChanged(nameof(LoginVideoName));
        }
    }

    public bool IsVisibleLoginVideo
    {
        get => _isVisibleLoginVideo;
        set
        {
            if (_isVisibleLoginVideo == value)
                return;
            _isVisibleLoginVideo = value;
            RaisePropertyChanged(nameof(IsVisibleLoginVideo));
        }
    }

    public StackLayout Content
    {
        get => _content;
        set
        {
            if (Equals(_content, value))
                return;
            _content = value;
            RaisePropertyChanged(nameof(Content));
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
            RaisePropertyChanged(nameof(IsFirstLoad));
        }
    }

    private void OnValidationFailedChanged()
    {
        // For example, ValidationFailed true gives ErrorStrong and the two error icons, and false
        // restores TextPrimary and the normal icons; the color and the icon paths always switch
        // together.
        LoginValidationColor = ValidationFailed ? Helpers.Colors.ErrorStrong : Helpers.Colors.TextPrimary;
        EmailIconPath = ValidationFailed ? "form_input_mail_error" : "form_input_mail";
        PasswordIconPath = ValidationFailed ? "form_input_password_error.png" : "form_input_password.png";
    }
    
    public Color LoginValidationColor
    {
        get => _loginValidationColor;
        set
        {
            if (Equals(_loginValidationColor, value))
                return;
            _loginValidationColor = value;
            RaisePropertyChanged(nameof(LoginValidationColor));
        }
    }

    public string EmailIconPath
    {
        get => _emailIconPath;
        set
        {
            if (string.Equals(_emailIconPath, value, StringComparison.Ordinal))
                return;
            _emailIconPath = value;
            RaisePropertyChanged(nameof(EmailIconPath));
        }
    }

    public string PasswordIconPath
    {
        get => _passwordIconPath;
        set
        {
            if (string.Equals(_passwordIconPath, value, StringComparison.Ordinal))
                return;
            _passwordIconPath = value;
            RaisePropertyChanged(nameof(PasswordIconPath));
        }
    }
    
    // Brauchen wir um keine Maintnance Checks davor zu starten, solange der User nicht auf der Page ist
    public static bool Visible { get; set; } 
    
    /// <summary>
    /// Sets Visible before starting the timer, because the first tick's return value decides
    /// whether polling continues.
    /// </summary>
    protected override void InitializeUiSynch()
    {
        base.InitializeUiSynch();

        // Diese Page darf auch bei Maintanance angezeigt werden und soll selbst ein Warning darstellen
        Visible = true;
        
        // The dispatcher timer repeats while its callback returns true; its first tick comes five
        // minutes after start.
        _ = Task.Run(() => Application.Current.Dispatcher.StartTimer(TimeSpan.FromMinutes(5), CheckMaintenanceCallback)); 
    }

    /// <summary>
    /// Clearing Visible makes the next timer tick return false, which stops the polling; that tick
    /// still schedules one last CheckMaintenance before it stops.
    /// </summary>
    protected override void ViewIsDisappearing(object sender, EventArgs e)
    {
        base.ViewIsDisappearing(sender, e);
        Visible = false;
    }

    /// <summary>
    /// Returns at once: the check is queued on the main thread, and its async result has no effect
    /// on whether the timer repeats.
    /// </summary>
    private bool CheckMaintenanceCallback()
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            await CheckMaintenance();
        });
        
        return Visible;
    }

    /// <summary>
    /// In maintenance it registers the maintenance container, sets IsMaintenance and skips the
    /// warning. Otherwise it clears the flag and may show an upcoming-maintenance warning.
    /// </summary>
    private async Task CheckMaintenance()
    {
        var intoMaintanance = await _maintenanceService.IsInMaintenance();
        if (intoMaintanance)
        {
            App.RegisterNavigationContainer<MaintanancePageModel>();
            IsMaintenance = true;
            return;
        }
        
        IsMaintenance = false;
        await ShowMaintenanceStatus();
    }

    private async Task ShowMaintenanceStatus()
    {
        // Only when the service reports a warning is the locally stored maintenance info loaded
        // and formatted.
        var needShowMaintance = await _maintenanceService.IsMaintenanceWarning();

        if (needShowMaintance)
        {
            var status = await _maintenanceService.LoadLocalMaintenanceInfo();
            var maintanceHinweis = TranslationsService.Translate("wichtiger_hinweis");
            var wartungArbeiten = TranslationsService.Translate("wartung_bestimmter_zeitraum_nicht_verfuegbar");

            var start = await _languageService.ConvertDateAndTimeToString(status.MaintenanceStart);
            var end = TranslationsService.Translate("ende_wartungsarbeiten");
            var endTime = await _languageService.ConvertDateAndTimeToString(status.MaintenanceEnd);

            // The message is built as intro + " " + start + ".  " + end label + " " + end time +
            // ".", with both times formatted by the language service.
            ShowTopNotification(Helpers.TopNotificationType.Warning, maintanceHinweis, wartungArbeiten + " " + start + ".  " + end + " " + endTime + ".");
            
        }
    }
    
    /// <summary>
    /// Hides any notification left from before, then runs the maintenance, pending-notification and
    /// deep-link checks in this order before recomputing LoginEnabled for fields that may have
    /// changed while the page was away.
    /// </summary>
    protected override async Task OnViewAppeared()
    {
        IsVisibleLoginVideo = App.IsLoginVideo;
        HideTopNotification();
        await ShowMaintenanceStatus();
        ShowNotificationIfRequired();
        ShowInvalidHashValueErrorMessage();
        ShowChangeEmailSuccessNotification();
        ShowChangeEmailSuccessInvalidEmailTokenNotification();
        IsLoginEnabled();

        if (IsFirstLoad)
        {
            // Content must already be set by the view at the first appearance, or this dereference
            // fails.
            Content.IsVisible = true;
            IsFirstLoad = false;
        }
    }

    /// <summary>
    /// Created at construction so InitializeUi can Clear and Add without a null check.
    /// </summary>
    private ObservableRangeCollection<ICellViewModel> _listItems = new();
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
    
    /// <summary>
    /// Each cell's command performs its navigation or opens a browser first and logs its analytics
    /// event only after that completes.
    /// </summary>
    protected override async Task InitializeUi()
    {
        ChangeLanguageBaseCell = new NavigationCellViewModel()
        {
            PrimaryIcon = "navi_language",
            ItemCommand = new Command(async () =>
            {
                await CoreMethods.PushPageModel<ChangeLanguagePageModel>();
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "language"));
            })
        };
        
        ForgottenPasswordBaseCell = new NavigationCellViewModel()
        {
            PrimaryIcon = "navi_password",
            ItemCommand = new Command(async () =>
            {
                // The link is resolved when the cell is tapped, so it follows the language
                // selected at that moment rather than when the cell was built.
                var link = await GetForgottenPasswordLink();
                await Browser.OpenAsync(link, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = Color.FromRgb(0, 82, 158),
                });   
                App.Firebase.LogEvent("WGS_passwort_link");
            })
        };

        PrivacyPolicyCell = new NavigationCellViewModel()
        {
            PrimaryIcon = "navi_info",
            ItemCommand = new Command(async () =>
            {
                // The privacy notice link comes from the terms-of-use service and not from a local
                // URL table like the other two links.
                await Browser.OpenAsync(await _termsOfUseService.GetDataPrivacyNoticeLink(), new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = Color.FromRgb(0, 82, 158),
                });   
                App.Firebase.LogEvent("WGS_privacy_policy_link");
            })
        };

        GuidedTourBaseCell = new NavigationCellViewModel()
        {
            PrimaryIcon = "navi_demo",
            ItemCommand = new Command(async () =>
            {
                await CoreMethods.PushPageModel<TourPageModel>();
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "guided_tour"));
            })
        };

        ContactBaseCell = new NavigationCellViewModel()
        {
            PrimaryIcon = "navi_contact",
            ItemCommand = new Command(async () =>
            {
                var link = await GetContactLink();
                await Browser.OpenAsync(link, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = Color.FromRgb(0, 82, 158),
                });    
                App.Firebase.LogEvent("WGS_contact_link");
            })
        };

        // Clearing first keeps the list at exactly five cells if InitializeUi runs again.
        ListItems.Clear();
        ListItems.Add(ChangeLanguageBaseCell);
        ListItems.Add(ForgottenPasswordBaseCell);
        ListItems.Add(PrivacyPolicyCell);
        ListItems.Add(GuidedTourBaseCell);
        ListItems.Add(ContactBaseCell);

        // Last() is ContactBaseCell here; only it is flagged, which lets the cell mark the end of
        // the group.
        ListItems.Last().IsLastInSequence = true;

        var selectedLanguageCode = await _languageService.GetCurrentSelectedLanguage();
        // The CultureInfo constructor throws CultureNotFoundException if the stored language code
        // is not a known culture name.
        ReleaseText = Version.GetRelaseText(new CultureInfo(selectedLanguageCode));
    }

    /// <summary>
    /// Sets the cell titles on the instances InitializeUi created, so it relies on InitializeUi
    /// having run first.
    /// </summary>
    protected override void PostInitializeTranslations()
    {
        Title = TranslationsService.Translate("login");
        EmailPlaceholder = TranslationsService.Translate("e_mail_adresse");
        PasswordPlaceholder = TranslationsService.Translate("passwort");
        LoginButtonTitle = TranslationsService.Translate("login");

        ChangeLanguageBaseCell.Title = TranslationsService.Translate("andere_sprachen");
        ForgottenPasswordBaseCell.Title = TranslationsService.Translate("login_vergessen");
        PrivacyPolicyCell.Title = TranslationsService.Translate("datenschutz");
        GuidedTourBaseCell.Title = TranslationsService.Translate("guided_tour");
        ContactBaseCell.Title = TranslationsService.Translate("kontakt");

        if (IsVisibleLoginVideo)
        {
            // Uses the first entry of App.LoginVideoList only when the login video is shown;
            // loginVideo reads the same entry.
            LoginVideoName = App.LoginVideoList[0].VideoName;
        }
    }

    
    /// <summary>
    /// Looks up the URL for the currently selected language code using a fresh
    /// ForgottenPasswordUrls instance.
    /// </summary>
    private async Task<string> GetForgottenPasswordLink()
    {
        var forgottenPasswordUrls = new ForgottenPasswordUrls();
        var selectedLanguageCode = await _languageService.GetCurrentSelectedLanguage();

        return forgottenPasswordUrls.GetForgottenPasswordUrl(selectedLanguageCode);
    }

    /// <summary>
    /// Same lookup as GetForgottenPasswordLink, but through ContactUrls.
    /// </summary>
    private async Task<string> GetContactLink()
    {
        var contactUrls = new ContactUrls();
        var selectedLanguageCode = await _languageService.GetCurrentSelectedLanguage();

        return contactUrls.GetContactUrl(selectedLanguageCode);
    }

    protected void OnEmailChanged()
    {
        IsLoginEnabled();
    }

    protected void OnPasswordChanged()
    {
        IsLoginEnabled();
    }

    /// <summary>
    /// Both fields must contain non-whitespace text: Email "a@b" with Password "  " gives false,
    /// and a null in either field also gives false.
    /// </summary>
    private void IsLoginEnabled()
    {
        LoginEnabled = !string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(Password);
    }

    /// <summary>
    /// Set from outside this class; Login passes it to Shake when the credentials are rejected.
    /// </summary>
    public LkwButton LoginButton;


    /// <summary>
    /// Routes after authentication and stops at the first case that matches: an invalid
    /// registration-email token, a support user, unaccepted terms, a missing partner number, and
    /// finally the main container.
    /// </summary>
    private async Task DoLogin(LoginResult result)
    {
        // This case returns before the guest flag is cleared and before any user data is loaded,
        // so the guest session stays active.
        if (App.IsGuestLoginSession && App.HashLinkType == DeepLinkType.RegistrationEmail && !App.IsEmailTokenLinkValid)
        {
            // Make sure, that GPM User is Visible
            App.RegisterNavigationContainer<GpmUserPersonalDetailsPageModel>();
            return;
        }

        App.IsGuestLoginSession = false;
	    var user = await _settingsRepository.GetUser();
	    // With no stored user the trucker id becomes null, both in App and in settings.
	    App.ZalnorioTruckerId = user?.ZalnorioTruckerId;
	    
        await _settingsRepository.SetZalnorioTruckerId(user?.ZalnorioTruckerId);
        
        App.Firebase.LogEvent("WGS_login_success");

        if (result.IsSupportUser)
        {
            await _settingsRepository.SetIsSupportUser(true);
            App.RegisterNavigationContainer<SupportPageModel>();
            return;
        }
        // Support users skip this terms check because of the earlier return.
        if (!await _termsOfUseService.CheckUserAcceptedTerms())
        {
            ShowTermsPage();
            return;
        }

        var partnerNumber = await _settingsRepository.GetPartnerNumber();
        
        // Only a null partner number leads to this page; any non-null value goes on to the main
        // container.
        if (partnerNumber == null)
        {
            App.RegisterNavigationContainer<SetPartnerNumberPageModel>();
            return;
        }

        App.BackToRoot = true;
        // Called on the user loaded above, after BackToRoot is set.
        user.MasterDetailInit();
    }

    private void ShowTermsPage()
    {
        App.RegisterNavigationContainer<TermsOfUsePageModel>();
    }

    /// <summary>
    /// Created on first access and reused afterwards, so bindings always get the same Command
    /// instance.
    /// </summary>
    public Command LoginCommand =>
        _loginCommand ??= (_loginCommand = new Command(async () => await Login()));

    /// <summary>
    /// Resets the validation state and hides the current notification only when TopNotification is
    /// false. FinishServiceCallUi runs in the finally block, so it also runs after a failed login's
    /// early return and after exceptions.
    /// </summary>
    private async Task Login()
    {
        ValidationFailed = false;
        if (!TopNotification)
        {
            HideTopNotification();
        }

        try
        {
            // gib dem Benutzer eine Rückmeldung das wir was machen.
            PrepareServiceCallUi();

            LoginEnabled = true;

            var result = await _authenticationService.Login(Email, Password);

            // A rejected login turns the fields red through ValidationFailed, shows an error built
            // from three translated keys joined by spaces, and shakes the login button.
            if (!result.IsLoginSuccessful)
            {
                ValidationFailed = true;
                ShowTopNotification(Helpers.TopNotificationType.Error, TranslationsService.Translate("achtung"), TranslationsService.Translate(new[] { "unbekannter_fehler", "bitte_ueberpruefen_zugangsdaten_schreibweise_gross", "sollte_problem_ihren_persoenlichen_ansprechpartner" }, " "));
                await Shake(LoginButton);
                return;
            }
            
            // The new-session flag and the cleared notification are set before DoLogin decides
            // where to navigate.
            App.IsUserNewLoginSession= true;
            ValidationFailed = false;
            HideTopNotification();
            await DoLogin(result);
        }
        catch (Exception ex)
        {
            // Exceptions from the service or from DoLogin's routing go to the base handler instead
            // of the command.
            await HandleException(ex);
        }
        finally
        {
            FinishServiceCallUi();
        }
        
    }

    /// <summary>
    /// Lazily created and cached, the same as LoginCommand.
    /// </summary>
    public Command LoginVideoCommand =>
        _loginVideoCommand ??= (_loginVideoCommand = new Command(async () => await loginVideo()));

    private async Task loginVideo()
    {
        try
        {
            // gib dem Benutzer eine Rückmeldung das wir was machen.
            PrepareServiceCallUi();
            
            // check connection
            CheckInternet.EnsureInternetConnected();
            
            // Copies the id, web key and name of the first login video into the shared Video model
            // that the popup page model receives.
            var videoData = new GalroVex.Shared.Models.Videos.Video
            {
                VideoId = App.LoginVideoList[0].VideoId,
                VideoWebKey = App.LoginVideoList[0].VideoWebKey,
                VideoName = App.LoginVideoList[0].VideoName
            };

            await CoreMethods.PushPageModel<VideoTutorialsLoginPopUpPageModel>(new object[] { videoData }, true);
            App.Firebase.LogEvent("WGS_action_video_click");
        }
        catch (Exception ex)
        {
            await HandleException(ex);
        }
        finally
        {
            // FIX: PopUp wird sonst wieder geschlossen.
            await Task.Delay(1000);
            // erlaube dem Benutzer wieder was zu machen.
            FinishServiceCallUi();
        }
    }

    /// <summary>
    /// Acts only for transport deep links, and shows the error only when this is a guest session
    /// whose guest link was judged invalid.
    /// </summary>
    private void ShowInvalidHashValueErrorMessage()
    {
        if (App.HashLinkType != DeepLinkType.Transport)
            return;
        
        if (App.IsGuestLoginSession && !App.IsGuestLinkValid)
        {
            ShowTopNotification(Helpers.TopNotificationType.Error,
                TranslationsService.Translate("login_fehler"),
                TranslationsService.Translate("tut_leid_link_leider_gueltig") + " " + TranslationsService.Translate("bitte_ihren_zustaendigen_transport_manager"));
        }
    }
    
    /// <summary>
    /// Runs only for a guest session opened from a registration-email link with a valid token; the
    /// next method covers the invalid-token case, so at most one of the two shows.
    /// </summary>
    private void ShowChangeEmailSuccessNotification()
    {
        if (!App.IsGuestLoginSession)
            return;

        if (App.HashLinkType != DeepLinkType.RegistrationEmail)
            return;

        if (!App.IsEmailTokenLinkValid)
            return;

        ShowTopNotification(Helpers.TopNotificationType.Success, string.Empty,
            TranslationsService.Translate("email_adresse_wurde_erfolgreich_geaendert") ?? "");
    }

    /// <summary>
    /// This is the same situation in which DoLogin sends the user to the GPM personal details page
    /// instead of logging in normally.
    /// </summary>
    private void ShowChangeEmailSuccessInvalidEmailTokenNotification()
    {
        if (!App.IsGuestLoginSession)
            return;

        if (App.HashLinkType != DeepLinkType.RegistrationEmail)
            return;

        if (App.IsEmailTokenLinkValid)
            return;

        ShowTopNotification(Helpers.TopNotificationType.Warning, string.Empty,
            TranslationsService.Translate("neue_email_adresse_wurde_bestaetigt")
            + " " +
            TranslationsService.Translate("melden_alten_emailadresse_fortzufahren"));
    }
}
