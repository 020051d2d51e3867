/*
 * Backs a help-and-support form where the user picks one of four topics as radio choices, picks a
 * category from an action sheet, types a message and can give a star rating. Each topic command
 * sets all four topic flags. Each flag's change handler swaps the radio icons, and each input path
 * calls IsValidPageCheck so that IsEnabledSendButton follows IsValidPage. Send builds a
 * HelpSupportRequest from the form plus app, device, GPS, network and screen data read from the
 * settings repository and device APIs, and submits it. Only after the submit succeeds does it
 * switch the page to the thank-you view.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.HelpSupport;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;

namespace GalroVex.Mobile.App.PageModels.HelpSupport
{
    /// <summary>
    /// The page has two views, selected by IsVisibleHelpSupport and its inverse IsVisibleThankYou.
    /// The form view shows first, and Send flips to the thank-you view only after a successful
    /// submission; nothing in this class flips it back.
    /// </summary>
    public class HelpSupportPageModel : BasePageModel
    {
        /// <summary>
        /// Used only to show the category action sheet in WhatIsItAboutExactlySelect.
        /// </summary>
        private readonly IUserDialogs _dialogs;
        /// <summary>
        /// Receives the finished request in Send.
        /// </summary>
        private readonly IHelpSupportService _helpSupportService;
        /// <summary>
        /// Source of the stored user, language code, partner number, GPS permission, last pushed
        /// GPS position and last internet connect/disconnect times used when building the request,
        /// and of the user for BackToHome.
        /// </summary>
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Supplies the device language that goes into the request's Device block, which is
        /// separate from the app language code read from the settings repository.
        /// </summary>
        private readonly ILanguageService _languageService;

        #region Public Property

        /// <summary>
        /// Like the other label texts here, this is set once in the constructor from a translation
        /// key. The ordinal equality check skips the change notification when the same text is
        /// assigned again.
        /// </summary>
        private string _howCanWeHelpYouLabelText;
        public string HowCanWeHelpYouLabelText
        {
            get { return _howCanWeHelpYouLabelText; }
            set
            {
                if (string.Equals(_howCanWeHelpYouLabelText, value, StringComparison.Ordinal))
                    return;
                _howCanWeHelpYouLabelText = value;
                RaisePropertyChanged("HowCanWeHelpYouLabelText");
            }
        }

        private string _technicalProblemLabelText;
        public string TechnicalProblemLabelText
        {
            get { return _technicalProblemLabelText; }
            set
            {
                if (string.Equals(_technicalProblemLabelText, value, StringComparison.Ordinal))
                    return;
                _technicalProblemLabelText = value;
                RaisePropertyChanged("TechnicalProblemLabelText");
            }
        }

        /// <summary>
        /// Icon names start as the unselected radio image and are changed only by the four
        /// selection handlers, which set all four icons together.
        /// </summary>
        private string _technicalProblemIconSource = "form_radio";
        public string TechnicalProblemIconSource
        {
            get { return _technicalProblemIconSource; }
            set
            {
                if (string.Equals(_technicalProblemIconSource, value, StringComparison.Ordinal))
                    return;
                _technicalProblemIconSource = value;
                RaisePropertyChanged("TechnicalProblemIconSource");
            }
        }

        /// <summary>
        /// The change handler runs before the notification, so the icon properties are already
        /// updated when bindings learn that the flag changed. Because the setter returns early when
        /// the value is unchanged, reselecting an already selected topic does not rerun the
        /// handler.
        /// </summary>
        private bool _isTechnicalProblemSelected;
        public bool IsTechnicalProblemSelected
        {
            get { return _isTechnicalProblemSelected; }
            set
            {
                if (_isTechnicalProblemSelected == value)
                    return;
                _isTechnicalProblemSelected = value;
                OnIsTechnicalProblemSelectedChanged();
                RaisePropertyChanged("IsTechnicalProblemSelected");
            }
        }
        /// <summary>
        /// Acts only when the flag becomes true. It sets this topic's icon to selected and the
        /// other three to unselected. A flag turning false changes no icon, because the topic that
        /// became true has already reset all four.
        /// </summary>
        private void OnIsTechnicalProblemSelectedChanged()
        {
            if (IsTechnicalProblemSelected)
            {
                TechnicalProblemIconSource = "form_radio_selected";
                NotReceivingAnyInformationIconSource = "form_radio";
                HaveSuggestionForImprovementIconSource = "form_radio";
                WantToGiveFeedbackIconSource = "form_radio";
            }
        }

        /// <summary>
        /// Bound to the first topic's radio control. The constructor assigns a command that makes
        /// this topic the only selected one and then revalidates the page.
        /// </summary>
        private ICommand _technicalProblemSelectCommand;
        public ICommand TechnicalProblemSelectCommand
        {
            get { return _technicalProblemSelectCommand; }
            set
            {
                if (Equals(_technicalProblemSelectCommand, value))
                    return;
                _technicalProblemSelectCommand = value;
                RaisePropertyChanged("TechnicalProblemSelectCommand");
            }
        }

        private string _notReceivingAnyInformationLabelText;
        public string NotReceivingAnyInformationLabelText
        {
            get { return _notReceivingAnyInformationLabelText; }
            set
            {
                if (string.Equals(_notReceivingAnyInformationLabelText, value, StringComparison.Ordinal))
                    return;
                _notReceivingAnyInformationLabelText = value;
                RaisePropertyChanged("NotReceivingAnyInformationLabelText");
            }
        }

        /// <summary>
        /// Same scheme as the first topic's icon: unselected by default and rewritten as a group by
        /// whichever selection handler fires.
        /// </summary>
        private string _notReceivingAnyInformationIconSource = "form_radio";
        public string NotReceivingAnyInformationIconSource
        {
            get { return _notReceivingAnyInformationIconSource; }
            set
            {
                if (string.Equals(_notReceivingAnyInformationIconSource, value, StringComparison.Ordinal))
                    return;
                _notReceivingAnyInformationIconSource = value;
                RaisePropertyChanged("NotReceivingAnyInformationIconSource");
            }
        }

        /// <summary>
        /// Setting the flag to true runs the handler that moves the selected icon to this topic.
        /// Setting it to false triggers only the property notification.
        /// </summary>
        private bool _isNotReceivingAnyInformationSelected;
        public bool IsNotReceivingAnyInformationSelected
        {
            get { return _isNotReceivingAnyInformationSelected; }
            set
            {
                if (_isNotReceivingAnyInformationSelected == value)
                    return;
                _isNotReceivingAnyInformationSelected = value;
                OnIsNotReceivingAnyInformationSelectedChanged();
                RaisePropertyChanged("IsNotReceivingAnyInformationSelected");
            }
        }
        /// <summary>
        /// Same group rule as the other three handlers: when this flag is true, exactly this icon
        /// shows selected and the rest show unselected.
        /// </summary>
        private void OnIsNotReceivingAnyInformationSelectedChanged()
        {
            if (IsNotReceivingAnyInformationSelected)
            {
                TechnicalProblemIconSource = "form_radio";
                NotReceivingAnyInformationIconSource = "form_radio_selected";
                HaveSuggestionForImprovementIconSource = "form_radio";
                WantToGiveFeedbackIconSource = "form_radio";
            }
        }

        /// <summary>
        /// Constructor wiring sets this flag true, clears the other three, then calls
        /// IsValidPageCheck.
        /// </summary>
        private ICommand _notReceivingAnyInformationSelectCommand;
        public ICommand NotReceivingAnyInformationSelectCommand
        {
            get { return _notReceivingAnyInformationSelectCommand; }
            set
            {
                if (Equals(_notReceivingAnyInformationSelectCommand, value))
                    return;
                _notReceivingAnyInformationSelectCommand = value;
                RaisePropertyChanged("NotReceivingAnyInformationSelectCommand");
            }
        }

        private string _haveSuggestionForImprovementLabelText;
        public string HaveSuggestionForImprovementLabelText
        {
            get { return _haveSuggestionForImprovementLabelText; }
            set
            {
                if (string.Equals(_haveSuggestionForImprovementLabelText, value, StringComparison.Ordinal))
                    return;
                _haveSuggestionForImprovementLabelText = value;
                RaisePropertyChanged("HaveSuggestionForImprovementLabelText");
            }
        }

        /// <summary>
        /// Starts unselected, and only the four selection handlers change it.
        /// </summary>
        private string _haveSuggestionForImprovementIconSource = "form_radio";
        public string HaveSuggestionForImprovementIconSource
        {
            get { return _haveSuggestionForImprovementIconSource; }
            set
            {
                if (string.Equals(_haveSuggestionForImprovementIconSource, value, StringComparison.Ordinal))
                    return;
                _haveSuggestionForImprovementIconSource = value;
                RaisePropertyChanged("HaveSuggestionForImprovementIconSource");
            }
        }

        /// <summary>
        /// Handler first, then notification, as with the other topic flags, so icon state is
        /// consistent before observers react.
        /// </summary>
        private bool _isHaveSuggestionForImprovementSelected;
        public bool IsHaveSuggestionForImprovementSelected
        {
            get { return _isHaveSuggestionForImprovementSelected; }
            set
            {
                if (_isHaveSuggestionForImprovementSelected == value)
                    return;
                _isHaveSuggestionForImprovementSelected = value;
                OnIsHaveSuggestionForImprovementSelectedChanged();
                RaisePropertyChanged("IsHaveSuggestionForImprovementSelected");
            }
        }
        /// <summary>
        /// When this topic becomes selected, its icon switches to the selected image and the other
        /// three revert.
        /// </summary>
        private void OnIsHaveSuggestionForImprovementSelectedChanged()
        {
            if (IsHaveSuggestionForImprovementSelected)
            {
                TechnicalProblemIconSource = "form_radio";
                NotReceivingAnyInformationIconSource = "form_radio";
                HaveSuggestionForImprovementIconSource = "form_radio_selected";
                WantToGiveFeedbackIconSource = "form_radio";
            }
        }

        /// <summary>
        /// Its command clears the other topics and marks this one before revalidating.
        /// </summary>
        private ICommand _haveSuggestionForImprovementSelectCommand;
        public ICommand HaveSuggestionForImprovementSelectCommand
        {
            get { return _haveSuggestionForImprovementSelectCommand; }
            set
            {
                if (Equals(_haveSuggestionForImprovementSelectCommand, value))
                    return;
                _haveSuggestionForImprovementSelectCommand = value;
                RaisePropertyChanged("HaveSuggestionForImprovementSelectCommand");
            }
        }

        /// <summary>
        /// The double k in the property name must match the binding path used elsewhere, since the
        /// notification raises this exact name.
        /// </summary>
        private string _wantToGiveFeedbackkLabelText;
        public string WantToGiveFeedbackkLabelText
        {
            get { return _wantToGiveFeedbackkLabelText; }
            set
            {
                if (string.Equals(_wantToGiveFeedbackkLabelText, value, StringComparison.Ordinal))
                    return;
                _wantToGiveFeedbackkLabelText = value;
                RaisePropertyChanged("WantToGiveFeedbackkLabelText");
            }
        }

        /// <summary>
        /// Default unselected icon. The fourth selection handler is the only one that sets it to
        /// selected.
        /// </summary>
        private string _wantToGiveFeedbackIconSource = "form_radio";
        public string WantToGiveFeedbackIconSource
        {
            get { return _wantToGiveFeedbackIconSource; }
            set
            {
                if (string.Equals(_wantToGiveFeedbackIconSource, value, StringComparison.Ordinal))
                    return;
                _wantToGiveFeedbackIconSource = value;
                RaisePropertyChanged("WantToGiveFeedbackIconSource");
            }
        }

        /// <summary>
        /// Selecting this topic makes GetTopic return the general-feedback key, because the earlier
        /// checks in GetTopic are all false by then.
        /// </summary>
        private bool _isWantToGiveFeedbackSelected;
        public bool IsWantToGiveFeedbackSelected
        {
            get { return _isWantToGiveFeedbackSelected; }
            set
            {
                if (_isWantToGiveFeedbackSelected == value)
                    return;
                _isWantToGiveFeedbackSelected = value;
                OnIsWantToGiveFeedbackSelectedChanged();
                RaisePropertyChanged("IsWantToGiveFeedbackSelected");
            }
        }
        /// <summary>
        /// Group update for the fourth topic, mirroring the other three handlers.
        /// </summary>
        private void OnIsWantToGiveFeedbackSelectedChanged()
        {
            if (IsWantToGiveFeedbackSelected)
            {
                TechnicalProblemIconSource = "form_radio";
                NotReceivingAnyInformationIconSource = "form_radio";
                HaveSuggestionForImprovementIconSource = "form_radio";
                WantToGiveFeedbackIconSource = "form_radio_selected";
            }
        }

        /// <summary>
        /// Its command sets this topic's flag true after clearing the other three, then rechecks
        /// validity.
        /// </summary>
        private ICommand _wantToGiveFeedbackSelectCommand;
        public ICommand WantToGiveFeedbackSelectCommand
        {
            get { return _wantToGiveFeedbackSelectCommand; }
            set
            {
                if (Equals(_wantToGiveFeedbackSelectCommand, value))
                    return;
                _wantToGiveFeedbackSelectCommand = value;
                RaisePropertyChanged("WantToGiveFeedbackSelectCommand");
            }
        }

        private string _whatIsItAboutExactlyLabelText;
        public string WhatIsItAboutExactlyLabelText
        {
            get { return _whatIsItAboutExactlyLabelText; }
            set
            {
                if (string.Equals(_whatIsItAboutExactlyLabelText, value, StringComparison.Ordinal))
                    return;
                _whatIsItAboutExactlyLabelText = value;
                RaisePropertyChanged("WhatIsItAboutExactlyLabelText");
            }
        }

        /// <summary>
        /// Display text of the category picker. It starts as the "please select" translation and is
        /// replaced by the chosen option's translated label. It is not what gets sent; see
        /// WhatIsItAboutExactlySelected.
        /// </summary>
        private string _whatIsItAboutExactlyText;
        public string WhatIsItAboutExactlyText
        {
            get { return _whatIsItAboutExactlyText; }
            set
            {
                if (string.Equals(_whatIsItAboutExactlyText, value, StringComparison.Ordinal))
                    return;
                _whatIsItAboutExactlyText = value;
                RaisePropertyChanged("WhatIsItAboutExactlyText");
            }
        }

        /// <summary>
        /// Untranslated key of the chosen category, such as "trailercheck", and sent as the
        /// request's Category. It stays null until an action-sheet option is picked, which keeps
        /// IsValidPage false. Its setter does not revalidate, so each option callback calls
        /// IsValidPageCheck itself.
        /// </summary>
        private string _whatIsItAboutExactlySelected;
        public string WhatIsItAboutExactlySelected
        {
            get { return _whatIsItAboutExactlySelected; }
            set
            {
                if (string.Equals(_whatIsItAboutExactlySelected, value, StringComparison.Ordinal))
                    return;
                _whatIsItAboutExactlySelected = value;
                RaisePropertyChanged("WhatIsItAboutExactlySelected");
            }
        }

        /// <summary>
        /// Kept separately because the constructor also copies it into WhatIsItAboutExactlyText as
        /// the picker's initial display text.
        /// </summary>
        private string _pleaseSelectText;
        public string PleaseSelectText
        {
            get { return _pleaseSelectText; }
            set
            {
                if (string.Equals(_pleaseSelectText, value, StringComparison.Ordinal))
                    return;
                _pleaseSelectText = value;
                RaisePropertyChanged("PleaseSelectText");
            }
        }

        /// <summary>
        /// This and the following seven category texts are both the action-sheet button labels and
        /// the picker's display text after selection.
        /// </summary>
        private string _transportOverviewText;
        public string TransportOverviewText
        {
            get { return _transportOverviewText; }
            set
            {
                if (string.Equals(_transportOverviewText, value, StringComparison.Ordinal))
                    return;
                _transportOverviewText = value;
                RaisePropertyChanged("TransportOverviewText");
            }
        }

        private string _transportOrderText;
        public string TransportOrderText
        {
            get { return _transportOrderText; }
            set
            {
                if (string.Equals(_transportOrderText, value, StringComparison.Ordinal))
                    return;
                _transportOrderText = value;
                RaisePropertyChanged("TransportOrderText");
            }
        }

        private string _gpsConnectionText;
        public string GpsConnectionText
        {
            get { return _gpsConnectionText; }
            set
            {
                if (string.Equals(_gpsConnectionText, value, StringComparison.Ordinal))
                    return;
                _gpsConnectionText = value;
                RaisePropertyChanged("GpsConnectionText");
            }
        }

        private string _trailerCheckText;
        public string TrailerCheckText
        {
            get { return _trailerCheckText; }
            set
            {
                if (string.Equals(_trailerCheckText, value, StringComparison.Ordinal))
                    return;
                _trailerCheckText = value;
                RaisePropertyChanged("TrailerCheckText");
            }
        }

        private string _loadSecuringTitleText;
        public string LoadSecuringTitleText
        {
            get { return _loadSecuringTitleText; }
            set
            {
                if (string.Equals(_loadSecuringTitleText, value, StringComparison.Ordinal))
                    return;
                _loadSecuringTitleText = value;
                RaisePropertyChanged("LoadSecuringTitleText");
            }
        }

        private string _damageToGoodsText;
        public string DamageToGoodsText
        {
            get { return _damageToGoodsText; }
            set
            {
                if (string.Equals(_damageToGoodsText, value, StringComparison.Ordinal))
                    return;
                _damageToGoodsText = value;
                RaisePropertyChanged("DamageToGoodsText");
            }
        }

        private string _frachtdokumentenuploadText;
        public string FrachtdokumentenuploadText
        {
            get { return _frachtdokumentenuploadText; }
            set
            {
                if (string.Equals(_frachtdokumentenuploadText, value, StringComparison.Ordinal))
                    return;
                _frachtdokumentenuploadText = value;
                RaisePropertyChanged("FrachtdokumentenuploadText");
            }
        }

        private string _miscellaneousText;
        public string MiscellaneousText
        {
            get { return _miscellaneousText; }
            set
            {
                if (string.Equals(_miscellaneousText, value, StringComparison.Ordinal))
                    return;
                _miscellaneousText = value;
                RaisePropertyChanged("MiscellaneousText");
            }
        }

        /// <summary>
        /// Opens the category action sheet by calling WhatIsItAboutExactlySelect.
        /// </summary>
        private ICommand _whatIsItAboutExactlySelectCommand;
        public ICommand WhatIsItAboutExactlySelectCommand
        {
            get { return _whatIsItAboutExactlySelectCommand; }
            set
            {
                if (Equals(_whatIsItAboutExactlySelectCommand, value))
                    return;
                _whatIsItAboutExactlySelectCommand = value;
                RaisePropertyChanged("WhatIsItAboutExactlySelectCommand");
            }
        }

        private string _yourMessageLabelText;
        public string YourMessageLabelText
        {
            get { return _yourMessageLabelText; }
            set
            {
                if (string.Equals(_yourMessageLabelText, value, StringComparison.Ordinal))
                    return;
                _yourMessageLabelText = value;
                RaisePropertyChanged("YourMessageLabelText");
            }
        }

        /// <summary>
        /// Every change to the message reruns validation, so clearing the message disables the send
        /// button right away.
        /// </summary>
        private string _yourMessageText;
        public string YourMessageText
        {
            get { return _yourMessageText; }
            set
            {
                if (string.Equals(_yourMessageText, value, StringComparison.Ordinal))
                    return;
                _yourMessageText = value;
                OnYourMessageTextChanged();
                RaisePropertyChanged("YourMessageText");
            }
        }
        /// <summary>
        /// Validation is triggered here rather than in the setter body so that it runs before the
        /// property notification.
        /// </summary>
        private void OnYourMessageTextChanged()
        {
            IsValidPageCheck();
        }

        private string _yourOverallAssessmentlabelText;
        public string YourOverallAssessmentlabelText
        {
            get { return _yourOverallAssessmentlabelText; }
            set
            {
                if (string.Equals(_yourOverallAssessmentlabelText, value, StringComparison.Ordinal))
                    return;
                _yourOverallAssessmentlabelText = value;
                RaisePropertyChanged("YourOverallAssessmentlabelText");
            }
        }

        /// <summary>
        /// Each star image defaults to off, which matches the initial Rating of 0. OnRatingChanged
        /// recomputes all five from Rating.
        /// </summary>
        private string _star1Image = "form_star_off";
        public string Star1Image
        {
            get { return _star1Image; }
            set
            {
                if (string.Equals(_star1Image, value, StringComparison.Ordinal))
                    return;
                _star1Image = value;
                RaisePropertyChanged("Star1Image");
            }
        }

        private string _star2Image = "form_star_off";
        public string Star2Image
        {
            get { return _star2Image; }
            set
            {
                if (string.Equals(_star2Image, value, StringComparison.Ordinal))
                    return;
                _star2Image = value;
                RaisePropertyChanged("Star2Image");
            }
        }

        private string _star3Image = "form_star_off";
        public string Star3Image
        {
            get { return _star3Image; }
            set
            {
                if (string.Equals(_star3Image, value, StringComparison.Ordinal))
                    return;
                _star3Image = value;
                RaisePropertyChanged("Star3Image");
            }
        }

        private string _star4Image = "form_star_off";
        public string Star4Image
        {
            get { return _star4Image; }
            set
            {
                if (string.Equals(_star4Image, value, StringComparison.Ordinal))
                    return;
                _star4Image = value;
                RaisePropertyChanged("Star4Image");
            }
        }

        private string _star5Image = "form_star_off";
        public string Star5Image
        {
            get { return _star5Image; }
            set
            {
                if (string.Equals(_star5Image, value, StringComparison.Ordinal))
                    return;
                _star5Image = value;
                RaisePropertyChanged("Star5Image");
            }
        }

        /// <summary>
        /// Score from 0 to 5 that drives the star images and is sent as the request's Score. It is
        /// not required by IsValidPage, so a request can be sent with Score 0 when the user never
        /// rated.
        /// </summary>
        private byte _rating;
        public byte Rating
        {
            get { return _rating; }
            set
            {
                if (_rating == value)
                    return;
                _rating = value;
                OnRatingChanged();
                RaisePropertyChanged("Rating");
            }
        }
        /// <summary>
        /// Recomputes every star from the current Rating. For example, a Rating of 3 turns stars 1
        /// to 3 on and stars 4 and 5 off.
        /// </summary>
        private void OnRatingChanged()
        {
            Star1Image = GetStarImagePath(1);
            Star2Image = GetStarImagePath(2);
            Star3Image = GetStarImagePath(3);
            Star4Image = GetStarImagePath(4);
            Star5Image = GetStarImagePath(5);
        }

        /// <summary>
        /// Takes the tapped star's number as a string parameter and passes it to RatingChange.
        /// </summary>
        private ICommand _ratingChangeCommand;
        public ICommand RatingChangeCommand
        {
            get { return _ratingChangeCommand; }
            set
            {
                if (Equals(_ratingChangeCommand, value))
                    return;
                _ratingChangeCommand = value;
                RaisePropertyChanged("RatingChangeCommand");
            }
        }

        private string _sendButtonText;
        public string SendButtonText
        {
            get { return _sendButtonText; }
            set
            {
                if (string.Equals(_sendButtonText, value, StringComparison.Ordinal))
                    return;
                _sendButtonText = value;
                RaisePropertyChanged("SendButtonText");
            }
        }

        /// <summary>
        /// Kept in step with IsValidPage by IsValidPageCheck. It starts false because no topic,
        /// category or message exists yet.
        /// </summary>
        private bool _isEnabledSendButton;
        public bool IsEnabledSendButton
        {
            get { return _isEnabledSendButton; }
            set
            {
                if (_isEnabledSendButton == value)
                    return;
                _isEnabledSendButton = value;
                RaisePropertyChanged("IsEnabledSendButton");
            }
        }

        /// <summary>
        /// Runs Send asynchronously. The command itself does not check IsEnabledSendButton.
        /// </summary>
        private ICommand _sendCommand;
        public ICommand SendCommand
        {
            get { return _sendCommand; }
            set
            {
                if (Equals(_sendCommand, value))
                    return;
                _sendCommand = value;
                RaisePropertyChanged("SendCommand");
            }
        }

        private string _thanksForAssistanceLabelText;
        public string ThanksForAssistanceLabelText
        {
            get { return _thanksForAssistanceLabelText; }
            set
            {
                if (string.Equals(_thanksForAssistanceLabelText, value, StringComparison.Ordinal))
                    return;
                _thanksForAssistanceLabelText = value;
                RaisePropertyChanged("ThanksForAssistanceLabelText");
            }
        }

        private string _weWillTakeCareOfYourRequestShortlyLabelText;
        public string WeWillTakeCareOfYourRequestShortlyLabelText
        {
            get { return _weWillTakeCareOfYourRequestShortlyLabelText; }
            set
            {
                if (string.Equals(_weWillTakeCareOfYourRequestShortlyLabelText, value, StringComparison.Ordinal))
                    return;
                _weWillTakeCareOfYourRequestShortlyLabelText = value;
                RaisePropertyChanged("WeWillTakeCareOfYourRequestShortlyLabelText");
            }
        }

        private string _backToHomePageText;
        public string BackToHomePageText
        {
            get { return _backToHomePageText; }
            set
            {
                if (string.Equals(_backToHomePageText, value, StringComparison.Ordinal))
                    return;
                _backToHomePageText = value;
                RaisePropertyChanged("BackToHomePageText");
            }
        }

        /// <summary>
        /// Logs an analytics event and calls MasterDetailInit on the stored user.
        /// </summary>
        private ICommand _backToHomeCommand;
        public ICommand BackToHomeCommand
        {
            get { return _backToHomeCommand; }
            set
            {
                if (Equals(_backToHomeCommand, value))
                    return;
                _backToHomeCommand = value;
                RaisePropertyChanged("BackToHomeCommand");
            }
        }

        /// <summary>
        /// Starts true so the form shows first. It raises the change notification for
        /// IsVisibleThankYou as well, because that property is computed from this one and has no
        /// setter of its own.
        /// </summary>
        private bool _isVisibleHelpSupport = true;
        public bool IsVisibleHelpSupport
        {
            get
            {
                return _isVisibleHelpSupport;
            }

            set
            {
                if (_isVisibleHelpSupport == value)
                    return;
                _isVisibleHelpSupport = value;
                RaisePropertyChanged(nameof(IsVisibleThankYou));
                RaisePropertyChanged(nameof(IsVisibleHelpSupport));
            }
        }

        /// <summary>
        /// Always the inverse of IsVisibleHelpSupport, so exactly one of the two views is visible
        /// at a time.
        /// </summary>
        public bool IsVisibleThankYou => !IsVisibleHelpSupport;

        #endregion

        #region Constructor

        /// <summary>
        /// All dependencies are stored before any text or command is set up. The command lambdas
        /// only use them later when invoked, so the order of the steps below does not affect them.
        /// </summary>
        public HelpSupportPageModel(IUserDialogs dialogs, IHelpSupportService helpSupportService, ISettingsRepository settingsRepository, ILanguageService languageService)
        {
            _dialogs = dialogs;
            _helpSupportService = helpSupportService;
            _settingsRepository = settingsRepository;
            _languageService = languageService;

            // Every label is translated once here. Changing the app language afterwards does not
            // refresh these texts within this instance.
            Title = TranslationsService.Translate("hilfe_und_support");
            HowCanWeHelpYouLabelText = TranslationsService.Translate("wie_koennen_wir_ihnen_helfen");
            TechnicalProblemLabelText = TranslationsService.Translate("ich_habe_ein_technisches_problem");
            NotReceivingAnyInformationLabelText = TranslationsService.Translate("ich_erhalte_keine_falsche_informationen");
            HaveSuggestionForImprovementLabelText = TranslationsService.Translate("ich_habe_einen_verbesserungsvorschlag");
            WantToGiveFeedbackkLabelText = TranslationsService.Translate("ich_moechte_feedback_geben");
            // Each topic command sets the chosen flag before clearing the others. Only the flag
            // becoming true fires an icon update, so the icons are correct after the first
            // assignment, and the final IsValidPageCheck sees exactly one topic selected.
            TechnicalProblemSelectCommand = new Command(() =>
            {
                IsTechnicalProblemSelected = true;
                IsNotReceivingAnyInformationSelected = false;
                IsHaveSuggestionForImprovementSelected = false;
                IsWantToGiveFeedbackSelected = false;
                IsValidPageCheck();
            });
            NotReceivingAnyInformationSelectCommand = new Command(() =>
            {
                IsTechnicalProblemSelected = false;
                IsNotReceivingAnyInformationSelected = true;
                IsHaveSuggestionForImprovementSelected = false;
                IsWantToGiveFeedbackSelected = false;
                IsValidPageCheck();
            });
            HaveSuggestionForImprovementSelectCommand = new Command(() =>
            {
                IsTechnicalProblemSelected = false;
                IsNotReceivingAnyInformationSelected = false;
                IsHaveSuggestionForImprovementSelected = true;
                IsWantToGiveFeedbackSelected = false;
                IsValidPageCheck();
            });
            WantToGiveFeedbackSelectCommand = new Command(() =>
            {
                IsTechnicalProblemSelected = false;
                IsNotReceivingAnyInformationSelected = false;
                IsHaveSuggestionForImprovementSelected = false;
                IsWantToGiveFeedbackSelected = true;
                IsValidPageCheck();
            });
            WhatIsItAboutExactlyLabelText = TranslationsService.Translate("um_was_geht_es_genau");
            PleaseSelectText = TranslationsService.Translate("bitte_auswaehlen__38719");
            // The picker shows the prompt text while WhatIsItAboutExactlySelected stays null, so
            // the displayed text and the validity state start out consistent.
            WhatIsItAboutExactlyText = PleaseSelectText;
            TransportOverviewText = TranslationsService.Translate("transportuebersicht");
            TransportOrderText = TranslationsService.Translate("transportauftrag");
            GpsConnectionText = TranslationsService.Translate("gps_verbindung");
            TrailerCheckText = TranslationsService.Translate("trailercheck");
            LoadSecuringTitleText = TranslationsService.Translate("ladungssicherung");
            DamageToGoodsText = TranslationsService.Translate("warenschaden");
            FrachtdokumentenuploadText = TranslationsService.Translate("frachtdokumentenupload");
            MiscellaneousText = TranslationsService.Translate("sonstiges");
            WhatIsItAboutExactlySelectCommand = new Command(() => WhatIsItAboutExactlySelect());
            YourMessageLabelText = TranslationsService.Translate("nachricht");
            YourOverallAssessmentlabelText = TranslationsService.Translate("gesamtnote_app");
            // The generic Command<string> hands the bound command parameter straight to
            // RatingChange as a string.
            RatingChangeCommand = new Command<string>(RatingChange);
            SendButtonText = TranslationsService.Translate("absenden");
            // The async lambda is awaited inside the command, and Send catches its own exceptions,
            // so failures go to HandleException rather than escaping the command.
            SendCommand = new Command(async () => await Send());
            Title = TranslationsService.Translate("hilfe_und_support");
            ThanksForAssistanceLabelText = TranslationsService.Translate("dank_unterstuetzung");
            WeWillTakeCareOfYourRequestShortlyLabelText = TranslationsService.Translate("kuemmern_kuerze_anliegen");
            BackToHomePageText = TranslationsService.Translate("zurueck_zur_startseite");
            BackToHomeCommand = new Command(async () => await BackToHome());
        }

        #endregion

        /// <summary>
        /// Tapping a star sets the rating to that star's number. Tapping the star equal to the
        /// current rating lowers it by one, which lets a user clear stars. For example, with Rating
        /// 3, tapping "3" gives 2, tapping "5" gives 5, and with Rating 1, tapping "1" gives 0 and
        /// all stars turn off.
        /// </summary>
        private void RatingChange(string rate)
        {
            var currentRate = Rating;
            // byte.Parse throws on text that is not a number from 0 to 255. The value comes from
            // the command parameter bound in the view.
            Rating = byte.Parse(rate);
            if (Rating == currentRate)
                Rating--;

            // Refreshes all five star images from the final Rating, regardless of which branch
            // above was taken.
            OnRatingChanged();
        }

        /// <summary>
        /// Validation is not repeated here. The request is built from whatever the form holds at
        /// the moment the command runs.
        /// </summary>
        private async Task Send()
        {
            try
            {
                // Preparation runs inside the try block and FinishServiceCallUi runs in the
                // finally block, so the finishing step happens whether building, submitting or
                // logging succeeds or throws.
                PrepareServiceCallUi();
                // Building the request awaits several repository reads. An exception from any of
                // them, such as a position time string shorter than eleven characters, lands in
                // the catch block below.
                HelpSupportRequest helpSupportRequest = await CreateHelpSupportRequest();
                await _helpSupportService.SubmitHelpSupportRequest(helpSupportRequest);

                // Reached only when the submit call returned without throwing. This flips the page
                // to the thank-you view.
                IsVisibleHelpSupport = false;

                // Logged after the view switch. An exception thrown here is still handled by the
                // same catch block, but the thank-you view is already showing.
                Analytics.LogFirebaseEventWGSSupportRequestSent(helpSupportRequest.Topic, helpSupportRequest.Category, helpSupportRequest.Score);
            }
            catch (System.Exception ex)
            {
                // Any failure leaves IsVisibleHelpSupport true, so the form and the user's input
                // stay in place for another try.
                await HandleException(ex, true);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Maps the selected topic to a fixed untranslated key. The checks run in a fixed order and
        /// the first true flag wins. The commands keep at most one flag true, and the result is
        /// null only when no topic has been chosen.
        /// </summary>
        private string GetTopic()
        {
            if (IsTechnicalProblemSelected)
                return "technisches_problem";

            if (IsNotReceivingAnyInformationSelected)
                return "fehlende_oder_falsche_information";

            if (IsHaveSuggestionForImprovementSelected)
                return "idee";

            if (IsWantToGiveFeedbackSelected)
                return "allgemeines_feedback";

            return null;
        }

        /// <summary>
        /// The page is valid only when a topic is selected, a category key is set and the message
        /// is non-empty. A message of only spaces counts as non-empty, because IsNullOrEmpty does
        /// not trim. The rating is not checked.
        /// </summary>
        private bool IsValidPage()
        {
            bool checkboxSelected = IsTechnicalProblemSelected || IsNotReceivingAnyInformationSelected || IsHaveSuggestionForImprovementSelected || IsWantToGiveFeedbackSelected;
            bool whatIsItAboutExactlySelected = !string.IsNullOrEmpty(WhatIsItAboutExactlySelected);
            bool yourMessageText = !string.IsNullOrEmpty(YourMessageText);

            return checkboxSelected && whatIsItAboutExactlySelected && yourMessageText;
        }

        /// <summary>
        /// Called from every input path: the topic commands, the message setter and each category
        /// callback. This keeps the send button's enabled state current without a separate watcher.
        /// </summary>
        private void IsValidPageCheck()
        {
            IsEnabledSendButton = IsValidPage();
        }

        /// <summary>
        /// A star is on when its number is at most Rating. For example, with Rating 2, stars 1 and
        /// 2 are on and stars 3 to 5 are off.
        /// </summary>
        private string GetStarImagePath(int starId)
        {
            if (Rating < starId)
            {
                return "form_star_off";
            }
            else
            {
                return "form_star_on";
            }
        }

        /// <summary>
        /// Builds an action sheet with one button per category, in a fixed order. Each button's
        /// callback stores the translated label for display and a fixed untranslated key for the
        /// request, then revalidates.
        /// </summary>
        private void WhatIsItAboutExactlySelect()
        {
            var actionSheetConfig = new ActionSheetConfig();

            // The label comes from the translated text, but the stored key stays constant
            // regardless of language, so the Category sent is language-independent.
            actionSheetConfig.Add(TransportOverviewText, () =>
            {
                WhatIsItAboutExactlyText = TransportOverviewText;
                WhatIsItAboutExactlySelected = "transportuebersicht";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(TransportOrderText, () =>
            {
                WhatIsItAboutExactlyText = TransportOrderText;
                WhatIsItAboutExactlySelected = "transportauftrag";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(GpsConnectionText, () =>
            {
                WhatIsItAboutExactlyText = GpsConnectionText;
                WhatIsItAboutExactlySelected = "gps_verbindung";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(TrailerCheckText, () =>
            {
                WhatIsItAboutExactlyText = TrailerCheckText;
                WhatIsItAboutExactlySelected = "trailercheck";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(LoadSecuringTitleText, () =>
            {
                WhatIsItAboutExactlyText = LoadSecuringTitleText;
                WhatIsItAboutExactlySelected = "ladungssicherung";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(DamageToGoodsText, () =>
            {
                WhatIsItAboutExactlyText = DamageToGoodsText;
                WhatIsItAboutExactlySelected = "warenschaden";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(FrachtdokumentenuploadText, () =>
            {
                WhatIsItAboutExactlyText = FrachtdokumentenuploadText;
                WhatIsItAboutExactlySelected = "frachtdokumentenupload";
                IsValidPageCheck();
            });

            actionSheetConfig.Add(MiscellaneousText, () =>
            {
                WhatIsItAboutExactlyText = MiscellaneousText;
                WhatIsItAboutExactlySelected = "sonstiges";
                IsValidPageCheck();
            });

            // The cancel option has no callback, so cancelling leaves the previous category choice
            // and validity unchanged.
            actionSheetConfig.SetCancel();

            // The sheet is shown without awaiting a result. The selection takes effect later
            // through whichever option callback runs.
            _dialogs.ActionSheet(actionSheetConfig);
        }

        private async Task BackToHome()
        {
            // The event is logged before the user lookup, so it is recorded even if that lookup
            // fails.
            App.Firebase.LogEvent("WGS_action_startseite");

            var user = await _settingsRepository.GetUser();
            user.MasterDetailInit();
        }

        /// <summary>
        /// Gathers the app, device, GPS, network and screen blocks and combines them with the
        /// form's topic, category, message and rating into one request. Repository reads run one
        /// after another.
        /// </summary>
        private async Task<HelpSupportRequest> CreateHelpSupportRequest()
        {
            var user = await _settingsRepository.GetUser();
            var featureRights = Constants.GetUserRights(user);
            var languageCode = await _settingsRepository.GetLanguageCode();
            // The platform string is used both as the app's Package and, below, as the device's
            // OperatingSystem.
            var devicePlatform = DeviceInfo.Platform.ToString();

            // Build comes from AppBuildInfo.ReleaseDate, while the name and version are fixed
            // literals rather than values read from the installed package.
            var app = new Shared.Models.HelpSupport.App
            {
                Build = AppBuildInfo.ReleaseDate,
                FeatureRights = featureRights,
                Language = languageCode,
                Name = "LT_APP",
                Package = devicePlatform,
                Version = "3.1.6"
            };

            var id = ExtensionMethods.DeviceId();
            var language = _languageService.GetDeviceLanguage();
            var operatingSystem = DeviceInfo.Platform.ToString();
            var type = DeviceInfo.Idiom.ToString();

            var device = new Shared.Models.HelpSupport.Device
            {
                Id = id,
                Language = language,
                Manufacturer = DeviceInfo.Manufacturer,
                Model = DeviceInfo.Model,
                Name = DeviceInfo.Name,
                OperatingSystem = operatingSystem,
                OsVersion = DeviceInfo.VersionString,
                Type = type
            };

            // Reads .Value from the repository's partner-number result before use.
            var partnerNumber = (await _settingsRepository.GetPartnerNumber()).Value;
            var gpsAppEnabled = await _settingsRepository.GetGpsAllowed();
            // Two separate GPS facts are recorded: whether the app setting allows GPS, and whether
            // the device's location service is enabled.
            var gpsDeviceEnabled = Fleet.IsGeolocationEnabled();

            var gps = new Gps
            {
                AppEnabled = gpsAppEnabled,
                DeviceEnabled = gpsDeviceEnabled
            };

            // The last-position fields are filled only when a pushed GPS request with a Position
            // exists. Otherwise the Gps block carries only the two enabled flags.
            var gpsRequest = await _settingsRepository.GetLastPushGpsPositionRequest();
            if (gpsRequest?.Position != null)
            {
                var position = gpsRequest?.Position;
                // Multiple licence plates are sent as one comma-joined string.
                var licencePlate = String.Join(",", position.LicencePlateList);
                gps.LicensePlate = licencePlate;
                // The time string is split by position: the first ten characters become LastDate,
                // and everything from index 11 becomes LastTime, skipping the separator at index
                // 10. A string shaped like "yyyy-MM-ddTHH:mm:ss" gives "yyyy-MM-dd" and
                // "HH:mm:ss". A string shorter than eleven characters makes the Substring calls
                // throw.
                var date = position.Time.Substring(0, 10);
                gps.LastDate = date;
                var time = position.Time.Substring(11, position.Time.Length - 11);
                gps.LastTime = time;
                var latitude = Convert.ToDouble(position.Latitude);
                gps.LastLatitude = latitude;
                var longitude = Convert.ToDouble(position.Longitude);
                gps.LastLongitude = longitude;
            }

            bool isAvailableInternetConnection = Connectivity.NetworkAccess == NetworkAccess.Internet;
            // The active connection profiles are joined by their enum names with commas, for
            // example "WiFi,Cellular", or an empty string when there are none.
            string connectionProfiles = String.Join<ConnectionProfile>(",", Connectivity.ConnectionProfiles);
            DateTime? lastConnected = await _settingsRepository.GetLastDateWhenInteretConnectionConnected();
            DateTime? lastDisconnected = await _settingsRepository.GetLastDateWhenInteretConnectionDisconnected();

            // The nullable timestamps are turned into text with ToString. A missing value gives an
            // empty string, not null.
            var net = new Net
            {
                ConnectionProfile = connectionProfiles,
                LastConnected = lastConnected.ToString(),
                LastDisconnected = lastDisconnected.ToString(),
                NetworkAccess = isAvailableInternetConnection
            };

            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Display width and height are converted from double to int by rounding. Resolution
            // holds the display density as text, not a pixel count.
            var screen = new Screen
            {
                Height = Convert.ToInt32(displayInfo.Height),
                Resolution = displayInfo.Density.ToString(),
                Width = Convert.ToInt32(displayInfo.Width)
            };

            var topic = GetTopic();

            // Company and Driver are always sent as null. Topic can be null if no topic was
            // chosen, because this method does not check IsValidPage.
            return new HelpSupportRequest
            {
                App = app,
                Category = WhatIsItAboutExactlySelected,
                Comment = YourMessageText,
                Company = null,
                Device = device,
                Driver = null,
                Gps = gps,
                Net = net,
                PartnerNumber = partnerNumber,
                Score = Rating,
                Screen = screen,
                Topic = topic
            };
        }
    }
}
