/*
 * Runs the startup synchronization that decides which screen the app shows next. OnViewAppeared
 * first settles the app language: it keeps the current one, adopts the device language, or asks
 * through an iOS download prompt. SynchronizeAppData then checks, in order, maintenance, guest and
 * deep-link state, privacy policy, login, a stored trucker id, support role, terms of use and
 * partner number. The first unmet condition stores a navigation in NextCommand and returns. Only
 * when all checks pass does the command open the user's main detail view. OnViewAppeared then runs
 * the location update, marks synchronization finished and executes NextCommand if one was set.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Gpm;
using GalroVex.Shared.Models.TermsOfUse;
using GalroVex.Shared.Models.Zalnorio;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class SynchronizationPageModel : BasePageModel
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IMaintenanceService _maintenanceService;
        private readonly ILocationUpdateService _locationUpdateService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ILanguageService _languageService;
        private readonly ITermsOfUseService _termsOfUseService;
        private readonly IGpmService _gpmService;
        private readonly IZalnorioTrsService _zalnorioTrsService;
        private readonly IVideosService _videosService;

        public SynchronizationPageModel(
            ITermsOfUseService termsOfUseServece,
            IAuthenticationService authenticationService,
            IMaintenanceService maintenanceService,
            ILocationUpdateService locationUpdateService,
            ISettingsRepository settingsRepository,
            ILanguageService languageService,
            IGpmService gpmService,
            IZalnorioTrsService zalnorioTrsService,
            IVideosService videosService)
        {
            _termsOfUseService = termsOfUseServece;
            _authenticationService = authenticationService;
            _maintenanceService = maintenanceService;
            _locationUpdateService = locationUpdateService;
            _settingsRepository = settingsRepository;
            _languageService = languageService;
            _gpmService = gpmService;
            _zalnorioTrsService = zalnorioTrsService;
            _videosService = videosService;

            TopHorizontalLineVisible = true;
            // Turns off the base class warning popup flag for this page.
            CanShowWarningPopup = false;
            _videosService = videosService;
        }

        #region bindable

        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value))
                {
                    return;
                }
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Holds the pending navigation chosen by SynchronizeAppData. Setting it does not navigate;
        /// OnViewAppeared executes it.
        /// </summary>
        private ICommand _nextCommand;
        public ICommand NextCommand
        {
            get => _nextCommand;
            set
            {
                if (Equals(_nextCommand, value))
                {
                    return;
                }
                _nextCommand = value;
                RaisePropertyChanged(() => NextCommand);
            }
        }

        #endregion

        #region overrides

        protected override async Task OnViewAppeared()
        {
            // The language step leads into SynchronizeAppData, which sets the command, so it is
            // awaited before NextCommand is executed. On the iOS prompt path the call returns as
            // soon as the popup is queued, so NextCommand can still be null here and the ?. call
            // does nothing.
            await CheckResourcesDownload();
            await _locationUpdateService.RunIfEnabled();
            // Set before NextCommand runs, so the next page already sees synchronization as
            // finished.
            App.SynchronizationFinished = true;
            NextCommand?.Execute(null);
        }

        protected override void PreinitializeTranslations()
        {
            Title = TranslationsService.Translate("synchronisation_laeuft");
            Description = TranslationsService.Translate("bitte_moment_geduld");
        }
        #endregion

        private async Task CheckResourcesDownload()
        {
            // Once this flag is set, the language question is skipped. SelectDefaultLanguage sets
            // it, so a cancelled iOS prompt is not shown again on a later start.
            bool hasUserConsideredToChangeLanguage = await _settingsRepository.GetConsideredDeviceLanguage();

            if (hasUserConsideredToChangeLanguage)
            {
                await SynchronizeAppData();
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Android adopts the device language without asking.
                await SynchronizeDeviceLanguage();
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // iOS asks first: the popup is pushed on the main thread after a 300 ms delay. On
                // any other platform none of these branches runs, so no synchronization starts
                // here.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(300);
                    await CoreMethods.PushPageModel<DownloadResourcesPopUpPageModel>(new ConfigurePopup
                    {
                        Title = "Download translation?",
                        Content = "In order to use this app in your preferred language, a translation package of approx. 30KB needs to be downloaded." + Environment.NewLine + "Do you wish to proceed?",
                        CancelText = TranslationsService.Translate("abbrechen"),
                        CancelCommand = new Command(async () =>
                        {
                            // Cancel falls back to English and still synchronizes.
                            await SelectDefaultLanguage();
                        }),
                        OkText = TranslationsService.Translate("ok"),
                        OkCommand = new Command(async () =>
                        {
                            await SynchronizeDeviceLanguage();
                        })
                    }, true, true);
                });
            }
        }

        private async Task SelectDefaultLanguage()
        {
            try
            {
                // Errors are reported but do not stop synchronization; SynchronizeAppData runs
                // after the catch either way.
                await _settingsRepository.SetLanguageCode("EN");
                await _settingsRepository.SetConsideredDeviceLanguage(true);
            }
            catch (Exception e)
            {
                await HandleException(e, true);
            }

            await SynchronizeAppData();
        }

        private async Task SynchronizeDeviceLanguage()
        {
            try
            {
                // If reading or switching to the device language fails, the error is reported and
                // synchronization continues with the current language.
                string deviceLanguageCode = _languageService.GetDeviceLanguage();
                await _languageService.ChangeLanguage(deviceLanguageCode);
            }
            catch (Exception e)
            {
                await HandleException(e, true);
            }

            await SynchronizeAppData();
        }

        private async Task SynchronizeAppData()
        {
            // Declared outside the try so the final navigation lambda can use the user read at the
            // start.
            User user;

            try
            {
                user = await _settingsRepository.GetUser();
                // Maintenance outranks every other check, including guest sessions.
                bool isMaintenanceActive = await _maintenanceService.IsInMaintenance();

                if (isMaintenanceActive)
                {
                    // Each branch follows this pattern: the navigation is wrapped in a command
                    // that dispatches to the main thread when executed, and the method returns so
                    // later checks are skipped.
                    NextCommand = new Command(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            App.RegisterNavigationContainer<MaintanancePageModel>();
                            IsMaintenance = true;
                        });
                    });
                    return;
                }

                bool isPrivacyPolicyAccepted = await _settingsRepository.GetIsPrivacyPolicyAccepted();

                await Fleet.IsAvailableGpsSwitchState();

                if (App.IsGuestLoginSession)
                {
                    // A registration email link takes priority over the guest login.
                    // IsChangeEmailSuccess sets the next step itself.
                    if (App.HashLinkType == DeepLinkType.RegistrationEmail)
                    {
                        await IsChangeEmailSuccess();
                        return;
                    }

                    await _videosService.GetAppSurvey();
                    var result = await _authenticationService.GuestLogin();

                    if (result.IsLoginSuccessful)
                    {
                        // A successful guest login marks the link valid and tags the analytics
                        // user segment as guest.
                        App.IsGuestLinkValid = true;
                        App.Firebase.SetUserProperty("user_segment", "guest");

                        bool isTermsOfUseAcceptedBeforeLogout = await _settingsRepository.GetIsGuestSessionUserAcceptedTermsOfUse();
                        string headlineDate = await _settingsRepository.GetGuestSessionHeadline();

                        TermsOfUseContentResponse response = await _termsOfUseService.GetTermsOfUseText();

                        // Example: privacy is accepted, terms were accepted earlier under stored
                        // headline A, and the server now returns headline B. The headlines differ,
                        // so both acceptance flags are reset and the privacy policy page comes
                        // next. With matching headlines and accepted terms, the guest container
                        // opens instead.
                        if (!isPrivacyPolicyAccepted || (isTermsOfUseAcceptedBeforeLogout && headlineDate != response.Headline))
                            //not accepted or text is outdated
                        {
                            await _settingsRepository.SetIsPrivacyPolicyAccepted(false);
                            await _settingsRepository.SetIsGuestSessionUserAcceptedTermsOfUse(false);

                            NextCommand = new Command(() =>
                            {
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    App.RegisterNavigationContainer<PrivacyPolicyPageModel>();
                                });
                            });
                            return;
                        }

                        // Privacy is accepted but the terms were never accepted in this guest
                        // session, so only the terms page is needed.
                        if (!isTermsOfUseAcceptedBeforeLogout)
                        {
                            NextCommand = new Command(() =>
                            {
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    App.RegisterNavigationContainer<TermsOfUsePageModel>();
                                });
                            });
                            return;
                        }
                        NextCommand = new Command(() =>
                        {
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                await GuestSession.SetGuestLoginContainer();
                            });
                        });
                        return;
                    }

                    // A failed guest login marks the link invalid and logs out; this method sets
                    // no NextCommand on this path.
                    App.IsGuestLinkValid = false;
                    await LogoutAll();
                    return;
                }

                // Reached only on the non-guest path. Tutorials are synchronized before the
                // privacy, login and role checks.
                await App.SynchronizeVideoTutorials();

                if (!isPrivacyPolicyAccepted)
                {
                    NextCommand = new Command(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            App.RegisterNavigationContainer<PrivacyPolicyPageModel>();
                        });
                    });
                    return;
                }

                if (!await _authenticationService.IsLogedIn())
                {
                    NextCommand = new Command(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            App.RegisterNavigationContainer<LoginPageModel>();
                            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
                        });
                    });
                    return;
                }

                string zalnorioTruckerId = await _settingsRepository.GetZalnorioTruckerId();
                // The id is requested only when none is stored, and on success it is saved so
                // later starts skip the request. On failure the error is reported and the flow
                // continues with the null or empty id.
                if (string.IsNullOrEmpty(zalnorioTruckerId))
                {
                    try
                    {
                        // Built from the id of the user read at the start of this method plus the
                        // stored language code and auth token.
                        var request = new ZalnorioTruckerIdRequest
                        {
                            WurmId = user.Id,
                            Language = await _settingsRepository.GetLanguageCode(),
                            AuthToken = await _settingsRepository.GetAuthToken()
                        };

                        var zalnorioTruckerIdResponse = await _zalnorioTrsService.GetZalnorioTruckerId(request);
                        zalnorioTruckerId = zalnorioTruckerIdResponse.ZalnorioTruckerId;
                        await _settingsRepository.SetZalnorioTruckerId(zalnorioTruckerId);
                    }
                    catch (Exception ex)
                    {
                        await HandleException(ex, true);
                    }
                }
                App.ZalnorioTruckerId = zalnorioTruckerId;

                bool isSupportUser = await _settingsRepository.GetIsSupportUser();
                // Published to App before the check, so it is set whether or not the support page
                // is chosen.
                App.IsSupportUser = isSupportUser;

                // A support user who is not impersonating goes to the support search page. While
                // impersonating, the flow continues to the terms and partner checks.
                if (!Impersonate && isSupportUser)
                {
                    NextCommand = new Command(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            App.RegisterNavigationContainer<SupportPageModel>();
                        });
                    });
                    return;
                }

                if (!await _termsOfUseService.CheckUserAcceptedTerms())
                {
                    NextCommand = new Command(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            App.RegisterNavigationContainer<TermsOfUsePageModel>();
                        });
                    });
                    return;
                }

                long? partnerNumber = await _settingsRepository.GetPartnerNumber();
                // A null partner number sends the user to the page for entering one.
                if (partnerNumber == null)
                {
                    NextCommand = new Command(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            App.RegisterNavigationContainer<SetPartnerNumberPageModel>();
                        });
                    });
                    return;
                }

                NextCommand = new Command(() =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // All checks passed: BackToRoot is set before the user's master-detail
                        // view is built.
                        App.BackToRoot = true;
                        user.MasterDetailInit();
                    });
                });
            }
            catch (Exception e)
            {
                // On any failure NextCommand keeps whatever value it had before, and the busy
                // state is still ended below.
                await HandleException(e, true);
            }

            FinishServiceCallUi();
        }

        private async Task IsChangeEmailSuccess()
        {
            // Read before any logout, so the branches below use the login state from when the link
            // was opened.
            bool isLogedIn = await _authenticationService.IsLogedIn();
            GpmChangeEmailSuccessResponse resp = await _gpmService.ChangeEmailSuccess(App.Hash);
            // Three cases follow: a valid token, an invalid token with no URL, and an invalid
            // token with a URL.
            bool isEmailTokenValid = resp.IsEmailTokenValid;

            //token valid or empty and user logged in 
            if (isEmailTokenValid)
            {
                App.IsEmailTokenLinkValid = true;

                if (isLogedIn)
                {
                    await LogoutAll();
                }
                // Unlike the commands in SynchronizeAppData, this one is not dispatched to the
                // main thread, so it runs on whichever thread executes it.
                NextCommand = new Command(() =>
                {
                    App.RegisterNavigationContainer<LoginPageModel>();
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
                });
            }

            // Invalid token and no URL: the new address is stored for the next page. That page is
            // personal details for a logged-in user and login otherwise.
            if (!isEmailTokenValid && string.IsNullOrEmpty(resp.Url))
            {
                App.IsEmailTokenLinkValid = false;
                App.NewEmailAddress = resp.NewEmail;

                if (isLogedIn)
                {
                    NextCommand = new Command(() =>
                    {
                        App.RegisterNavigationContainer<GpmUserPersonalDetailsPageModel>();
                    });
                }

                if (!isLogedIn)
                {
                    NextCommand = new Command(() =>
                    {
                        App.RegisterNavigationContainer<LoginPageModel>();
                        App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
                    });
                }
            }

            if (!isEmailTokenValid && !string.IsNullOrEmpty(resp.Url))
            {
                // Ends the guest session flag before the activation page is pushed.
                App.IsGuestLoginSession = false;
                bool isUserIdSet = false;

                // Example: a URL containing userId passes true, while one containing only tokenId,
                // or neither, passes false. A URL containing both counts as userId, since that is
                // checked first.
                if (resp.Url.Contains("userId"))
                {
                    isUserIdSet = true;
                } else if (resp.Url.Contains("tokenId"))
                {
                    isUserIdSet = false;
                }
                object[] parameters = { isUserIdSet, resp.Url };
                // The activation page receives the flag and the URL as a two-element array. The
                // method then returns without opening the browser.
                await CoreMethods.PushPageModel<GpmActivateUserPageModel>(parameters);
                return;
            }

            // A valid token also reaches this point, so the response URL, if any, is opened in the
            // browser after the login command is set.
            if (string.IsNullOrEmpty(resp.Url)) return;
            // Opens the URL in the system's preferred browser with the page title shown and a
            // fixed toolbar colour.
            var options = new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.FromRgb(0, 82, 158)
            };
            await Browser.OpenAsync(resp.Url, options);
        }
    }
}
