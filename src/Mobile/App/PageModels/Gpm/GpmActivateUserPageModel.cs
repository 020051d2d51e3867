/*
 * Shows an account-activation or password-reset web page inside a WebView and decides when the
 * session must end. Init takes an object array holding a mode flag and a start URL, builds the
 * WebView source and uses the URL host as the page title. In password-reset mode,
 * SourcePropertyChangedAsync watches WebView Source changes: it first notices the set-password
 * page, then logs out when a later URL reaches a policy or logout page. Closing restores the
 * keyboard pan mode and routes either to the signed-in user's main screen or to the login page.
 */
using System.ComponentModel;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using AndroidSpecific = Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmActivateUserPageModel : BasePageModel
{
	private readonly IAuthenticationService _authenticationService;

	private bool _userAccountActivation;
	private bool _userPasswordReset;
	/// <summary>
	/// Latches to true once the reset flow has shown the set-password page; nothing in this class
	/// clears it, so any later policy or logout URL ends the session.
	/// </summary>
	private bool _passwordSet;
	private WebView _activateUserWebView;
	private UrlWebViewSource _activateUserUrlSource;

	private Command _closeCommand;

	private bool _isUserAccountActivation
	{
		get => _userAccountActivation;
		set
		{
			if (_userAccountActivation == value)
			{
				return;
			}
			_userAccountActivation = value;
			RaisePropertyChanged(nameof(_isUserAccountActivation));
		}
	}

	private bool _isUserPasswordReset
	{
		get => _userPasswordReset;
		set
		{
			if (_userPasswordReset == value)
			{
				return;
			}
			_userPasswordReset = value;
			RaisePropertyChanged(nameof(_isUserPasswordReset));
		}
	}

	private bool _isPasswordSet
	{
		get => _passwordSet;
		set
		{
			if (_passwordSet == value)
			{
				return;
			}
			_passwordSet = value;
			RaisePropertyChanged(nameof(_isPasswordSet));
		}
	}

	public WebView ActivateUserWebView
	{
		get => _activateUserWebView; 
		set
		{
			if (Equals(_activateUserWebView, value))
			{
				return;
			}
			_activateUserWebView = value;
			RaisePropertyChanged(nameof(ActivateUserWebView));
		}
	}
	
	public UrlWebViewSource ActivateUserUrlSource 
	{ 
		get => _activateUserUrlSource; 
		set
		{
			if (Equals(_activateUserUrlSource, value))
			{
				return;
			}
			_activateUserUrlSource = value;
			RaisePropertyChanged(nameof(ActivateUserUrlSource));
			
		}
	}

	public GpmActivateUserPageModel(IAuthenticationService authenticationService)
	{
		_authenticationService = authenticationService;
	}

	/// <summary>
	/// Expects initData as an object array: element 0 is a bool for activation mode (false means
	/// password reset), element 1 is the start URL string. With null initData the source setup is
	/// skipped, but the keyboard mode is still changed and the busy UI still starts.
	/// </summary>
	public override void Init(object? initData)
	{
		base.Init(initData);
		if (initData != null)
		{
			var data = initData as object[];
			_isUserAccountActivation = (bool)data[0]; 
			_isUserPasswordReset = !_isUserAccountActivation;
			ActivateUserUrlSource = new UrlWebViewSource()
			{
				Url = data[1] as string
			};
			// new Uri throws unless the string is an absolute URL; only its host part becomes the
			// title.
			var callingUrl = new Uri(ActivateUserUrlSource.Url);
			Title = callingUrl.Host;
		}
		
		// Resize lets the Android window shrink for the soft keyboard so web form fields stay
		// visible; CloseGpmActivatePage switches it back to Pan.
		AndroidSpecific.Application.SetWindowSoftInputModeAdjust(Application.Current,
			AndroidSpecific.WindowSoftInputModeAdjust.Resize);
		// The busy state started here is ended by WebOnEndNavigating when a page finishes loading.
		PrepareServiceCallUi();
	}

	/// <summary>
	/// Acts only in password-reset mode and only on Source changes; the URL is read from the sender
	/// WebView's UrlWebViewSource.
	/// </summary>
	public async Task SourcePropertyChangedAsync(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "Source")
		{
			if (_isUserPasswordReset)
			{
				Uri currentUrl = new Uri((((((sender as WebView)?.Source as UrlWebViewSource)?.Url)))!);
				// Uri.Segments keeps trailing slashes and starts with "/", so this matches only a
				// final segment spelled exactly set-password: the path /x/set-password gives ["/",
				// "x/", "set-password"], index 2.
				if (Array.FindIndex(currentUrl.Segments, (string x) => x == @"set-password") > 0)
				{
					_isPasswordSet = true;
				}

				if (_isPasswordSet)
				{
					int index = Array.FindIndex(currentUrl.Segments,
						(string x) => x == @"my.policy");
					int indexOfLogout = Array.FindIndex(currentUrl.Segments,
						(string x) => x == @"my.logout.php3");
					// Reaching either page after the password was set clears the guest-session
					// flag and logs out everywhere.
					if (index > 0 || indexOfLogout > 0)
					{
						App.IsGuestLoginSession = false;
						await LogoutAll();
					}
				}
			}
		}
	}

	public void WebOnNavigating(object? sender, WebNavigatingEventArgs e)
	{
		
	}

	public void WebOnEndNavigating(object? sender, WebNavigatedEventArgs e)
	{
		FinishServiceCallUi();
	}

	/// <summary>
	/// Created on first read and reused on every later read.
	/// </summary>
	public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(CloseGpmActivatePage));

	private async void CloseGpmActivatePage()
	{
		AndroidSpecific.Application.SetWindowSoftInputModeAdjust(Application.Current,
			AndroidSpecific.WindowSoftInputModeAdjust.Pan);
		
		// A signed-in user goes back to the main screen built from the stored user; anyone else
		// gets the login page and a screen_view analytics event.
		var isLoggedIn = await _authenticationService.IsLogedIn();
		if (isLoggedIn)
		{
			var authenticatedUser = await SettingsRepository.GetUser();
            authenticatedUser.MasterDetailInit();
		}
		else
		{
			App.RegisterNavigationContainer<Login.LoginPageModel>();
			App.Firebase.LogEvent("screen_view", new Interfaces.DataAccess.Parameter("WGS_screen_name", "login"));
		}
		
	}
}
