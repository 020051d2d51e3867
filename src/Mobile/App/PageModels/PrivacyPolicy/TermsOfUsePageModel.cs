/*
 * Drives the terms-of-use screen: it wraps the headline and terms text from ITermsOfUseService
 * into an HTML page for a web view, and handles the user's accept or decline. When the view
 * appears, the terms are fetched, and an empty response or any failure logs the user out.
 * Accepting either switches a guest session to the guest container or records acceptance and
 * routes to the main page or the partner-number page. Declining in a guest session leaves guest
 * mode and routes by login state; otherwise it logs out. Headline and TermsText share one HTML
 * source, which is rebuilt whenever either of them changes.
 */
using System;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Shared.Models.TermsOfUse;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.PrivacyPolicy;

public class TermsOfUsePageModel : BasePageModel
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ITermsOfUseService _termsOfUseService;
    private readonly IAuthenticationService _authenticationService;

    private string _acceptText;
    private string _doNotAcceptText;
    private string _notificationText;
    private HtmlWebViewSource _termsHtmlSource;
    private string _termsText;
    private string _headline;
    /// <summary>
    /// Starts true, so the footer shows unless Init receives a bool that says otherwise.
    /// </summary>
    private bool _isVisibleFooter = true;

    public bool IsVisibleFooter
    {
        get => _isVisibleFooter;
        set
        {
            if (_isVisibleFooter == value)
                return;

            _isVisibleFooter = value;
            RaisePropertyChanged(nameof(IsVisibleFooter));
        }
    }

    public string AcceptText
    {
        get => _acceptText;
        set
        {
            if (string.Equals(_acceptText, value, StringComparison.Ordinal))
                return;

            _acceptText = value;
            RaisePropertyChanged(nameof(AcceptText));
        }
    }

    public string DoNotAcceptText
    {
        get => _doNotAcceptText;
        set
        {
            if (string.Equals(_doNotAcceptText, value, StringComparison.Ordinal))
                return;

            _doNotAcceptText = value;
            RaisePropertyChanged(nameof(DoNotAcceptText));
        }
    }

    public string NotificationText
    {
        get => _notificationText;
        set
        {
            if (string.Equals(_notificationText, value, StringComparison.Ordinal))
                return;

            _notificationText = value;
            RaisePropertyChanged(nameof(NotificationText));
        }
    }

    public HtmlWebViewSource TermsHtmlSource
    {
        get => _termsHtmlSource;
        set
        {
            if (Equals(_termsHtmlSource, value))
                return;

            _termsHtmlSource = value;
            RaisePropertyChanged(nameof(TermsHtmlSource));
        }
    }

    public string TermsText
    {
        get => _termsText;
        set
        {
            if (string.Equals(_termsText, value, StringComparison.Ordinal))
                return;

            _termsText = value;
            // The rebuilt HTML source is announced before TermsText itself is announced.
            OnTermsTextChanged();
            RaisePropertyChanged(nameof(TermsText));
        }
    }

    /// <summary>
    /// Prefix and suffix around the page body: a viewport tag for device width, then a div that
    /// sets the font for everything between them.
    /// </summary>
    private const string HtmlBegin =
        "<meta name='viewport' content='width=device-width, initial-scale=1'>" +
        "<div style='font-family:Roboto;font-size:12px;'>";

    private const string HtmlEnd = "</div>";

    /// <summary>
    /// Concatenation turns a null Headline or TermsText into nothing. For example, Headline
    /// "&lt;h1&gt;T&lt;/h1&gt;" and TermsText "&lt;p&gt;x&lt;/p&gt;" give HtmlBegin +
    /// "&lt;h1&gt;T&lt;/h1&gt;&lt;p&gt;x&lt;/p&gt;" + "&lt;/div&gt;". Both are inserted as raw
    /// HTML.
    /// </summary>
    private void OnTermsTextChanged()
    {
        TermsHtmlSource = new HtmlWebViewSource
        {
            Html = HtmlBegin + Headline + TermsText + HtmlEnd
        };
    }

    public string Headline
    {
        get => _headline;
        set
        {
            if (string.Equals(_headline, value, StringComparison.Ordinal))
                return;

            _headline = value;
            OnHeadlineChanged();
            RaisePropertyChanged(nameof(Headline));
        }
    }

    /// <summary>
    /// Builds the same HTML as OnTermsTextChanged, so changing either property gives identical
    /// output.
    /// </summary>
    private void OnHeadlineChanged()
    {
        TermsHtmlSource = new HtmlWebViewSource
        {
            Html = HtmlBegin + Headline + TermsText + HtmlEnd
        };
    }

    public TermsOfUsePageModel(ISettingsRepository settingsRepository, ITermsOfUseService termsOfUseService, IAuthenticationService authenticationService)
    {
        _settingsRepository = settingsRepository;
        _termsOfUseService = termsOfUseService;
        _authenticationService = authenticationService;
        TopHorizontalLineVisible = true;
        // Gives the web view a non-null source, holding only the wrapper markup, before any terms
        // are fetched.
        OnTermsTextChanged();
        OnHeadlineChanged();
    }

    public override void Init(object initData)
    {
        base.Init(initData);
        // Any initData that is not a bool leaves the footer visible.
        if(initData is bool show)
            IsVisibleFooter = show;
    }

    protected override async Task OnViewAppeared()
    {
        await FetchTermsText();
    }

    protected override void PostInitializeTranslations()
    {
        Title = TranslationsService.Translate("nutzungsbedingungen");
        AcceptText = TranslationsService.Translate("akzeptieren");
        DoNotAcceptText = TranslationsService.Translate("abbrechen");
    }

    private async Task FetchTermsText()
    {
        try
        {
            PrepareServiceCallUi();
            var response = await _termsOfUseService.GetTermsOfUseText();
            // After LogoutAll returns, the method still goes on to assign the response fields
            // below.
            if (string.IsNullOrWhiteSpace(response.Content))
            {
                await LogoutAll();
            }

            // The setter ignores equal values, so clearing first makes sure the next line rebuilds
            // the HTML and raises notifications even when the fetched text is unchanged.
            TermsText = string.Empty;
            TermsText = response.Content;
            NotificationText = response.Notification;
            // Set last, so the final rebuild includes both the new headline and the new terms.
            Headline = response.Headline;
        }
        catch (Exception e)
        {
            await HandleException(e);
            await LogoutAll();
        }

        // Reached after both the success path and the catch path.
        FinishServiceCallUi();
    }

    private Command _acceptCommand;
    /// <summary>
    /// Created on the first read, after which the same instance is returned.
    /// </summary>
    public Command AcceptCommand => _acceptCommand ?? (_acceptCommand = new Command(AcceptTerms));

    private async void AcceptTerms()
    {
        try
        {
            // Stored before branching because RedirectGuestUser reads it back from App.
            App.TermsOfUseHeadline = Headline;
            if (App.IsGuestLoginSession)
            {
                PrepareServiceCallUi();
                // Not awaited, so the finally runs while the guest redirect is still in progress.
                RedirectGuestUser();
                return;
            }

            await _termsOfUseService.AcceptTermsOfUse();

            // RedirectUser is async void and is not awaited, so it handles its own exceptions
            // and the finally runs before navigation finishes.
            RedirectUser();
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

    private async void RedirectUser()
    {
        try
        {
            // Set before the partner-number lookup, so it is already true even if the lookup
            // throws.
            App.BackToRoot = true;
            var partnernumber = await _settingsRepository.GetPartnerNumber();

            // With a partner number present, the stored user starts the main layout. Otherwise the
            // partner-number page is registered.
            if (partnernumber != null)
            {
                var user = await _settingsRepository.GetUser();

                user.MasterDetailInit();
                return;
            }

            App.RegisterNavigationContainer<SetPartnerNumberPageModel>();
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
    }

    private async void RedirectGuestUser()
    {
        // A second tap while busy is ignored. IsBusy is set true only after the settings writes,
        // and it is reset only in the catch, so after a successful switch it stays true.
        if (IsBusy)
        {
            return;
        }
        
        await _settingsRepository.SetIsGuestSessionUserAcceptedTermsOfUse(true);
        // The headline moves from App into this page and into guest-session settings, and the App
        // copy is cleared.
        Headline = App.TermsOfUseHeadline;
        App.TermsOfUseHeadline = null;
        await _settingsRepository.SetGuestSessionHeadline(Headline);

        IsBusy = true;

        try
        {
            PrepareServiceCallUi();
            await GuestSession.SetGuestLoginContainer();
         }
        catch (Exception e)
        {
            IsBusy = false;
            await HandleException(e);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    private Command _doNotAcceptCommand;
    public Command DoNotAcceptCommand => _doNotAcceptCommand ?? (_doNotAcceptCommand = new Command(Cancel));

    private async void Cancel()
    {
        try
        {
            // Only guest sessions get rerouted here. A regular session that declines is logged
            // out.
            if (App.IsGuestLoginSession)
            {
                App.IsGuestLoginSession = false;
                var isLoggedIn = await _authenticationService.IsLogedIn();

                if (isLoggedIn)
                {
                    var user = await _settingsRepository.GetUser();

                    user.MasterDetailInit();

                    // A logged-in user who has not accepted the terms is sent back to this page,
                    // and the partner-number check is skipped.
                    var checkTerms = await _termsOfUseService.CheckUserAcceptedTerms();
                    if (!checkTerms)
                    {
                        App.RegisterNavigationContainer<TermsOfUsePageModel>();
                        return;
                    }

                    var partnernumber = await _settingsRepository.GetPartnerNumber();
                    if (partnernumber == null)
                        App.RegisterNavigationContainer<SetPartnerNumberPageModel>();
                }
                else
                {
                    App.RegisterNavigationContainer<LoginPageModel>();
                    // Records a screen_view analytics event that names the login screen.
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
                }
            }
            else
                await LogoutAll();
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
    }
}
