/*
 * Backs the trailer-check introduction screen: it holds translated label and button texts, an
 * inline animation page and two commands that lead either to the orders overview or into the
 * trailer-check flow. The constructor creates both commands and the animation source, so they
 * exist before any binding reads them. The texts stay null until PostInitializeTranslations
 * assigns them. Each command awaits its navigation before logging an analytics event, so an event
 * is logged only after the navigation call returns.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Mobile.App.PageModels.Transports.Trailercheck
{
    public class TrailercheckInfoPageModel : BasePageModel
    {
        /// <summary>
        /// Source of the current user, read again on each press of the orders button so the
        /// permission check uses whatever user is stored at that moment.
        /// </summary>
        readonly ISettingsRepository _settingsRepository;
        
        string _youWouldLikeToCarryOutTrailerCheckLabelText;
        public string YouWouldLikeToCarryOutTrailerCheckLabelText
        {
            get => _youWouldLikeToCarryOutTrailerCheckLabelText;
            set
            {
                // Ordinal equality guard: assigning the same text again raises no change
                // notification. The other setters follow the same pattern, using Equals for the
                // web view source and the commands.
                if (string.Equals(_youWouldLikeToCarryOutTrailerCheckLabelText, value, StringComparison.Ordinal))
                    return;

                _youWouldLikeToCarryOutTrailerCheckLabelText = value;
                RaisePropertyChanged(nameof(YouWouldLikeToCarryOutTrailerCheckLabelText));
            }
        }
        
        string _thisIsHowItWorksLabelText;
        public string ThisIsHowItWorksLabelText
        {
            get => _thisIsHowItWorksLabelText;
            set
            {
                if (string.Equals(_thisIsHowItWorksLabelText, value, StringComparison.Ordinal))
                    return;

                _thisIsHowItWorksLabelText = value;
                RaisePropertyChanged(nameof(ThisIsHowItWorksLabelText));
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
        
        string _haveYouBeenGivenATrailerLabelText;
        public string HaveYouBeenGivenATrailerLabelText
        {
            get => _haveYouBeenGivenATrailerLabelText;
            set
            {
                if (string.Equals(_haveYouBeenGivenATrailerLabelText, value, StringComparison.Ordinal))
                    return;

                _haveYouBeenGivenATrailerLabelText = value;
                RaisePropertyChanged(nameof(HaveYouBeenGivenATrailerLabelText));
            }
        }
        
        string _transportsLinkNextText;
        public string TransportsLinkNextText
        {
            get => _transportsLinkNextText;
            set
            {
                if (string.Equals(_transportsLinkNextText, value, StringComparison.Ordinal))
                    return;

                _transportsLinkNextText = value;
                RaisePropertyChanged(nameof(TransportsLinkNextText));
            }
        }

        HtmlWebViewSource _lottieHtmlScript;
        public HtmlWebViewSource LottieHtmlScript
        {
            get => _lottieHtmlScript;
            set
            {
                if (Equals(_lottieHtmlScript, value))
                    return;

                _lottieHtmlScript = value;
                RaisePropertyChanged(nameof(LottieHtmlScript));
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

        ICommand _transportsLinkNextCommand;
        public ICommand TransportsLinkNextCommand
        {
            get => _transportsLinkNextCommand;
            set
            {
                if (Equals(_transportsLinkNextCommand, value))
                    return;

                _transportsLinkNextCommand = value;
                RaisePropertyChanged(nameof(TransportsLinkNextCommand));
            }
        }

        public TrailercheckInfoPageModel(ISettingsRepository settingsRepository)
        {
            _settingsRepository = settingsRepository;

            // Both commands wrap async methods in lambdas and are created once here, so the view
            // can bind to them before the translations load.
            TransportsButtonCommand = new Command(async () => await GoToMyOrders());
            TransportsLinkNextCommand = new Command(async () => await GoToDocumentTrailerCheck());
            
            // Inline HTML rendered by a web view: it loads an animation player module and plays
            // its animation on a loop with autoplay, so both the script and the animation data are
            // fetched over the network when the page shows.
            LottieHtmlScript = new ()
            {
                Html = "<html>\n<body style=\"background-color:#F2F4F6;\">\n\n<script src=\"https://unpkg.com/@dotlottie/player-component@latest/dist/dotlottie-player.mjs\" type=\"module\"></script> \n\n    <dotlottie-player src=\"https://lottie.host/a98829dd-c824-485e-be7d-dd10ec9d5e28/t7VD5wvRBU.json\" background=\"transparent\" speed=\"1\" style=\"width: fill; height: fill;\" loop autoplay></dotlottie-player>\n\n</body>\n</html>"             
            };
        }
        
        protected override void PostInitializeTranslations()
        {
            // Runs the pre-translation step first, so it has completed before the title and label
            // texts below are assigned.
            PreinitializeTranslations();

            Title = TranslationsService.Translate("trailercheck");
            YouWouldLikeToCarryOutTrailerCheckLabelText = TranslationsService.Translate("moechten_ihren_auftrag_trailercheck_durchfuehren");
            ThisIsHowItWorksLabelText = TranslationsService.Translate("so_funktionierts");
            TransportsButtonText = TranslationsService.Translate("meine_auftraege");
            HaveYouBeenGivenATrailerLabelText = TranslationsService.Translate("trailer_fuer_laengeren_zeitraum_ueberlassen");
            TransportsLinkNextText = TranslationsService.Translate("trailercheck_dokumentieren");
        }

        async Task GoToMyOrders()
        {
            // Fetches the stored user on every press; the permission check below reads its Rights
            // directly.
            var user = await _settingsRepository.GetUser();
            
            // Without the overview permission the press does nothing: there is no navigation, no
            // event and no message to the user.
            if (user.Rights.HasPermissions(UserRights.LT_APP_TRANSPORTS_OVERVIEW))
            {
                // Switches the selected root page instead of pushing onto the current stack; the
                // screen-view event below is logged only after that switch has been awaited.
                await CoreMethods.SwitchSelectedRootPageModel<TransportsOverviewPageModel>();
                
                App.Firebase.LogEvent("screen_view", new Parameter[]
                {
                    new ("WGS_screen_name", "transport_overview")
                });
            }
        }
        
        async Task GoToDocumentTrailerCheck()
        {
            // Pushes the plate-entry page onto the current stack, so going back returns here; the
            // analytics call runs once the push has been awaited.
            await CoreMethods.PushPageModel<TrailercheckLicensePlatePageModel>();
            
            Helpers.Analytics.LogFirebaseEventScreenViewTrailerLicense("enter_new_trailer", "trailercheck");
        }
    }
}
