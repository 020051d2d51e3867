/*
 * Backs the trailer-check choice screen, where the user reports the trailer as fine or damaged, or
 * closes. Init must receive an object array holding a storyline response and a bool flag. Both
 * report commands send that response, together with its LeistungsId and a null slot, to the
 * matching report page and then log analytics. An empty LeistungsId selects analytics keyed by the
 * trailer plate; otherwise the order's position number is used. When a pushed page returns a
 * transport detail view model, this page pops itself and passes that object to the page below.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.PageModels.Transports.Trailercheck
{
    public class TrailercheckPageModel : BasePageModel
    {
        /// <summary>
        /// Storyline response stored by Init; both report commands read it, so they rely on Init
        /// having run with a valid array.
        /// </summary>
        LeistungStorylineResponse _transportFullInfo;
        
        string _trailerOkLabelText;
        public string TrailerOKLabelText
        {
            get => _trailerOkLabelText;
            set
            {
                if (string.Equals(_trailerOkLabelText, value, StringComparison.Ordinal))
                    return;

                _trailerOkLabelText = value;
                RaisePropertyChanged(nameof(TrailerOKLabelText));
            }
        }
        
        string _trailerDamagedLabelText;
        public string TrailerDamagedLabelText
        {
            get => _trailerDamagedLabelText;
            set
            {
                if (string.Equals(_trailerDamagedLabelText, value, StringComparison.Ordinal))
                    return;

                _trailerDamagedLabelText = value;
                RaisePropertyChanged(nameof(TrailerDamagedLabelText));
            }
        }
        
        string _cancelLabelText;
        public string CancelLabelText
        {
            get => _cancelLabelText;
            set
            {
                if (string.Equals(_cancelLabelText, value, StringComparison.Ordinal))
                    return;

                _cancelLabelText = value;
                RaisePropertyChanged(nameof(CancelLabelText));
            }
        }
        
        /// <summary>
        /// Flag taken from Init's second slot; TrailercheckLicensePlatePageModel passes true.
        /// </summary>
        bool _showTrailerCheckOk;
        public bool ShowTrailerCheckOk
        {
            get => _showTrailerCheckOk;
            set
            {
                if (_showTrailerCheckOk == value)
                    return;

                _showTrailerCheckOk = value;
                RaisePropertyChanged(nameof(ShowTrailerCheckOk));
            }
        }
        
        ICommand _navigateToTrailerOkCommand;
        public ICommand NavigateToTrailerOkCommand
        {
            get => _navigateToTrailerOkCommand;
            set
            {
                if (Equals(_navigateToTrailerOkCommand, value))
                    return;

                _navigateToTrailerOkCommand = value;
                RaisePropertyChanged(nameof(NavigateToTrailerOkCommand));
            }
        }

        ICommand _navigateToTrailerDamagedCommand;
        public ICommand NavigateToTrailerDamagedCommand
        {
            get => _navigateToTrailerDamagedCommand;
            set
            {
                if (Equals(_navigateToTrailerDamagedCommand, value))
                    return;

                _navigateToTrailerDamagedCommand = value;
                RaisePropertyChanged(nameof(NavigateToTrailerDamagedCommand));
            }
        }

        ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value))
                    return;

                _closeCommand = value;
                RaisePropertyChanged(nameof(CloseCommand));
            }
        }

        ICommand _closeGuestSessionCommand;
        public ICommand CloseGuestSessionCommand
        {
            get => _closeGuestSessionCommand;
            set
            {
                if (Equals(_closeGuestSessionCommand, value))
                    return;

                _closeGuestSessionCommand = value;
                RaisePropertyChanged(nameof(CloseGuestSessionCommand));
            }
        }

        /// <summary>
        /// The commands are created in the constructor, before Init runs, so they are already in
        /// place when the view binds.
        /// </summary>
        public TrailercheckPageModel()
        {
            NavigateToTrailerOkCommand = new Command(async () => await NavigateToTrailerOk());
            NavigateToTrailerDamagedCommand = new Command(async () => await NavigateToTrailerDamaged());
            CloseCommand = new Command(async () => await Close());
            CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Slot 0 must hold a LeistungStorylineResponse and slot 1 a bool, matching the array
            // TrailercheckLicensePlatePageModel builds; the direct casts throw
            // InvalidCastException on any other types.
            var data = initData as object[];
            
            _transportFullInfo = (LeistungStorylineResponse)data[0];
            ShowTrailerCheckOk = (bool)data[1];
        }
        
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Exact type comparison, so a subclass of the view model does not match and nothing is
            // popped.
            if (returnedData.GetType() == typeof(ViewModels.LoadDetails.TransportDetail.TransportDetailViewModel))
            {
                var transportDetailViewModel = (ViewModels.LoadDetails.TransportDetail.TransportDetailViewModel)returnedData;

                // Pops this page and passes the returned view model to the page below, relaying it
                // one level further down the stack.
                await CoreMethods.PopPageModel(transportDetailViewModel);
            }
        }

        protected override void PostInitializeTranslations()
        {
            // Base translations run first; the assignments below then set the title and the three
            // labels.
            base.PostInitializeTranslations();

            Title = TranslationsService.Translate("trailercheck");
            TrailerOKLabelText = TranslationsService.Translate("trailer_in_ordnung");
            TrailerDamagedLabelText = TranslationsService.Translate("trailer_beschaedigt");
            CancelLabelText = TranslationsService.Translate("abbrechen");
        }

        async Task NavigateToTrailerOk()
        {
            // Three-slot payload for the report page: the order id, a null second slot, and the
            // full response.
            var data = new object[]
            {
                _transportFullInfo.LeistungsId,
                null,
                _transportFullInfo
            };
            
            await CoreMethods.PushPageModel<GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckOkPageModel>(data);
            
            // This check runs after the push completes. An empty LeistungsId, as in the
            // plate-entry flow, logs with the trailer plate and 'trailercheck'; otherwise the
            // event is logged with the position number and 'transports'.
            if (string.IsNullOrEmpty(_transportFullInfo.LeistungsId))
            {
                var licensePlate = _transportFullInfo.Trailer.TrailerKennzeichen;
                
                Analytics.LogFirebaseEventScreenViewTrailerCheckVoluntary("report_trailer_ok", "trailercheck", licensePlate);
            }
            else
            {
                Analytics.LogFirebaseEventScreenViewTrailerCheck("report_trailer_ok", "transports",
                    _transportFullInfo.PositionsNummer);
            }
        }

        async Task NavigateToTrailerDamaged()
        {           
            // Same payload shape and logging split as NavigateToTrailerOk; only the target page
            // and the event name differ.
            var data = new object[]
            {
                _transportFullInfo.LeistungsId,
                null,
                _transportFullInfo
            };
            
            await CoreMethods.PushPageModel<GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamagePageModel>(data);
            
            if (string.IsNullOrEmpty(_transportFullInfo.LeistungsId))
            {
                var licensePlate = _transportFullInfo.Trailer.TrailerKennzeichen;
                
                Analytics.LogFirebaseEventScreenViewTrailerCheckVoluntary("report_trailer_damaged", "trailercheck", licensePlate);
            }
            else
            {
                Analytics.LogFirebaseEventScreenViewTrailerCheck("report_trailer_damaged", "transports",
                    _transportFullInfo.PositionsNummer);
            }
        }
        
        async Task Close()
        {
            // Pops first; the close event is logged only after the pop returns.
            await CoreMethods.PopPageModel();
            
            App.Firebase.LogEvent("WGS_close_action", Array.Empty<Parameter>());
        }
        
        async Task CloseGuestSession()
        {
            // Ends the session through the GuestSession helper; this method issues no navigation
            // or event of its own.
            await GuestSession.Close();
        }
    }
}
