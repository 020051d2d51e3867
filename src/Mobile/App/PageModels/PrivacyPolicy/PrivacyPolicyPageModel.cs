/*
 * The consent text is built as HTML each time the view appears, with the link address fetched from
 * the terms-of-use service and the texts from the translation service. The checkbox command
 * toggles a flag that Accept checks before doing anything. WebOnNavigating catches taps on web
 * links and opens a pop-up instead. Declining clears the guest flag and then logs out.
 */
using System;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Login;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.PrivacyPolicy;

/// <summary>
/// Consent to the privacy policy: the consent text with a link to further information, a checkbox
/// and accept/decline. Accepting stores the consent and lets the synchronization decide the next
/// screen.
/// </summary>
public class PrivacyPolicyPageModel : BasePageModel
{
    /// <summary>
    /// Injected in the constructor; the authentication service is used only to decide whether the
    /// cancel button shows.
    /// </summary>
    private readonly ISettingsRepository _settingsRepository;
    private readonly ITermsOfUseService _termsOfUseService;
    private readonly IAuthenticationService _authenticationService;

    private HtmlWebViewSource _privacyPolicyHtmlSource;
    private string _readAndAcceptPrivacyPolicyText;
    private bool _isPrivacyPolicyAccepted;
    private string _acceptText;
    private string _doNotAcceptText;
    private bool _isVisibleCancelButton;

    public HtmlWebViewSource PrivacyPolicyHtmlSource
    {
        get => _privacyPolicyHtmlSource;
        set
        {
            // Unchanged values return early, so bindings hear about a property only when it really
            // changes; OnViewAppeared assigns a new source object on every appearance.
            if (Equals(_privacyPolicyHtmlSource, value))
                return;

            _privacyPolicyHtmlSource = value;
            RaisePropertyChanged(nameof(PrivacyPolicyHtmlSource));
        }
    }

    public string ReadAndAcceptPrivacyPolicyText
    {
        get => _readAndAcceptPrivacyPolicyText;
        set
        {
            // Ordinal comparison, so two texts that differ only in letter case still count as a
            // change and are raised.
            if (string.Equals(_readAndAcceptPrivacyPolicyText, value, StringComparison.Ordinal))
                return;

            _readAndAcceptPrivacyPolicyText = value;
            RaisePropertyChanged(nameof(ReadAndAcceptPrivacyPolicyText));
        }
    }

    public bool IsPrivacyPolicyAccepted
    {
        get => _isPrivacyPolicyAccepted;
        set
        {
            if (_isPrivacyPolicyAccepted == value)
                return;

            _isPrivacyPolicyAccepted = value;
            RaisePropertyChanged(nameof(IsPrivacyPolicyAccepted));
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

    public bool IsVisibleCancelButton
    {
        get => _isVisibleCancelButton;
        set
        {
            if (_isVisibleCancelButton == value)
                return;

            _isVisibleCancelButton = value;
            RaisePropertyChanged(nameof(IsVisibleCancelButton));
        }
    }

    /// <summary>
    /// The viewport tag makes the web view lay out at device width with no initial zoom; the div it
    /// opens sets the font for the whole consent text.
    /// </summary>
    private const string HtmlBegin =
        "<meta name='viewport' content='width=device-width, initial-scale=1'>" +
        "<div style='font-family:Roboto;font-size:12px;'>";

    /// <summary>
    /// Closes the div opened by HtmlBegin; the two must stay paired around the translated text and
    /// link.
    /// </summary>
    private const string HtmlEnd = "</div>";

    public PrivacyPolicyPageModel(ISettingsRepository settingsRepository, ITermsOfUseService termsOfUseService, IAuthenticationService authenticationService)
    {
        _settingsRepository = settingsRepository;
        _termsOfUseService = termsOfUseService;
        _authenticationService = authenticationService;
        TopHorizontalLineVisible = true;
    }

    protected override async Task OnViewAppeared()
    {
        // Declining ends a session, so it is offered only when there is one to end.
        IsVisibleCancelButton = App.IsGuestLoginSession || await _authenticationService.IsLogedIn();

        // The link leads to the further information; WebOnNavigating shows it in the pop-up.
        PrivacyPolicyHtmlSource = new HtmlWebViewSource
        {
            Html = HtmlBegin + TranslationsService.Translate(TranslationKeys.PrivacyPolicyText) +
                   $"<a href='{await _termsOfUseService.GetDataPrivacyNoticeLink()}'>" +
                   TranslationsService.Translate(TranslationKeys.PrivacyPolicyFurtherInformation) + "</a>" + HtmlEnd
        };
    }

    protected override void PostInitializeTranslations()
    {
        Title = TranslationsService.Translate(TranslationKeys.PrivacyPolicy);
        ReadAndAcceptPrivacyPolicyText = TranslationsService.Translate(TranslationKeys.ReadAndAcceptPrivacyPolicy);
        AcceptText = TranslationsService.Translate("akzeptieren");
        DoNotAcceptText = TranslationsService.Translate("abbrechen");
    }

    /// <summary>
    /// A tapped link does not leave the consent text: the further information opens in the
    /// pop-up instead.
    /// </summary>
    public async void WebOnNavigating(object sender, WebNavigatingEventArgs e)
    {
        // Only a new-page navigation to an absolute http or https address is caught. Anything else
        // passes through untouched, such as the first load of the HTML source, a relative link, or
        // a link like mailto: that fails the scheme check.
        if (e.NavigationEvent != WebNavigationEvent.NewPage || !Uri.TryCreate(e.Url, UriKind.Absolute, out var uri) ||
            (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            return;

        // This must be set before the first await: an async void handler hands control back to the
        // event at that await, and the event reads Cancel then, so setting it later would let the
        // navigation go ahead.
        e.Cancel = true;

        // The pop-up gets only a title and an OK text; the tapped address itself is not passed on.
        await CoreMethods.PushPageModel<PrivacyPolicyPopUpPageModel>(new ConfigurePopup
        {
            Title = TranslationsService.Translate(TranslationKeys.INFO),
            OkText = TranslationsService.Translate("ok")
        }, true);
    }

    private Command _privacyPolicyCheckedCommand;
    /// <summary>
    /// The checkbox state is kept only in this flag, so Accept relies on every tap going through
    /// this command.
    /// </summary>
    public Command PrivacyPolicyCheckedCommand => _privacyPolicyCheckedCommand ??
        (_privacyPolicyCheckedCommand = new Command(() => IsPrivacyPolicyAccepted = !IsPrivacyPolicyAccepted));

    private Command _acceptCommand;
    public Command AcceptCommand => _acceptCommand ?? (_acceptCommand = new Command(Accept));

    private async void Accept()
    {
        // The tap is taken by the stack around the button, so an unticked box is checked here.
        if (!IsPrivacyPolicyAccepted)
            return;

        try
        {
            // If storing the consent throws, the synchronization is not registered and the user
            // stays on this page with the error handled.
            await _settingsRepository.SetIsPrivacyPolicyAccepted(true);

            // The synchronization continues where consent stopped it: login, terms, partner or menu.
            App.RegisterNavigationContainer<SynchronizationPageModel>();
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
    }

    private Command _doNotAcceptCommand;
    public Command DoNotAcceptCommand => _doNotAcceptCommand ?? (_doNotAcceptCommand = new Command(DoNotAccept));

    private async void DoNotAccept()
    {
        try
        {
            // Cleared first so the login page that follows is not treated as a guest session.
            App.IsGuestLoginSession = false;
            // The guest flag is already cleared when this runs, so it stays false even if the
            // logout throws and the error is handled.
            await LogoutAll();
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
    }
}
