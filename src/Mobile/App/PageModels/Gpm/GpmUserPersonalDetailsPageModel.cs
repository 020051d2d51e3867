/*
 * Drives a page where the signed-in user views and edits title, first and last name, birth date
 * and nationality, and can ask for a new e-mail address. On first appearance it loads the user
 * details from the Gpm service, keeps a JSON deep copy of the person as a baseline, and fills
 * bindable properties whose setters call change hooks that recolor fields and recompute whether
 * saving is allowed. Saving writes the form back into the loaded person and either sends it at
 * once or, when a valid new address is typed, opens a password popup. That popup, like the
 * nationality picker, returns through ReverseInit, which for the popup changes the e-mail first
 * and then sends the personal details silently.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Data;
using GalroVex.Shared.Models.Gpm;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using Refit;
using GalroVex.Mobile.App.PageModels.BonusProgram;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.Gpm
{
    /// <summary>
    /// Page model whose state lives in the bindable properties below; the private fields hold the
    /// loaded data, the baseline copy, the busy flag and placeholder texts that the change hooks
    /// compare against.
    /// </summary>
    public class GpmUserPersonalDetailsPageModel : BasePageModel
    {
        private readonly ILanguageService _languageService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IGpmService _gpmService;
        private readonly ICountryService _countryService;
        private readonly IAuthenticationService _authenticationService;
        private readonly ITermsOfUseService _termsOfUseService;

        /// <summary>
        /// Baseline copy of the person as loaded, or as handed back by the password popup.
        /// IsPersonalUserDetailsChanged compares the edited person against it, so it must stay a
        /// separate object from _gpmUserDetails.Person; if both were the same instance no edit
        /// would ever count as a change and nothing would be sent.
        /// </summary>
        private GpmPerson _gpmPersonOriginal { get; set; }
        /// <summary>
        /// Last loaded details response. Its Person is edited in place by the send command, is the
        /// source of every field in the put payload, and is what ReverseInit writes a chosen
        /// nationality into. Sending and the change check assume it has been set by a successful
        /// load.
        /// </summary>
        private GpmUserDetailsResponse _gpmUserDetails { get; set; }
        /// <summary>
        /// Busy flag that makes the send command ignore taps while a send, e-mail change or resend
        /// is running. Each service method sets it and clears it again in its finally block, and
        /// the send command also clears it when it finishes.
        /// </summary>
        private bool _isSendingReport { get; set; }
        private string _datePlaceholder { get; set; }
        /// <summary>
        /// Compared by reference-free string equality against NationalityCountryTitleLabelText to
        /// pick placeholder color and margin, so it has to be set in PreinitializeTranslations
        /// before the label text is first assigned.
        /// </summary>
        private string _nationalityCountryTitlePlaceholder { get; set; }
        /// <summary>
        /// Shown in BirthdateText when no birth date parses, and compared against it in
        /// OnBirthdateTextChanged to choose the placeholder color.
        /// </summary>
        private string _birthdatePlaceholder { get; set; }
        /// <summary>
        /// E-mail pattern used by OnNewEmailChanged with IgnoreCase and a 250 ms match timeout; a
        /// timeout makes Regex.IsMatch throw instead of returning.
        /// </summary>
        private string _emailRegex = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";
        /// <summary>
        /// Kept as a field so the popup receives the current details and the baseline copy; the
        /// popup later hands them back to ReverseInit in an object array.
        /// </summary>
        private GpmPasswordConfigurePopup _gpmPasswordConfigurePopup { get; set; }

        /// <summary>
        /// Only stores the injected services; nothing is loaded here, because loading starts in
        /// OnViewAppeared on the first appearance.
        /// </summary>
        public GpmUserPersonalDetailsPageModel(IGpmService gpmService, ISettingsRepository settingsRepository, ILanguageService languageService, ICountryService countryService, IAuthenticationService authenticationService, ITermsOfUseService termsOfUseService)
        {
            _gpmService = gpmService;
            _settingsRepository = settingsRepository;
            _languageService = languageService;
            _countryService = countryService;
            _authenticationService = authenticationService;
            _termsOfUseService = termsOfUseService;
        }

        /// <summary>
        /// The init data is not used beyond what the base class does with it.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
        }

        /// <summary>
        /// Receives results from pushed pages and is also called directly by GetGpmUserDetails. A
        /// string is a nationality country code; an object array comes from the password popup and
        /// holds password, details response and baseline person in that order. Being async void,
        /// callers cannot await it, so the country lookup may finish after the caller has moved on
        /// and its exceptions do not reach the caller's catch.
        /// </summary>
        public async override void ReverseInit(object returnedData)
        {
            if (returnedData is string)
            {
                var countryIsoCode = returnedData as string;
                // Stored before any lookup, so the selection and the rebound SelectCountryCommand
                // carry the new code even when the country cannot be resolved below.
                NationalitySelectedCountryCode = countryIsoCode;

                // An empty code clears the selection: the label returns to the placeholder, which
                // through the change hook also turns it gray with a 10-point left margin.
                if (string.IsNullOrEmpty(countryIsoCode))
                {
                    NationalityCountryTitleLabelText = _nationalityCountryTitlePlaceholder;
                    return;
                }

                Country country = null;
                // The international code is not looked up. A local Country with only the
                // translated name is built instead, so its flag is null and the label becomes that
                // name followed by empty parentheses, for example "International ()".
                if (countryIsoCode != Constants.InternationalCountryIsoCode)
                {
                    country = await _countryService.GetCountry(countryIsoCode);
                }
                else
                {
                    country = new Country()
                    {
                        NativeName = TranslationsService.Translate("international"),
                    };
                }

                // An unknown code leaves flag and label as they were and does not write the code
                // into the person, although NationalitySelectedCountryCode already holds it.
                if (country == null)
                {
                    return;
                }

                NationalityCountryFlag = country.FlagIconName;
                // Label format is native name plus code in parentheses; for a country with
                // NativeName "Deutschland" and code "DE" the text is "Deutschland (DE)". Setting
                // it runs OnNationalityCountryTitleLabelTextChanged, which recolors the label and
                // moves it to a 45-point left margin.
                NationalityCountryTitleLabelText = country.NativeName + " (" + country.CountryIsoCode + ")";

                // Writes the choice into the loaded person so the next send sees it as differing
                // from the baseline. When called from GetGpmUserDetails this writes back the same
                // code that was just read.
                if (_gpmUserDetails?.Person != null)
                {
                    _gpmUserDetails.Person.Nationality = countryIsoCode;
                }
            }

            if (returnedData is object[])
            {
                var array = returnedData as object[];
                // The elements are cast with as, so an array with other types or order yields
                // nulls rather than an exception here.
                string password = array[0] as string;
                // Taking the popup's copies of details and baseline keeps the later change check
                // working on the same objects the send command edited before opening the popup.
                _gpmUserDetails = array[1] as GpmUserDetailsResponse;
                _gpmPersonOriginal = array[2] as GpmPerson;

                // NewEmail still holds the typed address at this point; ChangeEmail sends it with
                // the password and then sends the personal details without their own notification.
                await ChangeEmail(password);

                // Guest sessions skip the lookup of a pending new address; for signed-in users it
                // shows any pending address and the resend button.
                if (!App.IsGuestLoginSession)
                {
                    await ChangeEmailGetNewEmail();
                }
            }
        }

        /// <summary>
        /// Builds the user-name label from three spans: bold translated heading, a line break and
        /// the e-mail of the stored user. The stored user is dereferenced directly, so it must
        /// exist when the page is shown.
        /// </summary>
        protected override async Task InitializeUi()
        {
            var user = await _settingsRepository.GetUser();
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(new Span()
            {
                Text = TranslationsService.Translate("email_benutzername_aendern"),
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Roboto",
            });
            formattedString.Spans.Add(new Span()
            {
                Text = Environment.NewLine,
                FontSize = 15,
            });
            formattedString.Spans.Add(new Span()
            {
                Text = user.Email,
                FontSize = 15,
                FontFamily = "Roboto"
            });
            UserNameLabelFormattedText = formattedString;

            // Top margin of the send button is 5 when the resend button is visible and -5 when it
            // is hidden, judged only at this moment; later visibility changes do not recompute it
            // here.
            SendButtonMargin = IsResendConfirmMailButtonVisible ? new Thickness(0, 5, 0, 0) : new Thickness(0, -5, 0, 0);
        }

        /// <summary>
        /// Runs before data is loaded, so the placeholder fields exist before any label text or
        /// birth date text is set and compared against them.
        /// </summary>
        protected override void PreinitializeTranslations()
        {
            Title = TranslationsService.Translate("persoenliche_daten");
            _datePlaceholder = TranslationsService.Translate("geburtsdatum");
            // The birth date caption uses one translation key while the empty birth date value
            // uses another (_birthdatePlaceholder below).
            BirthdateLabelText = _datePlaceholder;
            _birthdatePlaceholder = TranslationsService.Translate("aktion_waehlen");
            _nationalityCountryTitlePlaceholder = TranslationsService.Translate("land_waehlen");
            MrLabelText = TranslationsService.Translate("herr");
            MsLabelText = TranslationsService.Translate("frau");
            FirstNamePlaceholder = TranslationsService.Translate("vorname");
            NewEmailPlaceholder = TranslationsService.Translate("e_mail_adresse");
            LastNamePlaceholder = TranslationsService.Translate("nachname");
            NationalityLabelText = TranslationsService.Translate("nationalitaet");
            ResendConfirmMailButtonText = TranslationsService.Translate("erneut_bestaetigen");
            SendButtonText = TranslationsService.Translate("speichern");
        }

        protected override async Task OnViewAppeared()
        {
            // Data is loaded only on the first appearance; returning from the country picker or
            // the popup only makes the content visible again, so unsaved form edits survive that
            // navigation.
            if (IsFirstLoad)
            {
                // A guest session opened from a registration e-mail link whose token is not valid:
                // show the resend warning, prefill the pending address, replace the save button by
                // the resend button and end the guest session. The warning clears NewEmail, so it
                // must come before the address is assigned, and IsFirstLoad is still true, so the
                // assignment skips e-mail validation.
                if (App.IsGuestLoginSession && App.HashLinkType == DeepLinkType.RegistrationEmail && !App.IsEmailTokenLinkValid)
                {
                    ShowChangeEmailResendNotification();
                    NewEmail = App.NewEmailAddress;
                    IsSendButtonVisible = false;
                    IsResendConfirmMailButtonVisible = true;
                    // Ending the guest session here lets the check further down fetch the pending
                    // new address for this user.
                    App.IsGuestLoginSession = false;
                }

                await GetGpmUserDetails();

                if (!App.IsGuestLoginSession)
                {
                    await ChangeEmailGetNewEmail();
                }

                // IsFirstLoad stays true during the whole load so that assigning FirstName,
                // LastName and NewEmail does not run their validation hooks; clearing it
                // afterwards turns validation on for user edits.
                IsFirstLoad = false;
            }
            // Content is assigned from the view and is expected to be set before the page appears;
            // it stays hidden until this point.
            Content.IsVisible = true;
        }

        /// <summary>
        /// Looks up a pending new e-mail address and, when one exists, shows it together with the
        /// resend button. Failures, including a null result, are only written to the console so
        /// that the rest of the page keeps working.
        /// </summary>
        private async Task ChangeEmailGetNewEmail()
        {
            try
            {
                var emailChange = await _gpmService.ChangeEmailGetNewEmail();
                if (!string.IsNullOrEmpty(emailChange.NewEmail))
                {
                    // Outside the first load this assignment also runs OnNewEmailChanged, which
                    // validates the address and recomputes the send button state.
                    NewEmail = emailChange.NewEmail;
                    IsResendConfirmMailButtonVisible = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }

        /// <summary>
        /// Loads the details, stores a baseline copy and fills every form property from the person.
        /// Any failure is passed to HandleException and the service-call UI is always finished.
        /// </summary>
        private async Task GetGpmUserDetails()
        {
            try
            {
                PrepareServiceCallUi();

                _gpmUserDetails = await _gpmService.GetGpmUserDetails();
                GpmPerson person = _gpmUserDetails.Person;
                // Serializing and deserializing with Json.NET gives an independent copy, so later
                // in-place edits of person leave the baseline untouched.
                _gpmPersonOriginal = JsonConvert.DeserializeObject<GpmPerson>(JsonConvert.SerializeObject(person));

                // UpdateUserEnabled is always set to the inverse of the server flag; restricted
                // editing shows a separate notice and grays labels, names, birth date and
                // nationality through their hooks.
                UpdateUserDisabled = person.AddInfo.UpdateUserDisabled;
                UpdateUserEnabled = !UpdateUserDisabled;

                if (UpdateUserEnabled)
                {
                    NotificationText = TranslationsService.Translate("profil_einsehen");
                }
                else
                {
                    ShowEditingRestricted();
                }

                LabelTextColor = UpdateUserEnabled ? Colors.TextPrimary : Colors.PlaceholderText;

                if (!UpdateUserEnabled)
                {
                    FirstNameColor = Colors.PlaceholderText;
                    LastNameColor = Colors.PlaceholderText;
                }

                // An empty title or the H value selects Mr; every other title, including unknown
                // ones, selects Ms.
                if (string.IsNullOrEmpty(person.Title) || person.Title == PersonTitle.H.ToString())
                {
                    IsMrIconSelected = true;
                    IsMsIconSelected = false;
                }
                else
                {
                    IsMrIconSelected = false;
                    IsMsIconSelected = true;
                }
                // Called explicitly because the selection setters return early when the value does
                // not change; with the default of true for Mr, loading a Mr title would otherwise
                // leave both icon sources unset.
                OnIsMrIconSelectedChanged();

                // Names longer than 35 characters are cut to their first 35, for example a
                // 40-character first name keeps characters 1 to 35. The cut name then differs from
                // the baseline, so the next save counts it as a change and sends the shortened
                // value.
                FirstName = person.FirstName?.Length > 35 ? person.FirstName?.Substring(0, 35) : person.FirstName;
                LastName = person.LastName?.Length > 35 ? person.LastName.Substring(0, 35) : person.LastName;

                string birthdate = person.BirthDate;
                DateTime parsedDate;

                // Parsed with the current culture by both TryParse and Convert.ToDateTime; a
                // string that does not parse leaves Birthdate as it was and shows the placeholder.
                if (!string.IsNullOrEmpty(birthdate) && DateTime.TryParse(birthdate, out parsedDate))
                {
                    Birthdate = Convert.ToDateTime(birthdate);
                    BirthdateText = await _languageService.ConvertDateToString(Birthdate);
                }
                else
                {
                    BirthdateText = _birthdatePlaceholder;
                }

                NationalitySelectedCountryCode = person.Nationality;
                if (string.IsNullOrEmpty(NationalitySelectedCountryCode))
                {
                    NationalityCountryTitleLabelText = _nationalityCountryTitlePlaceholder;
                }
                else
                {
                    // Reuses ReverseInit to resolve flag and label for the loaded code; it is not
                    // awaited, so the label may update after FinishServiceCallUi has run.
                    ReverseInit(NationalitySelectedCountryCode);
                }

                // True when the profile was incomplete at load time, meaning birth date or
                // nationality was missing; SendUserPersonalDetils uses it to decide whether
                // completing the profile earns a reward or only shows the already-rewarded toast.
                IsAvailableTruckerPoints = string.IsNullOrEmpty(birthdate) || string.IsNullOrEmpty(NationalitySelectedCountryCode);
            }
            catch (Exception e)
            {
                // Refreshes the radio icons even on failure, because they may not have been set
                // yet when the error happened.
                OnIsMrIconSelectedChanged();
                await HandleException(e, true);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// A new Command is created each time the property is read. Both guards return silently: a
        /// send already running, or the form not passing validation.
        /// </summary>
        public ICommand SendButtonCommand => new Command(async () =>
        {
            if (_isSendingReport)
            {
                return;
            }
            if (!IsSendButtonEnabled)
            {
                return;
            }

            _isSendingReport = true;

            // The loaded person is edited in place; its state is later compared with the baseline
            // and copied into the put payload.
            GpmPerson person = _gpmUserDetails.Person;

            if (IsMrIconSelected)
            {
                person.Title = PersonTitle.H.ToString();
            }
            else
            {
                person.Title = PersonTitle.F.ToString();
            }
            // Gender is always sent with the same value as Title.
            person.Gender = person.Title;

            person.FirstName = FirstName;
            person.LastName = LastName;

            // Birthdate is also set by a successful load, so the loaded string is rewritten in
            // invariant yyyy-MM-dd form, for example 1985-03-07; if the stored string used another
            // format this counts as a change on the next save.
            if (Birthdate.HasValue)
            {
                person.BirthDate = Birthdate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            }

            // A valid, non-empty new address goes through the password popup and is completed
            // later in ReverseInit; otherwise only the personal details are sent, and only if they
            // changed.
            if (IsNewEmailValid && !string.IsNullOrEmpty(NewEmail))
            {
                await ShowCheckPassword();
            }
            else
            {
                await SendUserPersonalDetils();
            }

            // On the popup path this runs right after the popup is pushed, so the busy flag is
            // already cleared while the popup is open.
            _isSendingReport = false;
        });

        public ICommand ResendConfirmMailButtonCommand => new Command(async () =>
        {
            await ChangeEmailResend();
        });

        /// <summary>
        /// Sends the person only if one of title, names, birth date or nationality differs from the
        /// original copy. With notify false, used after an e-mail change, the success toast and the
        /// pending-mail refresh are skipped, and a failure goes to the caller.
        /// </summary>
        private async Task SendUserPersonalDetils(bool notify = true)
        {
            // The change check runs before the busy UI is prepared, so an unchanged form shows no
            // progress, no toast and makes no service call, whether or not notify is set.
            try
            {
                var isPersonalDetailsChanged = IsPersonalUserDetailsChanged();
                if (!isPersonalDetailsChanged)
                {
                    return;
                }

                PrepareServiceCallUi();
                _isSendingReport = true;

                // The payload copies every listed field from the edited person, including Version,
                // PapPrsLfnr and the change and driver information as loaded.
                var gpmPersonPut = new GpmPersonPut
                {
                    BirthCountry = _gpmUserDetails.Person.BirthCountry,
                    BirthDate = _gpmUserDetails.Person.BirthDate,
                    BirthPlace = _gpmUserDetails.Person.BirthPlace,
                    FirstName = _gpmUserDetails.Person.FirstName,
                    Gender = _gpmUserDetails.Person.Gender,
                    Id = _gpmUserDetails.Person.Id,
                    Language = _gpmUserDetails.Person.Language,
                    LastName = _gpmUserDetails.Person.LastName,
                    Nationality = _gpmUserDetails.Person.Nationality,
                    Note = _gpmUserDetails.Person.Note,
                    PapPrsLfnr = _gpmUserDetails.Person.PapPrsLfnr,
                    PersonStatus = _gpmUserDetails.Person.PersonStatus,
                    Suffix = _gpmUserDetails.Person.Suffix,
                    Title = _gpmUserDetails.Person.Title,
                    Version = _gpmUserDetails.Person.Version,
                    UserChangeInfo = _gpmUserDetails.Person.UserChangeInfo,
                    DriverInformation = _gpmUserDetails.Person.DriverInformation
                };

                await _gpmService.PutGpmUserDetails(gpmPersonPut);

                if (notify)
                {
                    ShowSuccessPersonalDetailsNotification();

                    if (!App.IsGuestLoginSession)
                    {
                        await ChangeEmailGetNewEmail();
                    }
                }

                // Reward rule: if the profile was incomplete at load and now has both birth date
                // and nationality, trucker points are requested; if it was already complete at
                // load and still is, the already-rewarded toast is pushed. For example, loaded
                // without a birth date, the user picks one while nationality exists, so points are
                // requested.
                if (IsAvailableTruckerPoints)
                {
                    if (!string.IsNullOrEmpty(_gpmUserDetails.Person.BirthDate) && !string.IsNullOrEmpty(_gpmUserDetails.Person.Nationality))
                    {
                        await BonusProgramHelpers.ReceiveTruckerPointsProfileCompletion();
                    }
                }
                else if (!string.IsNullOrEmpty(_gpmUserDetails.Person.BirthDate) && !string.IsNullOrEmpty(_gpmUserDetails.Person.Nationality))
                {
                    await CoreMethods.PushPageModel<BonusProgramToastPageModel>(new string[2] { "ACTIVITY_ALREADY_REWARDED", "0" }, true, true);
                }
                // Reloading refreshes the baseline and IsAvailableTruckerPoints, so saving the
                // same data again finds no change and grants no second reward.
                await GetGpmUserDetails();
            }
            catch (Exception e)
            {
                if (notify)
                {
                    await HandleException(e, true);
                }
                else
                {
                    // With notify false the exception goes back to ChangeEmail, which then skips
                    // its success notification and runs its own error handling.
                    throw;
                }
            }
            finally
            {
                _isSendingReport = false;
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Changes the e-mail with the entered password, then sends the personal details silently,
        /// then shows one combined success notice. If the detail send fails the e-mail change has
        /// already been made but no success notice appears.
        /// </summary>
        private async Task ChangeEmail(string password)
        {
            try
            {
                PrepareServiceCallUi();
                _isSendingReport = true;

                await _gpmService.ChangeEmail(password, NewEmail);

                await SendUserPersonalDetils(false);

                // The notice includes the new address and then empties NewEmail through
                // ClearFormData.
                ShowSuccessEmailChangeNotification();
            }
            catch (Exception ex)
            {
                // Address-taken and wrong-password errors already showed their own notice inside
                // the check; every other error goes to the generic handler.
                var emailAddressNotAvailableError = await IsEmailAddressNotAvailableError(ex);
                if (!emailAddressNotAvailableError)
                {
                    await HandleException(ex, true);
                }
            }
            finally
            {
                _isSendingReport = false;
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Asks the service to send the confirmation mail again. On success the guest session ends,
        /// BackToRoot is set and the stored user's master-detail setup is rerun.
        /// </summary>
        private async Task ChangeEmailResend()
        {
            try
            {
                PrepareServiceCallUi();
                _isSendingReport = true;

                await _gpmService.ChangeEmailResend();

                App.IsGuestLoginSession = false;
                App.BackToRoot = true;
                var user = await _settingsRepository.GetUser();
                user.MasterDetailInit();
            }
            catch (Exception ex)
            {
                var emailAddressNotAvailableError = await IsEmailAddressNotAvailableError(ex);
                if (!emailAddressNotAvailableError)
                {
                    await HandleException(ex, true);
                }
            }
            finally
            {
                _isSendingReport = false;
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Setting IsMrIconSelected runs OnIsMrIconSelectedChanged, which swaps the radio icons and
        /// recomputes the send button.
        /// </summary>
        public ICommand MrSelectCommand => new Command(() =>
        {
            IsMrIconSelected = true;
            IsMsIconSelected = false;
        });

        /// <summary>
        /// IsMsIconSelected has no hook of its own, so the icons change only through the following
        /// IsMrIconSelected assignment; both commands rely on that setter running.
        /// </summary>
        public ICommand MsSelectCommand => new Command(() =>
        {
            IsMsIconSelected = true;
            IsMrIconSelected = false;
        });

        public ICommand BirthdateCommand => new Command(async () =>
        {
            // The picker range is left unbounded from DateTime.MinValue to DateTime.MaxValue, so
            // any date, including future ones, can be chosen.
            var dataTimeConfig = new DatePromptConfig
            {
                Title = TranslationsService.Translate("datum_waehlen"),
                MinimumDate = DateTime.MinValue,
                MaximumDate = DateTime.MaxValue,
                CancelText = TranslationsService.Translate("abbrechen"),
                OkText = TranslationsService.Translate("ok"),
                iOSPickerStyle = iOSPickerStyle.Compact
            };
            DatePromptResult result = await UserDialogs.Instance.DatePromptAsync(dataTimeConfig);
            // Cancelling leaves Birthdate and its text unchanged; confirming sets both, and the
            // text setter recolors the field and recomputes the send button.
            if (result.Ok)
            {
                Birthdate = result.SelectedDate;
                BirthdateText = await _languageService.ConvertDateToString(result.SelectedDate);
            }
        });

        /// <summary>
        /// Returns true, after showing its notification, only for an API error whose body parses
        /// into an ErrorResponse with the address-not-available or wrong-password status, so the
        /// caller then skips its generic error handling. Other errors go to that handling.
        /// </summary>
        private async Task<bool> IsEmailAddressNotAvailableError(Exception e)
        {
            var apiException = e as ApiException;
            if (apiException is not null)
            {
                // Refit deserializes the response body into ErrorResponse; a body that is empty
                // yields null and the method returns false.
                var errorResponse = await apiException.GetContentAsAsync<ErrorResponse>();
                if (errorResponse is not null)
                {
                    // Matches by substring of the enum member names inside ErrorMessage, so any
                    // message containing either name counts; ErrorMessage is expected to be
                    // non-null here.
                    if ((errorResponse.ErrorMessage.Contains(ChangeEmailActiveDirectoryOperationStatus.EmailAddressNotAvailable.ToString())) ||
                        (errorResponse.ErrorMessage.Contains(ChangeEmailActiveDirectoryOperationStatus.PasswordIncorrect.ToString())))
                    {
                        ShowErrorEmailAddressNotAvailableNotification();
                        return true;
                    }
                }
            }
            return false;
        }

        #region View Model Properties

        /// <summary>
        /// Container assigned from the view; OnViewAppeared makes it visible, so it has to be set
        /// before the page appears.
        /// </summary>
        public VerticalStackLayout Content
        {
            get => content;
            set
            {
                if (Equals(content, value))
                {
                    return;
                }

                content = value;
                RaisePropertyChanged(nameof(Content));
            }
        }
        private VerticalStackLayout content;

        public string NotificationText
        {
            get => notificationText;
            set
            {
                if (string.Equals(notificationText, value, StringComparison.Ordinal))
                {
                    return;
                }

                notificationText = value;
                RaisePropertyChanged(nameof(NotificationText));
            }
        }
        private string notificationText;

        /// <summary>
        /// Starts true and is set false by every notification method before it shows its own top or
        /// restricted notice.
        /// </summary>
        public bool IsVisibleNotification
        {
            get => isVisibleNotification;
            set
            {
                if (isVisibleNotification == value)
                {
                    return;
                }

                isVisibleNotification = value;
                RaisePropertyChanged(nameof(IsVisibleNotification));
            }
        }
        private bool isVisibleNotification = true;

        /// <summary>
        /// Set only by IsSendButtonEnabledChanged; starts false, so the button stays disabled until
        /// a hook has validated both names.
        /// </summary>
        public bool IsSendButtonEnabled
        {
            get => isSendButtonEnabled;
            set
            {
                if (isSendButtonEnabled == value)
                {
                    return;
                }

                isSendButtonEnabled = value;
                RaisePropertyChanged(nameof(IsSendButtonEnabled));
            }
        }
        private bool isSendButtonEnabled;

        public bool IsSendButtonVisible
        {
            get => isSendButtonVisible;
            set
            {
                if (isSendButtonVisible == value)
                {
                    return;
                }

                isSendButtonVisible = value;
                RaisePropertyChanged(nameof(IsSendButtonVisible));
            }
        }
        private bool isSendButtonVisible = true;

        /// <summary>
        /// Becomes true when a pending address exists or when the page was opened from an invalid
        /// registration link; it is never set back to false here.
        /// </summary>
        public bool IsResendConfirmMailButtonVisible
        {
            get => isResendConfirmMailButtonVisible;
            set
            {
                if (isResendConfirmMailButtonVisible == value)
                {
                    return;
                }

                isResendConfirmMailButtonVisible = value;
                RaisePropertyChanged(nameof(IsResendConfirmMailButtonVisible));
            }
        }
        private bool isResendConfirmMailButtonVisible;

        /// <summary>
        /// The hook runs before the property-changed event, so icon sources are already updated
        /// when the view reacts to the selection.
        /// </summary>
        public bool IsMrIconSelected
        {
            get => isMrIconSelected;
            set
            {
                if (isMrIconSelected == value)
                {
                    return;
                }
                isMrIconSelected = value;
                OnIsMrIconSelectedChanged();
                RaisePropertyChanged(nameof(IsMrIconSelected));
            }
        }
        /// <summary>
        /// Defaults to Mr, matching the rule that an empty title means Mr.
        /// </summary>
        private bool isMrIconSelected = true;

        public string MrIconSource
        {
            get => mrIconSource;
            set
            {
                if (string.Equals(mrIconSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                mrIconSource = value;
                RaisePropertyChanged(nameof(MrIconSource));
            }
        }
        private string mrIconSource;

        public string MrLabelText
        {
            get => mrLabelText;
            set
            {
                if (string.Equals(mrLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                mrLabelText = value;
                RaisePropertyChanged(nameof(MrLabelText));
            }
        }
        private string mrLabelText;

        public bool IsMsIconSelected
        {
            get => isMsIconSelected;
            set
            {
                if (isMsIconSelected == value)
                {
                    return;
                }

                isMsIconSelected = value;
                RaisePropertyChanged(nameof(IsMsIconSelected));
            }
        }
        private bool isMsIconSelected;

        public string MsIconSource
        {
            get => msIconSource;
            set
            {
                if (string.Equals(msIconSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                msIconSource = value;
                RaisePropertyChanged(nameof(MsIconSource));
            }
        }
        private string msIconSource;

        public string MsLabelText
        {
            get => msLabelText;
            set
            {
                if (string.Equals(msLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                msLabelText = value;
                RaisePropertyChanged(nameof(MsLabelText));
            }
        }
        private string msLabelText;

        public string FirstNamePlaceholder
        {
            get => firstNamePlaceholder;
            set
            {
                if (string.Equals(firstNamePlaceholder, value, StringComparison.Ordinal))
                {
                    return;
                }

                firstNamePlaceholder = value;
                RaisePropertyChanged(nameof(FirstNamePlaceholder));
            }
        }
        private string firstNamePlaceholder;

        public Color FirstNamePlaceholderColor
        {
            get => firstNamePlaceholderColor;
            set
            {
                if (Equals(firstNamePlaceholderColor, value))
                {
                    return;
                }

                firstNamePlaceholderColor = value;
                RaisePropertyChanged(nameof(FirstNamePlaceholderColor));
            }
        }
        private Color firstNamePlaceholderColor = Colors.PlaceholderText;

        /// <summary>
        /// Setting it runs OnFirstNameChanged, which does nothing while IsFirstLoad is true.
        /// </summary>
        public string FirstName
        {
            get => firstName;
            set
            {
                if (string.Equals(firstName, value, StringComparison.Ordinal))
                {
                    return;
                }

                firstName = value;
                OnFirstNameChanged();
                RaisePropertyChanged(nameof(FirstName));
            }
        }
        private string firstName;

        public Color FirstNameColor
        {
            get => firstNameColor;
            set
            {
                if (Equals(firstNameColor, value))
                {
                    return;
                }

                firstNameColor = value;
                RaisePropertyChanged(nameof(FirstNameColor));
            }
        }
        private Color firstNameColor = Colors.TextPrimary;

        public string LastNamePlaceholder
        {
            get => lastNamePlaceholder;
            set
            {
                if (string.Equals(lastNamePlaceholder, value, StringComparison.Ordinal))
                {
                    return;
                }

                lastNamePlaceholder = value;
                RaisePropertyChanged(nameof(LastNamePlaceholder));
            }
        }
        private string lastNamePlaceholder;

        public Color LastNamePlaceholderColor
        {
            get => lastNamePlaceholderColor;
            set
            {
                if (Equals(lastNamePlaceholderColor, value))
                {
                    return;
                }

                lastNamePlaceholderColor = value;
                RaisePropertyChanged(nameof(LastNamePlaceholderColor));
            }
        }
        private Color lastNamePlaceholderColor = Colors.PlaceholderText;

        /// <summary>
        /// Setting it runs OnLastNameChanged, which also flags a too-short first name.
        /// </summary>
        public string LastName
        {
            get => lastName;
            set
            {
                if (string.Equals(lastName, value, StringComparison.Ordinal))
                {
                    return;
                }

                lastName = value;
                OnLastNameChanged();
                RaisePropertyChanged(nameof(LastName));
            }
        }
        private string lastName;

        public Color LastNameColor
        {
            get => lastNameColor;
            set
            {
                if (Equals(lastNameColor, value))
                {
                    return;
                }

                lastNameColor = value;
                RaisePropertyChanged(nameof(LastNameColor));
            }
        }
        private Color lastNameColor = Colors.TextPrimary;

        public string NewEmailPlaceholder
        {
            get => newEmailPlaceholder;
            set
            {
                if (string.Equals(newEmailPlaceholder, value, StringComparison.Ordinal))
                {
                    return;
                }

                newEmailPlaceholder = value;
                RaisePropertyChanged(nameof(NewEmailPlaceholder));
            }
        }
        private string newEmailPlaceholder;

        public Color NewEmailPlaceholderColor
        {
            get => newEmailPlaceholderColor;
            set
            {
                if (Equals(newEmailPlaceholderColor, value))
                {
                    return;
                }

                newEmailPlaceholderColor = value;
                RaisePropertyChanged(nameof(NewEmailPlaceholderColor));
            }
        }
        private Color newEmailPlaceholderColor = Colors.PlaceholderText;

        /// <summary>
        /// Setting it runs OnNewEmailChanged; ClearFormData sets it to an empty string, which
        /// counts as valid.
        /// </summary>
        public string NewEmail
        {
            get => newEmail;
            set
            {
                if (string.Equals(newEmail, value, StringComparison.Ordinal))
                {
                    return;
                }

                newEmail = value;
                OnNewEmailChanged();
                RaisePropertyChanged(nameof(NewEmail));
            }
        }
        private string newEmail;

        public Color NewEmailColor
        {
            get => newEmailColor;
            set
            {
                if (Equals(newEmailColor, value))
                {
                    return;
                }

                newEmailColor = value;
                RaisePropertyChanged(nameof(NewEmailColor));
            }
        }
        private Color newEmailColor = Colors.TextPrimary;

        public bool IsNewEmailValid
        {
            get => isNewEmailValid;
            set
            {
                if (isNewEmailValid == value)
                {
                    return;
                }

                isNewEmailValid = value;
                RaisePropertyChanged(nameof(IsNewEmailValid));
            }
        }
        /// <summary>
        /// Starts true so that an empty address field never blocks saving.
        /// </summary>
        private bool isNewEmailValid = true;

        public string NationalityLabelText
        {
            get => nationalityLabelText;
            set
            {
                if (string.Equals(nationalityLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                nationalityLabelText = value;
                RaisePropertyChanged(nameof(NationalityLabelText));
            }
        }
        private string nationalityLabelText;

        public string NationalityCountryTitleLabelText
        {
            get => nationalityCountryTitleLabelText;
            set
            {
                if (string.Equals(nationalityCountryTitleLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                nationalityCountryTitleLabelText = value;
                OnNationalityCountryTitleLabelTextChanged();
                RaisePropertyChanged(nameof(NationalityCountryTitleLabelText));
            }
        }
        private string nationalityCountryTitleLabelText;

        public Color NationalityCountryTitleLabelTextColor
        {
            get => nationalityCountryTitleLabelTextColor;
            set
            {
                if (Equals(nationalityCountryTitleLabelTextColor, value))
                {
                    return;
                }

                nationalityCountryTitleLabelTextColor = value;
                RaisePropertyChanged(nameof(NationalityCountryTitleLabelTextColor));
            }
        }
        private Color nationalityCountryTitleLabelTextColor;

        public string NationalityCountryFlag
        {
            get => nationalityCountryFlag;
            set
            {
                if (string.Equals(nationalityCountryFlag, value, StringComparison.Ordinal))
                {
                    return;
                }

                nationalityCountryFlag = value;
                RaisePropertyChanged(nameof(NationalityCountryFlag));
            }
        }
        private string nationalityCountryFlag;

        /// <summary>
        /// Besides its own change, the setter raises a change for SelectCountryCommand, so the view
        /// re-reads the command after a new selection.
        /// </summary>
        public string NationalitySelectedCountryCode
        {
            get => nationalitySelectedCountryCode;
            set
            {
                if (string.Equals(nationalitySelectedCountryCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                nationalitySelectedCountryCode = value;
                RaisePropertyChanged(nameof(SelectCountryCommand));
                RaisePropertyChanged(nameof(NationalitySelectedCountryCode));
            }
        }
        private string nationalitySelectedCountryCode;

        public string BirthdateLabelText
        {
            get => birthdateLabelText;
            set
            {
                if (string.Equals(birthdateLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                birthdateLabelText = value;
                RaisePropertyChanged(nameof(BirthdateLabelText));
            }
        }
        private string birthdateLabelText;

        /// <summary>
        /// Nullable: stays null when the loaded birth date does not parse and the user has not
        /// picked one, and then the send keeps the loaded birth date string.
        /// </summary>
        public DateTime? Birthdate
        {
            get => birthdate;
            set
            {
                if (Equals(birthdate, value))
                {
                    return;
                }

                birthdate = value;
                RaisePropertyChanged(nameof(Birthdate));
            }
        }
        private DateTime? birthdate;

        public string BirthdateText
        {
            get => birthdateText;
            set
            {
                if (string.Equals(birthdateText, value, StringComparison.Ordinal))
                {
                    return;
                }

                birthdateText = value;
                OnBirthdateTextChanged();
                RaisePropertyChanged(nameof(BirthdateText));
            }
        }
        private string birthdateText;

        public Color BirthdateTextColor
        {
            get => birthdateTextColor;
            set
            {
                if (Equals(birthdateTextColor, value))
                {
                    return;
                }

                birthdateTextColor = value;
                RaisePropertyChanged(nameof(BirthdateTextColor));
            }
        }
        private Color birthdateTextColor = Colors.PlaceholderText;

        public string SendButtonText
        {
            get => sendButtonText;
            set
            {
                if (string.Equals(sendButtonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                sendButtonText = value;
                RaisePropertyChanged(nameof(SendButtonText));
            }
        }
        private string sendButtonText;

        public Thickness SendButtonMargin
        {
            get => sendButtonMargin;
            set
            {
                if (sendButtonMargin == value)
                {
                    return;
                }

                sendButtonMargin = value;
                RaisePropertyChanged(nameof(SendButtonMargin));
            }
        }
        private Thickness sendButtonMargin;

        public string ResendConfirmMailButtonText
        {
            get => resendConfirmMailButtonText;
            set
            {
                if (string.Equals(resendConfirmMailButtonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                resendConfirmMailButtonText = value;
                RaisePropertyChanged(nameof(ResendConfirmMailButtonText));
            }
        }
        private string resendConfirmMailButtonText;

        public FormattedString UserNameLabelFormattedText
        {
            get => userNameLabelFormattedText;
            set
            {
                if (Equals(userNameLabelFormattedText, value))
                {
                    return;
                }

                userNameLabelFormattedText = value;
                RaisePropertyChanged(nameof(UserNameLabelFormattedText));
            }
        }
        private FormattedString userNameLabelFormattedText;

        /// <summary>
        /// True until the first load finishes; the name and e-mail hooks return immediately while
        /// it is true.
        /// </summary>
        public bool IsFirstLoad
        {
            get => isFirstLoad;
            set
            {
                if (isFirstLoad == value)
                {
                    return;
                }

                isFirstLoad = value;
                RaisePropertyChanged(nameof(IsFirstLoad));
            }
        }
        private bool isFirstLoad = true;

        public bool UpdateUserDisabled
        {
            get => updateUserDisabled;
            set
            {
                if (updateUserDisabled == value)
                {
                    return;
                }

                updateUserDisabled = value;
                RaisePropertyChanged(nameof(UpdateUserDisabled));
            }
        }
        private bool updateUserDisabled;

        public bool UpdateUserEnabled
        {
            get => updateUserEnabled;
            set
            {
                if (updateUserEnabled == value)
                {
                    return;
                }

                updateUserEnabled = value;
                RaisePropertyChanged(nameof(UpdateUserEnabled));
            }
        }
        /// <summary>
        /// Defaults to true so the form is editable and colored normally until the server says
        /// otherwise.
        /// </summary>
        private bool updateUserEnabled = true;


        public Color LabelTextColor
        {
            get => labelTextColor;
            set
            {
                if (Equals(labelTextColor, value))
                {
                    return;
                }

                labelTextColor = value;
                RaisePropertyChanged(nameof(LabelTextColor));
            }
        }
        private Color labelTextColor;

        /// <summary>
        /// Assigned from the view; OnNationalityCountryTitleLabelTextChanged dereferences it, so it
        /// must be set before the nationality label text first changes.
        /// </summary>
        public NationalityButtonArrowed NationalityButtonArrowed
        {
            get => nationalityButtonArrowed;
            set
            {
                if (Equals(nationalityButtonArrowed, value))
                {
                    return;
                }

                nationalityButtonArrowed = value;
                RaisePropertyChanged(nameof(NationalityButtonArrowed));
            }
        }
        private NationalityButtonArrowed nationalityButtonArrowed;

        /// <summary>
        /// Snapshot taken at load: true when birth date or nationality was empty then; see the
        /// reward rule in SendUserPersonalDetils.
        /// </summary>
        public bool IsAvailableTruckerPoints
        {
            get => isAvailableTruckerPoints;
            set
            {
                if (isAvailableTruckerPoints == value)
                {
                    return;
                }

                isAvailableTruckerPoints = value;
                RaisePropertyChanged(nameof(IsAvailableTruckerPoints));
            }
        }
        private bool isAvailableTruckerPoints = false;

        public bool IsVisibleEditingRestrictedNotification
        {
            get => isVisibleEditingRestrictedNotification;
            set
            {
                if (isVisibleEditingRestrictedNotification == value)
                {
                    return;
                }

                isVisibleEditingRestrictedNotification = value;
                RaisePropertyChanged(nameof(IsVisibleEditingRestrictedNotification));
            }
        }
        private bool isVisibleEditingRestrictedNotification = false;
        #endregion

        #region View Model Callback Methods

        /// <summary>
        /// Placeholder text gives gray color and a 10-point left margin, a chosen country gives
        /// primary color and a 45-point margin; restricted editing forces gray in both cases. The
        /// margin is written straight onto the label of NationalityButtonArrowed.
        /// </summary>
        private void OnNationalityCountryTitleLabelTextChanged()
        {
            NationalityCountryTitleLabelTextColor = NationalityCountryTitleLabelText == _nationalityCountryTitlePlaceholder
                ? Colors.PlaceholderText
                : Colors.TextPrimary;
            NationalityButtonArrowed.CountryTitleLabel.Margin = NationalityCountryTitleLabelText == _nationalityCountryTitlePlaceholder
                ? new Thickness(System.Convert.ToDouble(10), System.Convert.ToDouble(0), System.Convert.ToDouble(0), System.Convert.ToDouble(0))
                : new Thickness(System.Convert.ToDouble(45), System.Convert.ToDouble(0), System.Convert.ToDouble(0), System.Convert.ToDouble(0));

            if (!UpdateUserEnabled)
            {
                NationalityCountryTitleLabelTextColor = Colors.PlaceholderText;
            }

            IsSendButtonEnabledChanged();
        }

        /// <summary>
        /// The placeholder text is gray and a real date is primary, unless editing is restricted,
        /// in which case it is always gray.
        /// </summary>
        private void OnBirthdateTextChanged()
        {
            BirthdateTextColor = BirthdateText == _birthdatePlaceholder
                ? Colors.PlaceholderText
                : Colors.TextPrimary;

            if (!UpdateUserEnabled)
            {
                BirthdateTextColor = Colors.PlaceholderText;
            }

            IsSendButtonEnabledChanged();
        }

        /// <summary>
        /// Skipped during the first load. A non-empty name resets its colors, but a too-short first
        /// name is flagged only by the last-name and e-mail hooks.
        /// </summary>
        private void OnFirstNameChanged()
        {
            if (IsFirstLoad)
            {
                return;
            }


            if (!string.IsNullOrEmpty(FirstName))
            {
                FirstNameColor = Colors.TextPrimary;
                FirstNamePlaceholderColor = Colors.PlaceholderText;
            }

            IsSendButtonEnabledChanged();
        }

        /// <summary>
        /// Besides resetting its own colors, this flags the first name in the error color when it
        /// is empty or shorter than 2 characters, for example "A".
        /// </summary>
        private void OnLastNameChanged()
        {
            if (IsFirstLoad)
            {
                return;
            }


            if (!string.IsNullOrEmpty(LastName))
            {
                LastNameColor = Colors.TextPrimary;
                LastNamePlaceholderColor = Colors.PlaceholderText;
            }

            if (string.IsNullOrEmpty(FirstName) || FirstName.Length < 2)
            {
                FirstNameColor = Colors.ErrorStrong;
                FirstNamePlaceholderColor = Colors.ErrorStrong;
            }

            IsSendButtonEnabledChanged();
        }

        /// <summary>
        /// An empty address counts as valid and leaves colors untouched. Otherwise the regex
        /// decides the address color, and both names are flagged in the error color when shorter
        /// than 2 characters.
        /// </summary>
        private void OnNewEmailChanged()
        {
            if (IsFirstLoad)
            {
                return;
            }


            if (string.IsNullOrEmpty(NewEmail))
            {
                IsNewEmailValid = true;
                IsSendButtonEnabledChanged();
                return;
            }

            IsNewEmailValid = System.Text.RegularExpressions.Regex.IsMatch(NewEmail, _emailRegex, System.Text.RegularExpressions.RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));

            NewEmailColor = IsNewEmailValid ? Colors.TextPrimary : Colors.ErrorStrong;

            if (string.IsNullOrEmpty(FirstName) || FirstName.Length < 2)
            {
                FirstNameColor = Colors.ErrorStrong;
                FirstNamePlaceholderColor = Colors.ErrorStrong;
            }

            if (string.IsNullOrEmpty(LastName) || LastName.Length < 2)
            {
                LastNameColor = Colors.ErrorStrong;
                LastNamePlaceholderColor = Colors.ErrorStrong;
            }

            IsSendButtonEnabledChanged();
        }

        /// <summary>
        /// Maps the Mr selection to the two radio icon names; the Ms selection is inferred as the
        /// opposite, not read from IsMsIconSelected.
        /// </summary>
        private void OnIsMrIconSelectedChanged()
        {
            if (IsMrIconSelected)
            {
                MrIconSource = "form_radio_selected";
                MsIconSource = "form_radio";
            }
            else
            {
                MrIconSource = "form_radio";
                MsIconSource = "form_radio_selected";
            }

            IsSendButtonEnabledChanged();
        }

        /// <summary>
        /// Saving is allowed when both names have at least 2 characters and the address is valid or
        /// empty. A null name makes the lifted comparison false; for example "Al" and "B" give
        /// false, "Al" and "Bo" with an empty address give true.
        /// </summary>
        private void IsSendButtonEnabledChanged()
        {
            var isSendButtonEnabledChanged = IsNewEmailValid || string.IsNullOrEmpty(NewEmail);

            IsSendButtonEnabled = FirstName?.Length >= 2 && LastName?.Length >= 2 && isSendButtonEnabledChanged;
        }

        #endregion

        /// <summary>
        /// Ordinal string comparison of title, first and last name, birth date and nationality
        /// against the baseline; Gender is not compared because it always copies Title. For
        /// example, changing only the nationality from "DE" to "AT" returns true.
        /// </summary>
        private bool IsPersonalUserDetailsChanged()
        {
            GpmPerson person = _gpmUserDetails.Person;

            return person.Title != _gpmPersonOriginal.Title
                   || person.FirstName != _gpmPersonOriginal.FirstName
                   || person.LastName != _gpmPersonOriginal.LastName
                   || person.BirthDate != _gpmPersonOriginal.BirthDate
                   || person.Nationality != _gpmPersonOriginal.Nationality;
        }

        /// <summary>
        /// Shows a success top notice without description and logs the personal-details-updated
        /// analytics event to Firebase.
        /// </summary>
        private void ShowSuccessPersonalDetailsNotification()
        {
            IsVisibleNotification = false;

            ShowTopNotification(
                topNotificationType: TopNotificationType.Success,
                topNotificationTitle: TranslationsService.Translate("ihre_daten_wurden_erfolgreich_geaendert"),
                topNotificationDescription: string.Empty
            );

            App.Firebase.LogEvent("WGS_personal_details_updated");
        }

        /// <summary>
        /// The description is null when NewEmail is empty, otherwise a thank-you line followed by
        /// the address. It is built before ClearFormData empties NewEmail, so that order must be
        /// kept.
        /// </summary>
        private void ShowSuccessEmailChangeNotification()
        {
            string emailText = string.IsNullOrEmpty(NewEmail) ? null : TranslationsService.Translate("danke_registrierung") + Environment.NewLine + NewEmail;

            IsVisibleNotification = false;

            ShowTopNotification(
                topNotificationType: TopNotificationType.Success,
                topNotificationTitle: TranslationsService.Translate("ihre_daten_wurden_erfolgreich_geaendert"),
                topNotificationDescription: emailText
            );

            ClearFormData();

            App.Firebase.LogEvent("WGS_personal_details_updated");
        }

        private void ClearFormData()
        {
            NewEmail = string.Empty;
        }

        /// <summary>
        /// Shown for both the address-taken and the wrong-password error; the description joins two
        /// translated sentences with a space.
        /// </summary>
        private void ShowErrorEmailAddressNotAvailableNotification()
        {
            IsVisibleNotification = false;

            ShowTopNotification(
                topNotificationType: TopNotificationType.Error,
                topNotificationTitle: TranslationsService.Translate("achtung_gross"),
                topNotificationDescription: TranslationsService.Translate("eingegebene_email_adresse_benutzername_verwendet")
                                             + " " + TranslationsService.Translate("bitte_email_adresse_nehmen_kontakt")
            );
        }

        /// <summary>
        /// The title is a fixed literal, unlike the other notices, which use translation keys.
        /// ClearFormData runs last, so callers that want to show an address must assign it
        /// afterwards, as OnViewAppeared does.
        /// </summary>
        private void ShowChangeEmailResendNotification()
        {
            IsVisibleNotification = false;

            ShowTopNotification(
                topNotificationType: TopNotificationType.Warning,
                topNotificationTitle: "Email - Adresse geändert",
                topNotificationDescription: TranslationsService.Translate("neue_email_adresse_wurde_bestaetigt")
                                             + " " + TranslationsService.Translate("bitte_emailadresse_fuer_anmeldung_bestaetigt")
            );

            ClearFormData();
        }

        /// <summary>
        /// Opens the nationality picker with the current code; the chosen code comes back as a
        /// string through ReverseInit.
        /// </summary>
        public ICommand SelectCountryCommand => new Command(() =>
        {
            CoreMethods.PushPageModel<GpmSelectNationalityCountryPageModel>(NationalitySelectedCountryCode);
        });

        /// <summary>
        /// Uses the separate editing-restricted banner instead of ShowTopNotification and empties
        /// NewEmail.
        /// </summary>
        private void ShowEditingRestricted()
        {
            IsVisibleNotification = false;

            string description = TranslationsService.Translate("bearbeitung_nicht_moeglich")
                                         + " " + TranslationsService.Translate("bitte_ihren_zustaendigen_transport_manager");


            ShowEditingRestrictedNotification(
                topNotificationType: TopNotificationType.Note,
                topNotificationDescription: description
            );

            ClearFormData();
        }

        /// <summary>
        /// Writes the notice type and description into base-class properties and turns on both the
        /// restricted banner and its vertical bar.
        /// </summary>
        protected void ShowEditingRestrictedNotification(TopNotificationType topNotificationType, string topNotificationDescription)
        {
            TopNotificationType = topNotificationType;
            TopNotificationDescription = topNotificationDescription;

            IsVisibleEditingRestrictedNotification = true;
            TopNotificationVerticalBarVisible = true;
        }

        Command _closeCommand;
        /// <summary>
        /// Created once on first read and reused afterwards.
        /// </summary>
        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(CloseLoadDetail));

        /// <summary>
        /// Ends the guest session, then, for a logged-in user, reruns master-detail setup and
        /// registers the terms page if terms are not accepted, otherwise the partner-number page if
        /// no partner number is stored; if both are present nothing is registered here. A user who
        /// is not logged in gets the login container and a screen_view event.
        /// </summary>
        async void CloseLoadDetail()
        {
            App.IsGuestLoginSession = false;

            if (await _authenticationService.IsLogedIn())
            {
                var user = await SettingsRepository.GetUser();
                user.MasterDetailInit();
                if (!await _termsOfUseService.CheckUserAcceptedTerms())
                {
                    App.RegisterNavigationContainer<PrivacyPolicy.TermsOfUsePageModel>();
                }
                else if (!(await SettingsRepository.GetPartnerNumber()).HasValue)
                {
                    App.RegisterNavigationContainer<Settings.SetPartnerNumberPageModel>();
                }
            }
            else
            {
                App.RegisterNavigationContainer<Login.LoginPageModel>();
                App.Firebase.LogEvent("screen_view",
                    new Parameter("WGS_screen_name", "login"));
            }
        }

        /// <summary>
        /// Builds the popup configuration with translated texts and the current details and
        /// baseline, then pushes the popup page model with both flags true; its result returns
        /// later through ReverseInit as an object array.
        /// </summary>
        public async Task ShowCheckPassword()
        {
            _gpmPasswordConfigurePopup = new GpmPasswordConfigurePopup()
            {
                Title = TranslationsService.Translate("email_adresse_aendern"),
                PasswordLabelText = TranslationsService.Translate("ihr_aktuelles_passwort"),
                OkText = TranslationsService.Translate("speichern"),
                CloseText = TranslationsService.Translate("abbrechen"),
                GpmUserDetails = _gpmUserDetails,
                GpmPersonOriginal = _gpmPersonOriginal
            };
            await CoreMethods.PushPageModel<GpmCheckPasswordPopUpPageModel>(_gpmPasswordConfigurePopup, true, true);
        }
    }
}
