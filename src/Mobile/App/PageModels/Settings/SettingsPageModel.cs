/*
 * Builds the settings screen as one flat list of cell view models and wires each row to its
 * action. InitializeUi awaits the stored language code, creates the header, navigation and spacing
 * cells, gives each navigation cell a command that pushes another page model or opens a browser,
 * and then assigns the cells to ListItems in display order. PostInitializeTranslations runs
 * afterwards to fill in the titles that were left unset when the cells were created. It also
 * toggles the warning mark on the documents cell from app-wide state. Most navigation handlers log
 * an analytics event after their push completes.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.PageModels.HelpSupport;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.PageModels.Settings
{
    public class SettingsPageModel : BasePageModel
    {
        /// <summary>
        /// Serves both as the translation key for the bonus shop cell's title and as the screen
        /// name sent with that page's analytics event, so changing it affects both.
        /// </summary>
        const string TagTruckerPointsPage = "truckerpoints";

        private readonly ILanguageService _languageService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ITermsOfUseService _termsOfUseService;

        /// <summary>
        /// Backing fields for the private properties below, which raise change notification under
        /// the property's own name.
        /// </summary>
        private ICellViewModel _languageHeader1;
        private ICellViewModel _myProfileHeader1;
        private ICellViewModel _mainSettingsHeader1;
        private ICellViewModel _otherSettingsHeader1;
        private ICellViewModel _logoutHeader1;

        private ICellViewModel _changeLanguageBaseCell1;
        private ICellViewModel _termsCell1;
        private ICellViewModel _privacyPolicyCell1;
        private ICellViewModel _guidedTourBaseCell1;
        private ICellViewModel _contactBaseCell1;
        private ICellViewModel _helpSupportCell1;
        private ICellViewModel _logoutCell1;
        private ICellViewModel _logoutFooter1;

        private ICellViewModel _personalDatailsCell1;
        private ICellViewModel _gpmDocumentsCell1;
        private ICellViewModel _passwordCell1;
        private ICellViewModel _truckerBonusShopCell1;

        /// <summary>
        /// Starts as an empty list rather than null, so a binding read before InitializeUi finishes
        /// gets an empty list.
        /// </summary>
        private List<ICellViewModel> _listItems = new List<ICellViewModel>();

        public SettingsPageModel(ILanguageService languageService,
            ISettingsRepository settingsRepository,
            ITermsOfUseService termsOfUseService)
        {
            _languageService = languageService;
            _settingsRepository = settingsRepository;
            _termsOfUseService = termsOfUseService;
            TopHorizontalLineVisible = true;
        }

        #region Properties

        #region Getters/Setters

        /// <summary>
        /// Every cell property follows this pattern: an equal value returns early, so assigning the
        /// same instance again raises no notification.
        /// </summary>
        ICellViewModel _languageHeader
        {
            get => _languageHeader1;
            set
            {
                if (object.Equals(_languageHeader1, value))
                    return;
                _languageHeader1 = value;
                RaisePropertyChanged(nameof(_languageHeader));
            }
        }

        private ICellViewModel _myProfileHeader
        {
            get => _myProfileHeader1;
            set
            {
                if (object.Equals(_myProfileHeader1, value))
                    return;
                _myProfileHeader1 = value;
                RaisePropertyChanged(nameof(_myProfileHeader));
            }
        }

        private ICellViewModel _mainSettingsHeader
        {
            get => _mainSettingsHeader1;
            set
            {
                if (object.Equals(_mainSettingsHeader1, value))
                    return;
                _mainSettingsHeader1 = value;
                RaisePropertyChanged(nameof(_mainSettingsHeader));
            }
        }

        ICellViewModel _otherSettingsHeader
        {
            get => _otherSettingsHeader1;
            set
            {
                if (object.Equals(_otherSettingsHeader1, value))
                    return;
                _otherSettingsHeader1 = value;
                RaisePropertyChanged(nameof(_otherSettingsHeader));
            }
        }

        private ICellViewModel _logoutHeader
        {
            get => _logoutHeader1;
            set
            {
                if (object.Equals(_logoutHeader1, value))
                    return;
                _logoutHeader1 = value;
                RaisePropertyChanged(nameof(_logoutHeader));
            }
        }

        private ICellViewModel _changeLanguageBaseCell
        {
            get => _changeLanguageBaseCell1;
            set
            {
                if (object.Equals(_changeLanguageBaseCell1, value))
                    return;
                _changeLanguageBaseCell1 = value;
                RaisePropertyChanged(nameof(_changeLanguageBaseCell));
            }
        }

        private ICellViewModel _termsCell
        {
            get => _termsCell1;

            set
            {
                if (object.Equals(_termsCell1, value))
                    return;
                _termsCell1 = value;
                RaisePropertyChanged(nameof(_termsCell));
            }
        }

        /// <summary>
        /// This is the only public property among the cell properties; the others are reachable
        /// only inside this class.
        /// </summary>
        public ICellViewModel _privacyPolicyCell
        {
            get => _privacyPolicyCell1;
            set
            {
                if (object.Equals(_privacyPolicyCell1, value))
                    return;
                _privacyPolicyCell1 = value;
                RaisePropertyChanged(nameof(_privacyPolicyCell));
            }
        }

        private ICellViewModel _guidedTourBaseCell
        {
            get => _guidedTourBaseCell1;
            set
            {
                if (object.Equals(_guidedTourBaseCell1, value))
                    return;
                _guidedTourBaseCell1 = value;
                RaisePropertyChanged(nameof(_guidedTourBaseCell));
            }
        }

        private ICellViewModel _contactBaseCell
        {
            get => _contactBaseCell1;

            set
            {
                if (object.Equals(_contactBaseCell1, value))
                    return;
                _contactBaseCell1 = value;
                RaisePropertyChanged(nameof(_contactBaseCell));
            }
        }

        private ICellViewModel _helpSupportCell
        {
            get => _helpSupportCell1;
            set
            {
                if (object.Equals(_helpSupportCell1, value))
                    return;
                _helpSupportCell1 = value;
                RaisePropertyChanged(nameof(_helpSupportCell));
            }
        }

        private ICellViewModel _logoutCell
        {
            get => _logoutCell1;
            set
            {
                if (object.Equals(_logoutCell1, value))
                    return;
                _logoutCell1 = value;
                RaisePropertyChanged(nameof(_logoutCell));
            }
        }

        private ICellViewModel _logoutFooter
        {
            get => _logoutFooter1;

            set
            {
                if (object.Equals(_logoutFooter1, value))
                    return;
                _logoutFooter1 = value;
                RaisePropertyChanged(nameof(_logoutFooter));
            }
        }

        private ICellViewModel _personalDatailsCell
        {
            get => _personalDatailsCell1;
            set
            {
                if (object.Equals(_personalDatailsCell1, value))
                    return;
                _personalDatailsCell1 = value;
                RaisePropertyChanged(nameof(_personalDatailsCell));
            }
        }

        private ICellViewModel _gpmDocumentsCell
        {
            get => _gpmDocumentsCell1;

            set
            {
                if (object.Equals(_gpmDocumentsCell1, value))
                    return;
                _gpmDocumentsCell1 = value;
                RaisePropertyChanged(nameof(_gpmDocumentsCell));
            }
        }

        private ICellViewModel _passwordCell
        {
            get => _passwordCell1;
            set
            {
                if (object.Equals(_passwordCell1, value))
                    return;
                _passwordCell1 = value;
                RaisePropertyChanged(nameof(_passwordCell));
            }
        }

        private ICellViewModel _truckerBonusShopCell
        {
            get => _truckerBonusShopCell1;

            set
            {
                if (object.Equals(_truckerBonusShopCell1, value))
                    return;
                _truckerBonusShopCell1 = value;
                RaisePropertyChanged(nameof(_truckerBonusShopCell));
            }
        }

        /// <summary>
        /// List&lt;T&gt; does not override Equals, so this check compares references: assigning a
        /// new list always notifies, while adding to or removing from the current list raises
        /// nothing.
        /// </summary>
        public List<ICellViewModel> ListItems
        {
            get => _listItems;
            set
            {
                if (object.Equals(_listItems, value))
                    return;
                _listItems = value;
                RaisePropertyChanged(nameof(ListItems));
            }
        }

        #endregion

        #endregion
   
        /// <summary>
        /// Builds every cell and sets ListItems once at the end, so the list is replaced in a
        /// single notification rather than growing row by row.
        /// </summary>
        protected override async Task InitializeUi()
        {
            // Awaited first because both the flag icon and the display name of the language cell
            // are derived from this code.
            var currentSelectedLanguage = await _settingsRepository.GetLanguageCode();
            _languageHeader = new HeaderCellViewModel()
            {
                Title = TranslationsService.Translate("sprache")
            };

            // IsLastInSequence is set on the final row of each group: language here, the bonus
            // shop for the profile group, contact for the other group, and logout.
            _changeLanguageBaseCell = new NavigationCellViewModel()
            {
                PrimaryIcon = _languageService.GetFlagIconName(currentSelectedLanguage),
                Title = _languageService.GetLanguageName(currentSelectedLanguage),
                ItemCommand = new Command(async () => { await NavigateToChangeLanguage(); }),
                IsLastInSequence = true
            };

            _myProfileHeader = new HeaderCellViewModel()
            {
                Title = TranslationsService.Translate("mein_profil")
            };

            // Title is left unset here and filled in by PostInitializeTranslations, as is also
            // done for the documents, password, guided tour, help and contact cells.
            _personalDatailsCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_personaldata_gpm",
                ItemCommand = new Command(async () => { await NavigateToPersonalDetails(); }),
            };

            // Created as NavigationGpmDocsCellViewModel because ShowGetGpmUserDocuments casts to
            // that type to reach IsExclamationVisible. The command pushes the page directly, so
            // tapping this row logs no analytics event.
            _gpmDocumentsCell = new NavigationGpmDocsCellViewModel()
            {
                PrimaryIcon = "navi_iddocuments_gpm",
                IsPrimaryIconVisible = true,
                ItemCommand = new Command(async () => { await CoreMethods.PushPageModel<GpmDocumentsPageModel>(animate: true); })
            };

            _passwordCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_password_gpm",
                ItemCommand = new Command(async () => { await NavigateToChangePassword(); }),
            };

            _truckerBonusShopCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "smiley_header",
                Title = TranslationsService.Translate(TagTruckerPointsPage),
                ItemCommand = new Command(async () => { await NavigateToTruckerBonusShop(); }),
                IsLastInSequence = true
            };

            _mainSettingsHeader = new HeaderCellViewModel()
            {
                Title = TranslationsService.Translate("user_einstellungen")
            };

            _otherSettingsHeader = new HeaderCellViewModel()
            {
                Title = TranslationsService.Translate("sonstiges")
            };

            // The command pushes TourPageModel itself, so tapping this row logs no screen_view
            // event.
            _guidedTourBaseCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_demo",
                ItemCommand = new Command(async () => { await CoreMethods.PushPageModel<TourPageModel>(animate: true); })
            };

            _helpSupportCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "bubble_question",
                ItemCommand = new Command(async () => { await CoreMethods.PushPageModel<HelpSupportPageModel>(animate: true); })
            };

            _termsCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_info",
                Title = TranslationsService.Translate("nutzungsbedingungen"),
                ItemCommand = new Command(async () => { await NavigateToTermsOfUse(); })
            };

            // The link is fetched on every tap, not once at build time. An exception from the
            // fetch or from opening the browser goes to HandleException instead of escaping the
            // command.
            _privacyPolicyCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_info",
                Title = TranslationsService.Translate("datenschutz"),
                ItemCommand = new Command(async () => {
                    try
                    {
                        var privacyPolicyLink = await _termsOfUseService.GetDataPrivacyNoticeLink();
                        await Browser.OpenAsync(privacyPolicyLink, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = Color.FromRgb(0, 82, 158)
                        });
                        // Reached only when both the fetch and the browser launch succeed, so
                        // failures are not counted as link opens.
                        App.Firebase.LogEvent("WGS_privacy_policy_link");
                    }
                    catch (Exception ex)
                    {
                        await HandleException(ex);
                    }
                })
            };

            _contactBaseCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_contact",
                ItemCommand = new Command(async () => { 
                    // The URL depends on the language selected at the moment of the tap, resolved
                    // through GetContactLink. The event is logged only after the browser call
                    // returns.
                    await Browser.OpenAsync(new Uri(await GetContactLink()));
                    App.Firebase.LogEvent("WGS_contact_link");
                }),
                IsLastInSequence = true
            };

            // A spacing cell stored in the logout header slot; its 20-unit height separates the
            // logout row from the group above.
            _logoutHeader = new SpacingCellViewModel()
            {
                Height = 20
            };


            // Reuses LogoutCommand from the base page model instead of a command defined in this
            // class.
            _logoutCell = new NavigationCellViewModel()
            {
                PrimaryIcon = "navi_logout",
                Title = TranslationsService.Translate("logout"),
                ItemCommand = LogoutCommand,
                IsLastInSequence = true
            };

            _logoutFooter = new SpacingCellViewModel()
            {
                Height = 30
            };
            
            // The order of this list is the order of rows on screen: each header is followed by
            // its cells, and the logout group is framed by the two spacing cells.
            ListItems = new List<ICellViewModel>
            {
                _languageHeader,
                _changeLanguageBaseCell,
                _myProfileHeader,
                _personalDatailsCell,
                _gpmDocumentsCell,
                _passwordCell,
                _truckerBonusShopCell,
                _otherSettingsHeader,
                _guidedTourBaseCell,
                _helpSupportCell,
                _termsCell,
                _privacyPolicyCell,
                _contactBaseCell,
                _logoutHeader,
                _logoutCell,
                _logoutFooter,
            };
        }

        /// <summary>
        /// Dereferences cells that InitializeUi creates, so it must run after InitializeUi;
        /// otherwise these title assignments throw NullReferenceException.
        /// </summary>
        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("einstellungen");
            _guidedTourBaseCell.Title = TranslationsService.Translate("guided_tour");
            _contactBaseCell.Title = TranslationsService.Translate("kontakt");
            _helpSupportCell.Title = TranslationsService.Translate("hilfe_und_support");
            _personalDatailsCell.Title = TranslationsService.Translate("persoenliche_daten");
            _gpmDocumentsCell.Title = TranslationsService.Translate("ausweisdokumente");
            _passwordCell.Title = TranslationsService.Translate("passwort");
            // Called here so the documents warning mark is reevaluated each time the translations
            // are applied.
            ShowGetGpmUserDocuments();
        }

        /// <summary>
        /// Resolves the contact URL for the currently selected language through the ContactUrls
        /// helper. The result is a string, which the contact command wraps in a Uri.
        /// </summary>
        private async Task<string> GetContactLink()
        {
            var helper = new ContactUrls();
            var selectedLanguage = await _languageService.GetCurrentSelectedLanguage();
            return helper.GetContactUrl(selectedLanguage);
        }

        /// <summary>
        /// Changes the mark only when App.IsGetGpmUserDocumentsChecked is true; otherwise the cell
        /// keeps whatever value it already has. For example, with the flag set, a count of 0 shows
        /// the mark and a count of 2 hides it.
        /// </summary>
        void ShowGetGpmUserDocuments()
        {
            if (App.IsGetGpmUserDocumentsChecked)
            {
                if (App.GpmSavedDocumentsCount == 0)
                {
                    (_gpmDocumentsCell as NavigationGpmDocsCellViewModel).IsExclamationVisible = true;
                }
                else
                {
                    (_gpmDocumentsCell as NavigationGpmDocsCellViewModel).IsExclamationVisible = false;
                }
            }
        }

        /// <summary>
        /// Logs screen_view only after the push has been awaited, so the event follows the
        /// navigation.
        /// </summary>
        private async Task NavigateToGuidedTour()
        {
            await CoreMethods.PushPageModel<TourPageModel>(animate: true);
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "guided_tour"));
        }

        /// <summary>
        /// The screen_view event is logged only after the language page push completes.
        /// </summary>
        private async Task NavigateToChangeLanguage()
        {
            await CoreMethods.PushPageModel<ChangeLanguagePageModel>(animate: true);

            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "language"));
        }

        /// <summary>
        /// Pushes the password page, then logs screen_view with the value password.
        /// </summary>
        async Task NavigateToChangePassword()
        {
            await CoreMethods.PushPageModel<GpmChangePasswordPageModel>(animate: true);
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "password"));
        }

        /// <summary>
        /// Pushes the documents page, then logs screen_view with the value id_upload.
        /// </summary>
        async Task NavigateToDocuments()
        {
            await CoreMethods.PushPageModel<GpmDocumentsPageModel>(animate: true);
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "id_upload"));
        }

        /// <summary>
        /// Pushes the personal details page, then logs screen_view with the value personal_details.
        /// </summary>
        async Task NavigateToPersonalDetails()
        {
            await CoreMethods.PushPageModel<GpmUserPersonalDetailsPageModel>(animate: true);
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "personal_details"));
        }

        private async Task NavigateToTermsOfUse()
        {
            // Uses the three positional boolean arguments of PushPageModel instead of the named
            // animate flag used by the other handlers.
            await CoreMethods.PushPageModel<TermsOfUsePageModel>(false, false, true);
            App.Firebase.LogEvent("WGS_terms_of_use");
        }

        /// <summary>
        /// Checks the bonus program account connection and logs the two events only if that check
        /// does not throw. The service call UI state is reset in finally, whatever the outcome.
        /// </summary>
        private async Task NavigateToTruckerBonusShop()
        {
            try
            {
                // Called before the awaited check so the pending state is shown while the check
                // runs.
                PrepareServiceCallUi();
                await BonusProgramHelpers.CheckZalnorioAccountConnection();
                App.Firebase.LogEvent("WGS_trucker_point_link");
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", TagTruckerPointsPage));
            }
            catch (Exception ex)
            {
                // Any failure of the check is passed to the base handler, which shows the popup, so
                // it does not escape the command.
                await HandleException(ex, showPopup: true);
            }
            finally
            {
                // Runs on both success and failure, so the UI does not stay in its service call
                // state after an exception.
                FinishServiceCallUi();
            }
        }
    }
}
