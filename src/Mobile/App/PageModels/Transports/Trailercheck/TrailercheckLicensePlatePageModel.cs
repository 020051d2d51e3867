/*
 * Drives the trailer plate entry step: the user types a plate, the text is normalised on every
 * change, and the continue command asks the fleet service whether that plate is known. A known
 * plate is wrapped in a new storyline response that holds only the trailer plate, and that
 * response is passed with a true flag to TrailercheckPageModel. An unknown plate or a failed
 * service call shows a top error notification instead. Texts and both commands are assigned in
 * PostInitializeTranslations, so the commands stay null until that method runs.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.PageModels.Transports.Trailercheck
{
    public class TrailercheckLicensePlatePageModel : BasePageModel
    {
        /// <summary>
        /// Fleet service queried once per continue press to confirm that the entered plate exists.
        /// </summary>
        readonly IPelraraFleetService _pelraraFleetService;
        
        string _notificationLabelText;
        public string NotificationLabelText
        {
            get => _notificationLabelText;
            set
            {
                if (string.Equals(_notificationLabelText, value, StringComparison.Ordinal))
                    return;

                _notificationLabelText = value;
                RaisePropertyChanged(nameof(NotificationLabelText));
            }
        }
        
        /// <summary>
        /// Visibility of the inline hint. The failure path in Next sets it to false before it shows
        /// the top error.
        /// </summary>
        bool _isVisibleNotification;
        public bool IsVisibleNotification
        {
            get => _isVisibleNotification;
            set
            {
                if (_isVisibleNotification == value)
                    return;

                _isVisibleNotification = value;
                RaisePropertyChanged(nameof(IsVisibleNotification));
            }
        }
        
        string _trailerInfoLabelText;
        public string TrailerInfoLabelText
        {
            get => _trailerInfoLabelText;
            set
            {
                if (string.Equals(_trailerInfoLabelText, value, StringComparison.Ordinal))
                    return;

                _trailerInfoLabelText = value;
                RaisePropertyChanged(nameof(TrailerInfoLabelText));
            }
        }
        
        string _licensePlate;
        public string LicensePlate
        {
            get => _licensePlate;
            set
            {
                // The raw input is stored first. OnLicensePlateChanged then assigns the cleaned
                // text through this setter. That nested set cleans the text again, finds no change
                // and stops here. For example, 'ab-12 c' is stored, replaced by 'AB12C', and the
                // nested pass returns at this check. The cleaned value's notification is raised
                // before the outer one.
                if (string.Equals(_licensePlate, value, StringComparison.Ordinal))
                    return;

                _licensePlate = value;
                OnLicensePlateChanged();
                RaisePropertyChanged(nameof(LicensePlate));
            }
        }
        
        string _nextTitle;
        public string NextTitle
        {
            get => _nextTitle;
            set
            {
                if (string.Equals(_nextTitle, value, StringComparison.Ordinal))
                    return;

                _nextTitle = value;
                RaisePropertyChanged(nameof(NextTitle));
            }
        }
        
        string _transportsButtonText;
        public string TransportsButtonText
        {
            get => _transportsButtonText;
            set
            {
                if (string.Equals(_transportsButtonText, value, StringComparison.Ordinal))
                    return;

                _transportsButtonText = value;
                RaisePropertyChanged(nameof(TransportsButtonText));
            }
        }
        
        string _transportsLinkBackText;
        public string TransportsLinkBackText
        {
            get => _transportsLinkBackText;
            set
            {
                if (string.Equals(_transportsLinkBackText, value, StringComparison.Ordinal))
                    return;

                _transportsLinkBackText = value;
                RaisePropertyChanged(nameof(TransportsLinkBackText));
            }
        }

        ICommand _transportsButtonCommand;
        public ICommand TransportsButtonCommand
        {
            get => _transportsButtonCommand;
            set
            {
                if (Equals(_transportsButtonCommand, value))
                    return;

                _transportsButtonCommand = value;
                RaisePropertyChanged(nameof(TransportsButtonCommand));
            }
        }

        ICommand _transportsLinkBackCommand;
        public ICommand TransportsLinkBackCommand
        {
            get => _transportsLinkBackCommand;
            set
            {
                if (Equals(_transportsLinkBackCommand, value))
                    return;

                _transportsLinkBackCommand = value;
                RaisePropertyChanged(nameof(TransportsLinkBackCommand));
            }
        }

        public TrailercheckLicensePlatePageModel(IPelraraFleetService pelraraFleetService)
        {
            _pelraraFleetService = pelraraFleetService;
        }

        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("trailercheck");
            // The notification joins two translations with a space; the second key is also used on
            // its own for the trailer info label.
            NotificationLabelText = $"{TranslationsService.Translate("bitte_ueberpruefen_uebernommenen_trailer")} " +
                                    $"{TranslationsService.Translate("geben_kennzeichen_trailers_leerzeichen_zb")}";
            TrailerInfoLabelText = TranslationsService.Translate("geben_kennzeichen_trailers_leerzeichen_zb");
            NextTitle = TranslationsService.Translate("weiter");
            TransportsButtonText = TranslationsService.Translate("weiter");
            TransportsLinkBackText = TranslationsService.Translate("zurueck");

            // The commands are created here rather than in the constructor. Each translation pass
            // therefore creates new command instances, and because the Equals check sees different
            // objects, it raises change notifications for them.
            TransportsButtonCommand = new Command(async ()=> await Next());
            TransportsLinkBackCommand = new Command(async ()=> await Back());
        }
        
        void OnLicensePlateChanged()
        {
            // Removes every character that is not an ASCII letter or digit, including spaces and
            // hyphens, then upper-cases the rest: 'b-ab 123' becomes 'BAB123'.
            LicensePlate = Regex.Replace(LicensePlate, "[^0-9a-zA-Z]", string.Empty).ToUpper();
        }

        async Task Back()
        {
            await CoreMethods.PopPageModel();
        }

        async Task Next()
        {
            // An empty plate ends the press with no service call and no message.
            if (string.IsNullOrEmpty(LicensePlate))
            {
                return;
            }
            
            // Starts as false, so a service call that throws is handled like an unknown plate.
            var isValid = false;
            
            try
            {
                isValid = await _pelraraFleetService.CheckInternalEquipmentByLicensePlate(LicensePlate);
            }
            catch (Exception e)
            {
                // After HandleException, isValid is still false, so the error notification below
                // is shown as well.
                await HandleException(e);
            }
            
            if (isValid)
            {
                // Only the trailer plate is filled and LeistungsId is left as the type initialises
                // it. TrailercheckPageModel uses an empty LeistungsId to choose plate-based
                // analytics.
                var transportFullInfo = new LeistungStorylineResponse()
                {
                    Trailer = new Trailer()
                    {
                        TrailerKennzeichen = LicensePlate
                    }
                };

                var showTrailerCheckOk = true;

                // Order matters: TrailercheckPageModel.Init reads index 0 as the response and
                // index 1 as the bool flag, casting each directly.
                var data = new object[]
                {
                    transportFullInfo,
                    showTrailerCheckOk
                };
                
                await CoreMethods.PushPageModel<TrailercheckPageModel>(data);
                
                Analytics.LogFirebaseEventScreenViewTrailerCheckVoluntary("trailer_check", "trailercheck", LicensePlate);
            }
            else
            {
                // Hides the inline hint before the top error notification appears.
                IsVisibleNotification = false;
                ShowTopNotification(TopNotificationType.Error, null,
                    TranslationsService.Translate("trailerkennzeichen_ist_nicht_vorhanden"));
                
                // The error event carries no parameters, so it does not record which plate was
                // rejected.
                App.Firebase.LogEvent("WGS_error_message", Array.Empty<Parameter>());
            }
        }
    }
}
