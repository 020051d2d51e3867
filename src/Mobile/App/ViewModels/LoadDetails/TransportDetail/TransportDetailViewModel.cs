/*
 * Builds the transport detail screen for one service id. It loads a storyline of milestones and
 * the freight document status, turns each milestone into a display row (time range, ETA, icons,
 * trailer check, load security and freight document actions), and exposes the rows, panel texts
 * and visibility flags as bindable properties. InitialiseData is the entry point: it calls
 * GetStoryline, which fills TransportFullInfo, computes the GPS marker and completed-route id that
 * the per-row color helpers read, and only then builds each MilestoneDetail. GetWrittenNotice runs
 * afterwards, only when a storyline was stored. Commands push other page models with positional
 * parameter arrays and log analytics events. Service failures go through
 * HandleTransportDetailError, and the _proceed value left at the end is what InitialiseData
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.ViewModels.WebView;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using GalroVex.Mobile.App.Helpers;
using Refit;

namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail
{
    public class TransportDetailViewModel : BaseViewModel
    {
        private readonly ITranslationService _translationService;
        private readonly ISeltarelService _seltarelService;
        private readonly ILoadsOverviewService _loadsOverviewService;
        private readonly ILanguageService _languageService;
        private readonly ITransportsOverviewService _transportsOverviewService;

        /// <summary>
        /// Identifier passed to the constructor. It is sent to the storyline and freight status
        /// calls, copied onto TransportFullInfo.LeistungsId and onto every MilestoneDetail, and
        /// handed to the freight document and load security pages as a positional parameter.
        /// </summary>
        private string _leistungId;
        /// <summary>
        /// Result returned by InitialiseData. GetStoryline sets it true on success and false after
        /// any failure. The error handlers and GetWrittenNotice's catch also write it, so whichever
        /// step writes last in a run decides the returned value.
        /// </summary>
        private bool _proceed;
        /// <summary>
        /// Starts as true, so the detail view is visible before loading finishes. GetStoryline
        /// hides it on failure, the error handlers show it again for some exception types, and
        /// InitialiseData finally sets it from the fatal validation flag.
        /// </summary>
        private bool _isVisibleTransportDetailView = true;
        private bool _isVisibleTransportDetail = true;

        /// <summary>
        /// Copied from TransportFullInfo.TracingSignalEmpfangen in GetStoryline before
        /// GetImgGpsCurrentYPosition runs. That method reads this field, not the response, to
        /// decide whether the first open milestone gets the GPS marker, so the copy must come
        /// first.
        /// </summary>
        private bool _isTracingSignalReceived;
        /// <summary>
        /// Zero-based row position of the GPS marker, equal to the chosen milestone's Id minus one.
        /// GetImgGpsCurrentYPosition writes it when it places the marker.
        /// </summary>
        private int _currentGpsPositionMilestoneId;
        /// <summary>
        /// Id of the last milestone that is still in progress, waiting for a trailer, open or
        /// skipped, or 0 when there is none. GetStorylineSolidColor1 and GetStorylineSolidColor2
        /// compare each row's Id with it, so it must be set before the milestone loop.
        /// </summary>
        private int _completedRouteMilestoneId;
        /// <summary>
        /// Id of the last milestone whose first action category is ENTLADESTELLE. Only the
        /// departure action of that milestone gets the freight document entry in
        /// GetMilestoneActions. It is written only when such a milestone exists.
        /// </summary>
        private int _lastUnloadingId;

        // ================================================================================
        // Properties
        // ================================================================================

        // --------------------------------------------------------------------------------
        // Errors
        // --------------------------------------------------------------------------------

        private bool _isVisibleError;
        /// <summary>
        /// Shown only for an ApiException whose status code is not 400, 401, 403 or 500 and that is
        /// not a proxy authentication case. HandleTransportDetailError clears it at the start of
        /// every call, so an earlier error does not linger.
        /// </summary>
        public bool IsVisibleError
        {
            get => _isVisibleError;
            set
            {
                // The setters in this class return early on an equal value, so a change
                // notification fires only on a real change. Reference values compare with Equals
                // and strings with ordinal, case-sensitive comparison.
                if (_isVisibleError == value) return;

                _isVisibleError = value;
                OnPropertyChanged("IsVisibleError");
            }
        }

        // --------------------------------------------------------------------------------
        // Transport Detail
        // --------------------------------------------------------------------------------

        public bool IsVisibleTransportDetailView
        {
            // A failed GetStoryline hides the view. The ApiException and WebException branches of
            // the error handler show it again. InitialiseData then sets it to the inverse of
            // ContainsFatalValidationError, so the view ends up hidden exactly when the transport
            // has a fatal validation error, whatever the earlier steps chose.
            get => _isVisibleTransportDetailView
                ;
            set
            {
                if (_isVisibleTransportDetailView
                    == value) return;

                _isVisibleTransportDetailView
                    = value;
                OnPropertyChanged("IsVisibleTransportDetailView");
            }
        }

        public bool IsVisibleTransportDetail
        {
            get => _isVisibleTransportDetail;
            set
            {
                if (_isVisibleTransportDetail == value) return;

                _isVisibleTransportDetail = value;
                OnPropertyChanged("IsVisibleTransportDetail");
            }
        }

        // --------------------------------------------------------------------------------
        // Storyline start icon (ship, train, box..)
        // --------------------------------------------------------------------------------

        private SolidColorBrush _storylineStartSolidColor;
        /// <summary>
        /// Color of the storyline segment above the first milestone, set once per load by
        /// GetStorylineStartSolidColor.
        /// </summary>
        public SolidColorBrush StorylineStartSolidColor
        {
            get => _storylineStartSolidColor;
            set
            {
                if (Equals(_storylineStartSolidColor, value)) return;

                _storylineStartSolidColor = value;
                OnPropertyChanged("StorylineStartSolidColor");
            }
        }

        private bool _isVisibleGpsPosition;
        /// <summary>
        /// Set by GetImgGpsCurrentYPosition. GetStorylineSolidColor2 also reads it for the row at
        /// the completed-route id, so it has to be computed before the milestone rows are built.
        /// </summary>
        public bool IsVisibleGpsPosition
        {
            get => _isVisibleGpsPosition;
            set
            {
                if (_isVisibleGpsPosition == value) return;

                _isVisibleGpsPosition = value;
                OnPropertyChanged("IsVisibleGpsPosition");
            }
        }

        private bool _showTransportsActionMenu;
        /// <summary>
        /// Set to true by GetMilestoneDetailType when a milestone has category BELADESTELLE or
        /// ENTLADESTELLE. Nothing in this class sets it back to false, so it stays true for later
        /// loads of the same view model.
        /// </summary>
        public bool ShowTransportsActionMenu
        {
            get => _showTransportsActionMenu;
            set
            {
                if (_showTransportsActionMenu == value) return;

                _showTransportsActionMenu = value;
                OnPropertyChanged("ShowTransportsActionMenu");
            }
        }

        private bool _showTrailerCheckOk;
        /// <summary>
        /// True when the voluntary trailer check lists the name of TrailerCheckTypes.OK among its
        /// allowed types. The match is a string comparison against the enum's name. It keeps its
        /// previous value when the voluntary check or its list is null.
        /// </summary>
        public bool ShowTrailerCheckOk
        {
            get => _showTrailerCheckOk;
            set
            {
                if (_showTrailerCheckOk == value) return;

                _showTrailerCheckOk = value;
                OnPropertyChanged("ShowTrailerCheckOk");
            }
        }

        private LeistungStorylineResponse _transportFullInfo;
        /// <summary>
        /// The whole storyline response. It is null until GetStoryline stores a response.
        /// InitialiseData skips the written-notice call while it is null, and the command handlers
        /// read PositionsNummer and pass the object on from here.
        /// </summary>
        public LeistungStorylineResponse TransportFullInfo
        {
            get => _transportFullInfo;
            set
            {
                if (Equals(_transportFullInfo, value)) return;
                
                _transportFullInfo = value;
                OnPropertyChanged("TransportFullInfo");
            }
        }

        /// <summary>
        /// True only on Android. The value is also copied into each MilestoneDetail's
        /// IsVisibleDivider when the rows are built.
        /// </summary>
        public bool IsVisibleBoxView1
        {
            get
            {
                return DeviceInfo.Platform == DevicePlatform.Android;
            }
        }

        private string _errorMessage1;
        /// <summary>
        /// Filled in InitialiseData from translation keys before any service call, so the error
        /// texts exist even when the first call fails.
        /// </summary>
        public string ErrorMessage1
        {
            get => _errorMessage1;
            set
            {
                if (string.Equals(_errorMessage1, value, StringComparison.Ordinal)) return;

                _errorMessage1 = value;
                OnPropertyChanged("ErrorMessage1");
            }
        }

        private string _errorMessage2;
        public string ErrorMessage2
        {
            get => _errorMessage2;
            set
            {
                if (string.Equals(_errorMessage2, value, StringComparison.Ordinal)) return;

                _errorMessage2 = value;
                OnPropertyChanged("ErrorMessage2");
            }
        }

        private bool _containsFatalValidationError;
        public bool ContainsFatalValidationError
        {
            get => _containsFatalValidationError;
            set
            {
                if (_containsFatalValidationError == value) return;

                _containsFatalValidationError = value;
                // IsVisibleFreightDocumentsButton and IsVisibleEditMilestoneImages depend on this
                // flag, so their changes are raised as well.
                OnPropertyChanged("IsVisibleFreightDocumentsButton");
                OnPropertyChanged("IsVisibleEditMilestoneImages");
                OnPropertyChanged("ContainsFatalValidationError");
            }
        }

        private List<MilestoneDetail> _milestoneDetailItems;
        /// <summary>
        /// GetStoryline assigns a new list on each load before it appends the rows. List&lt;T&gt;
        /// raises no notification for the appends; only the assignment raises one.
        /// OpenMilestoneDetail looks rows up in this list by Id.
        /// </summary>
        public List<MilestoneDetail> MilestoneDetailItems
        {
            get => _milestoneDetailItems;
            set
            {
                if (Equals(_milestoneDetailItems, value)) return;

                _milestoneDetailItems = value;
                OnPropertyChanged("MilestoneDetailItems");
            }
        }


        private Rect _imgGpsPositionLayoutBounds;
        /// <summary>
        /// Position of the GPS marker. x is 22 on Android and 23 on other platforms, y comes from
        /// GetImgGpsCurrentYPosition, and the size is 35 by 35.
        /// </summary>
        public Rect ImgGpsPositionLayoutBounds
        {
            get => _imgGpsPositionLayoutBounds;
            set
            {
                if (_imgGpsPositionLayoutBounds == value) return;

                _imgGpsPositionLayoutBounds = value;
                OnPropertyChanged("ImgGpsPositionLayoutBounds");
            }
        }

        private CollectionView _collectionViewTransportDetail;
        public CollectionView CollectionViewTransportDetail
        {
            get => _collectionViewTransportDetail;
            set
            {
                if (Equals(_collectionViewTransportDetail, value)) return;
                
                _collectionViewTransportDetail = value;
                OnPropertyChanged("CollectionViewTransportDetail");
            }
        }

        private FreightDocumentStatusResponse _freightDocumentStatusResponse;
        /// <summary>
        /// Freight document status from the service. Its setter also raises
        /// HasUploadedFreightDocuments, which reads it. GetStoryline assigns a fallback with status
        /// UNDEFINIERT when the status call fails, so after a load it is not null.
        /// </summary>
        public FreightDocumentStatusResponse FreightDocumentStatusResponse
        {
            get => _freightDocumentStatusResponse;
            set
            {
                if (Equals(_freightDocumentStatusResponse, value)) return;

                _freightDocumentStatusResponse = value;
                OnPropertyChanged("HasUploadedFreightDocuments");
                OnPropertyChanged("FreightDocumentStatusResponse");
            }
        }

        private Helpers.FreightDocumentsStatus _freightDocumentsStatus;
        /// <summary>
        /// Enum form of the freight status, mapped from FrachtdokumentStatus in GetStoryline. Its
        /// setter raises the button visibility and every indicator property derived from it,
        /// because those getters have no backing fields of their own.
        /// </summary>
        public Helpers.FreightDocumentsStatus FreightDocumentsStatus
        {
            get => _freightDocumentsStatus;
            set
            {
                if (_freightDocumentsStatus == value) return;

                _freightDocumentsStatus = value;
                OnPropertyChanged("IsVisibleFreightDocumentsButton");
                OnPropertyChanged("FreightDocumentStatusIndicatorColor");
                OnPropertyChanged("FreightDocumentStatusIndicatorIcon");
                OnPropertyChanged("FreightDocumentStatusIndicatorHelperIcon");
                OnPropertyChanged("IsFreightDocumentsStatusLoading");
                OnPropertyChanged("FreightDocumentsStatus");
            }
        }

        /// <summary>
        /// Hidden when the status maps to Hidden or when a fatal validation error exists. The
        /// setters of both inputs raise this property.
        /// </summary>
        public bool IsVisibleFreightDocumentsButton
        {
            get
            {
                return FreightDocumentsStatus != Helpers.FreightDocumentsStatus.Hidden && !ContainsFatalValidationError;
            }
        }

        /// <summary>
        /// The milestone rows offer editing only while no fatal validation error blocks the
        /// transport.
        /// </summary>
        public bool IsVisibleEditMilestoneImages => !ContainsFatalValidationError;

        private string _positionsNummer;
        /// <summary>
        /// Copied from the storyline response in GetStoryline. OpenMilestoneDetail sends it with
        /// the screen-view analytics event.
        /// </summary>
        public string PositionsNummer
        {
            get => _positionsNummer;
            set
            {
                if (string.Equals(_positionsNummer, value, StringComparison.Ordinal)) return;

                _positionsNummer = value;
                OnPropertyChanged("PositionsNummer");
            }
        }

        private Zugmaschine _zugmaschine;
        /// <summary>
        /// Copied from the storyline response in GetStoryline, together with Trailer below.
        /// </summary>
        public Zugmaschine Zugmaschine
        {
            get => _zugmaschine;
            set
            {
                if (Equals(_zugmaschine, value)) return;

                _zugmaschine = value;
                OnPropertyChanged("Zugmaschine");
            }
        }

        private Trailer _trailer;
        public Trailer Trailer
        {
            get => _trailer;
            set
            {
                if (Equals(_trailer, value)) return;

                _trailer = value;
                OnPropertyChanged("Trailer");
            }
        }

        /// <summary>
        /// Ok gets one color. Every other status, including Hidden, gets the other.
        /// </summary>
        public Color FreightDocumentStatusIndicatorColor
        {
            get
            {
                if (FreightDocumentsStatus == Helpers.FreightDocumentsStatus.Ok)
                    return Color.FromArgb("#51A351");

                return Color.FromArgb("#00529E");
            }
        }

        /// <summary>
        /// New, Loading and Error share the add icon and Ok gets the checked icon. Hidden and any
        /// other value return an empty name.
        /// </summary>
        public string FreightDocumentStatusIndicatorIcon
        {
            get
            {
                switch (FreightDocumentsStatus)
                {
                    case Helpers.FreightDocumentsStatus.New:
                        return "frachtdokumentstatus_add";
                    case Helpers.FreightDocumentsStatus.Loading:
                        return "frachtdokumentstatus_add";
                    case Helpers.FreightDocumentsStatus.Error:
                        return "frachtdokumentstatus_add";
                    case Helpers.FreightDocumentsStatus.Ok:
                        return "frachtdokumentstatus_checked";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Only Error gets a helper icon. The strings convert implicitly to ImageSource, and every
        /// other state returns the empty string.
        /// </summary>
        public ImageSource FreightDocumentStatusIndicatorHelperIcon
        {
            get
            {
                switch (FreightDocumentsStatus)
                {
                    case Helpers.FreightDocumentsStatus.Error:
                        return "frachtdokumentstatus_error";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// True only while the mapped status is Loading, which GetStoryline chooses for NEU and
        /// NEU_ORIGINAL.
        /// </summary>
        public bool IsFreightDocumentsStatusLoading
        {
            get
            {
                return FreightDocumentsStatus == Helpers.FreightDocumentsStatus.Loading;
            }
        }

        /// <summary>
        /// True for NEU, NEU_ORIGINAL, ABGELEHNT, ABGELEHNT_ORIGINAL and ARCHIVIERT. False for
        /// OFFEN, OFFEN_ORIGINAL, UNDEFINIERT, NICHT_UNTERSTUETZT and any other text. The
        /// comparison is exact and case-sensitive. The milestone loop reads it for load security
        /// and trailer check status, so FreightDocumentStatusResponse must be set before that loop.
        /// </summary>
        public bool HasUploadedFreightDocuments
        {
            get
            {
                return FreightDocumentStatusResponse.FrachtdokumentStatus == "NEU" || FreightDocumentStatusResponse.FrachtdokumentStatus == "NEU_ORIGINAL" || FreightDocumentStatusResponse.FrachtdokumentStatus == "ABGELEHNT" || FreightDocumentStatusResponse.FrachtdokumentStatus == "ABGELEHNT_ORIGINAL" || FreightDocumentStatusResponse.FrachtdokumentStatus == "ARCHIVIERT";
            }
        }

        /// <summary>
        /// Written notice for this service. GetWrittenNotice fetches it and stamps it with the
        /// service id.
        /// </summary>
        private LeistungsNoticeResponse _leistungsNoticeResponse;
        public LeistungsNoticeResponse LeistungsNoticeResponse
        {
            get => _leistungsNoticeResponse;
            set
            {
                if (Equals(_leistungsNoticeResponse, value)) return;

                _leistungsNoticeResponse = value;
                OnPropertyChanged("LeistungsNoticeResponse");
            }
        }

        private ICommand _openMilestoneDetailCommand;
        /// <summary>
        /// The command parameter is the selected row's Id. OpenMilestoneDetail unboxes it to int.
        /// </summary>
        public ICommand OpenMilestoneDetailCommand
        {
            get => _openMilestoneDetailCommand;
            set
            {
                if (Equals(_openMilestoneDetailCommand, value)) return;

                _openMilestoneDetailCommand = value;
                OnPropertyChanged("OpenMilestoneDetailCommand");
            }
        }

        /// <summary>
        /// Get-only command that opens the freight documents page from the actions menu.
        /// OpenNamFreightDocumentsCommand opens the same page with the same parameters but logs the
        /// source "icon_panel".
        /// </summary>
        public ICommand OpenFreightDocumentsCommand { get; }

        private ICommand _doOpenAgbCommand;
        public ICommand DoOpenAgbCommand
        {
            get => _doOpenAgbCommand;
            set
            {
                if (Equals(_doOpenAgbCommand, value)) return;
                
                _doOpenAgbCommand = value;
                OnPropertyChanged("DoOpenAgbCommand");
            }
        }

        private string _namNotificationTitle;
        /// <summary>
        /// Texts of the notification panel used when the transport has a fatal validation error.
        /// InitialiseData fills the title, the text and the load security and trailer check titles
        /// only in that case.
        /// </summary>
        public string NamNotificationTitle
        {
            get => _namNotificationTitle;
            set
            {
                if (string.Equals(_namNotificationTitle, value, StringComparison.Ordinal)) return;

                _namNotificationTitle = value;
                OnPropertyChanged("NamNotificationTitle");
            }
        }

        private string _namNotificationText;
        public string NamNotificationText
        {
            get => _namNotificationText;
            set
            {
                if (string.Equals(_namNotificationText, value, StringComparison.Ordinal)) return;

                _namNotificationText = value;
                OnPropertyChanged("NamNotificationText");
            }
        }

        private string _namLasiDocumentsTitle;
        public string NamLasiDocumentsTitle
        {
            get => _namLasiDocumentsTitle;
            set
            {
                if (string.Equals(_namLasiDocumentsTitle, value, StringComparison.Ordinal)) return;

                _namLasiDocumentsTitle = value;
                OnPropertyChanged("NamLasiDocumentsTitle");
            }
        }

        private bool _isVisibleNamLasiDocuments;
        /// <summary>
        /// Set to true by the milestone loop when a milestone requires load security and a fatal
        /// validation error exists. Nothing here resets it.
        /// </summary>
        public bool IsVisibleNamLasiDocuments
        {
            get => _isVisibleNamLasiDocuments;
            set
            {
                if (_isVisibleNamLasiDocuments == value) return;

                _isVisibleNamLasiDocuments = value;
                OnPropertyChanged("IsVisibleNamLasiDocuments");
            }
        }

        private ICommand _openNamLasiCommand;
        public ICommand OpenNamLasiCommand
        {
            get => _openNamLasiCommand;
            set
            {
                if (Equals(_openNamLasiCommand, value)) return;
                
                _openNamLasiCommand = value;
                OnPropertyChanged("OpenNamLasiCommand");
            }
        }

        private string _namTrailCheckDocumentsTitle;
        public string NamTrailCheckDocumentsTitle
        {
            get => _namTrailCheckDocumentsTitle;
            set
            {
                if (string.Equals(_namTrailCheckDocumentsTitle, value, StringComparison.Ordinal)) return;

                _namTrailCheckDocumentsTitle = value;
                OnPropertyChanged("NamTrailCheckDocumentsTitle");
            }
        }

        private bool _isVisibleNamTrailCheckDocuments;
        /// <summary>
        /// Set to true by the milestone loop when a milestone requires a trailer check and a fatal
        /// validation error exists.
        /// </summary>
        public bool IsVisibleNamTrailCheckDocuments
        {
            get => _isVisibleNamTrailCheckDocuments;
            set
            {
                if (_isVisibleNamTrailCheckDocuments == value) return;

                _isVisibleNamTrailCheckDocuments = value;
                OnPropertyChanged("IsVisibleNamTrailCheckDocuments");
            }
        }

        private ICommand _openNamTrailerCheckCommand;
        public ICommand OpenNamTrailerCheckCommand
        {
            get => _openNamTrailerCheckCommand;
            set
            {
                if (Equals(_openNamTrailerCheckCommand, value)) return;
                
                _openNamTrailerCheckCommand = value;
                OnPropertyChanged("OpenNamTrailerCheckCommand");
            }
        }

        private string _namFreightDocumentsTitle;
        public string NamFreightDocumentsTitle
        {
            get => _namFreightDocumentsTitle;
            set
            {
                if (string.Equals(_namFreightDocumentsTitle, value, StringComparison.Ordinal)) return;

                _namFreightDocumentsTitle = value;
                OnPropertyChanged("NamFreightDocumentsTitle");
            }
        }

        /// <summary>
        /// Uses one color while the description is empty or whitespace and the other while a
        /// description is shown. The NamFreightDocumentsDesc setter raises this property so
        /// bindings refresh.
        /// </summary>
        public Color NamFreightDocumentsTitleColor
        {
            get
            {
                if (IsVisibleNamFreightDocumentsDesc == false)
                {
                    return Color.FromArgb("#00529E");
                }

                return Color.FromArgb("#333333");
            }
        }

        private string _namFreightDocumentsDesc;
        public string NamFreightDocumentsDesc
        {
            get => _namFreightDocumentsDesc;
            set
            {
                if (string.Equals(_namFreightDocumentsDesc, value, StringComparison.Ordinal)) return;

                _namFreightDocumentsDesc = value;
                OnPropertyChanged("IsVisibleNamFreightDocumentsDesc");
                OnPropertyChanged("NamFreightDocumentsTitleColor");
                OnPropertyChanged("NamFreightDocumentsDesc");
            }
        }

        private Color _namFreightDocumentsDescColor;
        /// <summary>
        /// Only the NEU, NEU_ORIGINAL, ABGELEHNT, ABGELEHNT_ORIGINAL and ARCHIVIERT branches of
        /// GetNamFreightDocuments assign it.
        /// </summary>
        public Color NamFreightDocumentsDescColor
        {
            get => _namFreightDocumentsDescColor;
            set
            {
                if (Equals(_namFreightDocumentsDescColor, value)) return;

                _namFreightDocumentsDescColor = value;
                OnPropertyChanged("NamFreightDocumentsDescColor");
            }
        }

        /// <summary>
        /// Derived from NamFreightDocumentsDesc. The OFFEN branches set the description to "",
        /// which makes this false.
        /// </summary>
        public bool IsVisibleNamFreightDocumentsDesc
        {
            get
            {
                return !string.IsNullOrWhiteSpace(NamFreightDocumentsDesc);
            }
        }

        private string _namFreightDocumentsPrimaryIcon;
        public string NamFreightDocumentsPrimaryIcon
        {
            get => _namFreightDocumentsPrimaryIcon;
            set
            {
                if (string.Equals(_namFreightDocumentsPrimaryIcon, value, StringComparison.Ordinal)) return;

                _namFreightDocumentsPrimaryIcon = value;
                OnPropertyChanged("NamFreightDocumentsPrimaryIcon");
            }
        }

        private string _namFreightDocumentsSecondaryIcon;
        public string NamFreightDocumentsSecondaryIcon
        {
            get => _namFreightDocumentsSecondaryIcon;
            set
            {
                if (string.Equals(_namFreightDocumentsSecondaryIcon, value, StringComparison.Ordinal)) return;

                _namFreightDocumentsSecondaryIcon = value;
                OnPropertyChanged("NamFreightDocumentsSecondaryIcon");
            }
        }

        private bool _isVisibleNamFreightDocuments;
        /// <summary>
        /// Set by GetNamFreightDocuments: false for NICHT_UNTERSTUETZT and UNDEFINIERT, true for
        /// the other listed statuses, and left untouched for an unlisted status.
        /// </summary>
        public bool IsVisibleNamFreightDocuments
        {
            get => _isVisibleNamFreightDocuments;
            set
            {
                if (_isVisibleNamFreightDocuments == value) return;

                _isVisibleNamFreightDocuments = value;
                OnPropertyChanged("IsVisibleNamFreightDocuments");
            }
        }

        private ICommand _openNamFreightDocumentsCommand;
        public ICommand OpenNamFreightDocumentsCommand
        {
            get => _openNamFreightDocumentsCommand;
            set
            {
                if (Equals(_openNamFreightDocumentsCommand, value)) return;

                _openNamFreightDocumentsCommand = value;
                OnPropertyChanged("OpenNamFreightDocumentsCommand");
            }
        }


        // Init data -> Storyline Call

        public TransportDetailViewModel(string leistungId)
        {
            // GetService returns null for an unregistered service, and the `as` cast returns null
            // for an object of another class. The fields therefore hold these concrete service
            // classes or null.
            _translationService = App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService;
            _seltarelService = App.ServiceProvider.GetService(typeof(ISeltarelService)) as SeltarelService;
            _loadsOverviewService = App.ServiceProvider.GetService(typeof(ILoadsOverviewService)) as LoadsOverviewService;
            _languageService = App.ServiceProvider.GetService(typeof(ILanguageService)) as LanguageService;
            _transportsOverviewService = App.ServiceProvider.GetService(typeof(ITransportsOverviewService)) as TransportsOverviewService;
            
            // Stored before the commands are created. The commands and service calls read it
            // later.
            _leistungId = leistungId;

            // Each command wraps an async method in an async lambda. Command cannot await it, so
            // the invoking UI call returns while the page push is still running.
            OpenMilestoneDetailCommand = new Command(async selectedItemId =>
            {
                await OpenMilestoneDetail(selectedItemId);
            });

            OpenFreightDocumentsCommand = new Command(async () =>
            {
                await OpenFreightDocuments();
            });

            DoOpenAgbCommand = new Command(async () =>
            {
                await DoOpenAgb();
            });

            OpenNamLasiCommand = new Command(async () =>
            {
                await OpenNamLasi();
            });

            OpenNamTrailerCheckCommand = new Command(async () =>
            {
                await OpenNamTrailerCheck();
            });

            OpenNamFreightDocumentsCommand = new Command(async () =>
            {
                await OpenNamFreightDocuments();
            });
        }

        /// <summary>
        /// Runs the loading steps in order: error texts, storyline, detail view visibility,
        /// notification titles, then the written notice. Returns the _proceed flag those steps
        /// leave behind.
        /// </summary>
        public async Task<bool> InitialiseData()
        {
            // Set before the first service call, so an error view shown by a failing GetStoryline
            // already has its texts.
            ErrorMessage1 = _translationService.Translate("daten_konnten_nicht_geladen_werden", false);
            ErrorMessage2 = _translationService.Translate("bitte_ihren_zustaendigen_transport_manager", false);
            await GetStoryline();
            // Runs after GetStoryline and overrides whatever visibility it or its error handler
            // left. For example, a failed first load leaves ContainsFatalValidationError false, so
            // the view ends up shown here.
            IsVisibleTransportDetailView = !ContainsFatalValidationError;
            // The notification titles are only needed when the fatal flag hides the detail view.
            // They are translated on each call.
            if (ContainsFatalValidationError)
            {
                NamNotificationTitle = _translationService.Translate("hinweis", false);
                NamNotificationText = _translationService.Translate("daten_koennen_konkrete_details_hinweis", false);
                NamLasiDocumentsTitle = _translationService.Translate("ladungssicherung_fotografieren", false);
                NamTrailCheckDocumentsTitle = _translationService.Translate("trailercheck", false);
            }

            // TransportFullInfo stays null when the storyline call throws before assignment or
            // returns null. GetWrittenNotice reads TransportFullInfo.LeistungsId, so it is skipped
            // and the flag from GetStoryline is returned unchanged.
            if (TransportFullInfo == null)
            {
                return _proceed;
            }
            // Runs whenever a storyline object was stored, even if a later step of GetStoryline
            // failed. Its catch sets _proceed to true.
            await GetWrittenNotice();

            return _proceed;
        }

        // ================================================================================
        // COMMANDS
        // ================================================================================

        public async Task OpenMilestoneDetail(object selectedItemId, int initMilestoneDetailTab = 0)
        {
            // Unboxing cast: the parameter must be a boxed int, otherwise it throws
            // InvalidCastException.
            var id = (int)selectedItemId;
            // Get entry from collection with id and do neccessary extensions
            var milestoneDetail = MilestoneDetailItems.FirstOrDefault(x => x.Id == id);
            // Gives the pushed milestone page a reference back to this view model through the row
            // object.
            milestoneDetail.TransportDetailViewModel = this;

            // Positional parameters: row first, starting tab second. Callers that omit the tab
            // pass 0.
            object[] parameter = { milestoneDetail, initMilestoneDetailTab };
            await App.BasePageModel.CoreMethods.PushPageModel<MilestoneDetailPageModel>(parameter);
            
            // Logged after the push returns, with the row's analytics milestone type and the
            // current PositionsNummer.
            Helpers.Analytics.LogFirebaseEventScreenViewWithPositionNumber(milestoneDetail.FirebaseMilestoneType, PositionsNummer);
        }

        private async Task OpenFreightDocuments()
        {
            // Same three positional values as OpenNamFreightDocuments: status response, service
            // id, storyline. Only the analytics source differs.
            object[] parameter = { FreightDocumentStatusResponse, _leistungId, TransportFullInfo };
            await App.BasePageModel.CoreMethods.PushPageModel<FreightDocumentsPageModel>(parameter);
            
            Helpers.Analytics.LogFirebaseEventWGSOpenDocument("document_freight", "actions_menu", TransportFullInfo.PositionsNummer);
            Helpers.Analytics.LogFirebaseEventScreenViewDocuments("report_freight_documents", "transports", TransportFullInfo.PositionsNummer);
        }

        /// <summary>
        /// Loads the terms page content and opens it in a web view, with the busy UI around the
        /// calls. Any failure goes to the shared exception handler, and FinishServiceCallUi runs in
        /// every case.
        /// </summary>
        private async Task DoOpenAgb()
        {
            try
            {
                App.BasePageModel.PrepareServiceCallUi();

                // The current-language result becomes the web view's BaseUrl, and the content
                // comes from a separate call. Both must complete before the push.
                var link = await _languageService.GetCurrentSelectedLanguage();
                var content = await _loadsOverviewService.GetAgbPageContent();
                var p1 = new WebViewContent
                {
                    Content = content,
                    BaseUrl = link
                };

                await App.BasePageModel.CoreMethods.PushPageModel<WebViewPageModel>(p1);

                // Logged only after the push returns; an exception jumps past it to the catch.
                App.Firebase.LogEvent("WGS_open_loadContract");
            }
            catch (Exception ex)
            {
                await App.BasePageModel.HandleException(ex);
            }
            finally
            {
                App.BasePageModel.FinishServiceCallUi();
            }
        }

        private async Task OpenNamLasi()
        {
            // Service id first, storyline second.
            object[] parameter = { _leistungId, TransportFullInfo };
            await App.BasePageModel.CoreMethods.PushPageModel<LasiPageModel>(parameter);
            
            Helpers.Analytics.LogFirebaseEventWGSOpenDocument("document_load_securing", "icon_panel", TransportFullInfo.PositionsNummer);
            Helpers.Analytics.LogFirebaseEventScreenViewDocuments("report_load_securing", "transports", TransportFullInfo.PositionsNummer);
        }

        private async Task OpenNamTrailerCheck()
        {
            // This command passes true as the second positional value, so TrailercheckPageModel
            // receives the fatal-error mode together with the storyline.
            var isFatalErrorMode = true;
            object[] parameter = { TransportFullInfo, isFatalErrorMode };
            await App.BasePageModel.CoreMethods.PushPageModel<TrailercheckPageModel>(parameter);
            
            Helpers.Analytics.LogFirebaseEventWGSOpenDocument("trailer_check", "icon_panel", TransportFullInfo.PositionsNummer);
            Helpers.Analytics.LogFirebaseEventScreenViewDocuments("trailer_check", "transports", TransportFullInfo.PositionsNummer);
        }

        private async Task OpenNamFreightDocuments()
        {
            object[] parameter = { FreightDocumentStatusResponse, _leistungId, TransportFullInfo };
            await App.BasePageModel.CoreMethods.PushPageModel<FreightDocumentsPageModel>(parameter);
            
            // Logged with source "icon_panel", while OpenFreightDocuments logs "actions_menu" for
            // the same page.
            Helpers.Analytics.LogFirebaseEventWGSOpenDocument("document_freight", "icon_panel", TransportFullInfo.PositionsNummer);
            Helpers.Analytics.LogFirebaseEventScreenViewDocuments("report_freight_documents", "transports", TransportFullInfo.PositionsNummer);
        }

        // ================================================================================
        // Do the service calls
        // ================================================================================

        public async Task GetStoryline()
        {
            // The order inside is needed. The freight status must be known before
            // GetNamFreightDocuments and the loop read it. The tracing flag must be set before the
            // GPS marker is placed. GPS visibility and the completed-route id must exist before
            // the row colors are computed, and _lastUnloadingId before GetMilestoneActions. The
            // busy UI starts here and ends in the finally.
            try
            {
                App.BasePageModel.PrepareServiceCallUi();

                TransportFullInfo = await _seltarelService.GetStoryline(_leistungId);
                // Stamped with the requested id. GetWrittenNotice later reads it from here. A null
                // response makes this line throw, and control goes to the outer catch.
                TransportFullInfo.LeistungsId = _leistungId;
                PositionsNummer = TransportFullInfo.PositionsNummer;
                Zugmaschine = TransportFullInfo.Zugmaschine;
                Trailer = TransportFullInfo.Trailer;
                // Setting the fatal flag also raises the freight button and edit-image visibility
                // through its setter.
                ContainsFatalValidationError = TransportFullInfo.ContainsFatalValidationError;

                if (TransportFullInfo.VoluntaryTrailercheck?.AllowedTrailerCheckTypes != null)
                {
                    // Compares each allowed type string with the name of TrailerCheckTypes.OK.
                    ShowTrailerCheckOk = TransportFullInfo.VoluntaryTrailercheck.AllowedTrailerCheckTypes.Any(x => x == TrailerCheckTypes.OK.ToString());
                }

                // Nested try: a failed status call does not abort the storyline. A fallback
                // response with status UNDEFINIERT and uploads allowed is used instead, which
                // later maps to Hidden.
                try
                {
                    FreightDocumentStatusResponse = await _seltarelService.GetFreightDocumentStatus(_leistungId);
                }
                catch (Exception)
                {
                    FreightDocumentStatusResponse = new FreightDocumentStatusResponse
                    {
                        FrachtdokumentStatus = "UNDEFINIERT",
                        FrachtdokumenteUploadErlaubt = true
                    };
                }
                finally
                {
                    // Runs after both success and fallback. For example, NEU and NEU_ORIGINAL
                    // become Loading, ABGELEHNT and ABGELEHNT_ORIGINAL become Error, ARCHIVIERT
                    // becomes Ok, and the OFFEN variants become New. NICHT_UNTERSTUETZT,
                    // UNDEFINIERT, null and unlisted texts become Hidden.
                    switch (FreightDocumentStatusResponse.FrachtdokumentStatus)
                    {
                        case "NICHT_UNTERSTUETZT":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Hidden;
                            break;
                        case "UNDEFINIERT":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Hidden;
                            break;
                        case "OFFEN":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.New;
                            break;
                        case "OFFEN_ORIGINAL":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.New;
                            break;
                        case "NEU":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Loading;
                            break;
                        case "NEU_ORIGINAL":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Loading;
                            break;
                        case "ABGELEHNT":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Error;
                            break;
                        case "ABGELEHNT_ORIGINAL":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Error;
                            break;
                        case "ARCHIVIERT":
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Ok;
                            break;
                        default:
                            FreightDocumentsStatus = Helpers.FreightDocumentsStatus.Hidden;
                            break;
                    }
                }

                // Must be set before GetImgGpsCurrentYPosition, which reads this field rather than
                // the response.
                _isTracingSignalReceived = TransportFullInfo.TracingSignalEmpfangen;

                var storyline = TransportFullInfo.TransportMeilensteine;

                // Only the first action category of each milestone is checked, and the last match
                // wins. For example, with ENTLADESTELLE milestones at Ids 4 and 6,
                // _lastUnloadingId becomes 6.
                var lastTransportMeilenstein = storyline.LastOrDefault(x => x.AktionsKategorien[0] == AktionsKategorien.ENTLADESTELLE);
                if (lastTransportMeilenstein != null)
                {
                    _lastUnloadingId = lastTransportMeilenstein.Id;
                }

                // A new list on each run, so rows from an earlier load are not kept.
                MilestoneDetailItems = new List<MilestoneDetail>();
                StorylineStartSolidColor = GetStorylineStartSolidColor(TransportFullInfo);

                // Also sets IsVisibleGpsPosition and _currentGpsPositionMilestoneId.
                // GetStorylineSolidColor2 depends on the visibility flag while the rows are built
                // below.
                var imgGpsCurrentYPosition = GetImgGpsCurrentYPosition(storyline);
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    ImgGpsPositionLayoutBounds = new Rect(22, imgGpsCurrentYPosition, 35, 35);
                }
                else
                {
                    ImgGpsPositionLayoutBounds = new Rect(23, imgGpsCurrentYPosition, 35, 35);
                }

                // Needed before the loop, because GetStorylineSolidColor1 and
                // GetStorylineSolidColor2 compare each row's Id with it.
                _completedRouteMilestoneId = GetCompletedRouteMilestoneId(storyline);

                // Display story details
                var milestoneCount = TransportFullInfo.TransportMeilensteine.Length;

                // Fills the notification panel's freight document entry only for transports with a
                // fatal validation error. It reads the freight status set above.
                if (ContainsFatalValidationError)
                    GetNamFreightDocuments();

                // Rows are built in storyline order. isLastMilestone uses storyline.Length, which
                // is the same array as TransportFullInfo.TransportMeilensteine.
                for (int i = 0; i < milestoneCount; ++i)
                {
                    var isLastMilestone = i == storyline.Length - 1;
                    bool isAvailableTimestamp = false;
                    // planzeit for transport actions, arrivaltime for remaining actions (e.g.loading, unloading, rolloff...)
                    bool isAvailableTimeRange = storyline[i].PlanZeit != null;
                    bool isAvailableClosingTimeRange = storyline[i].ClosingTime != null;
                    bool isAvailableTrailerReadyTimeRange = storyline[i].BereitstellungsZeit != null;
                    bool isAvailableArrivalTimeRange = storyline[i].GeplanteAnkunft != null;
                    string timeRange = "";
                    // Precedence is planned arrival, then plan time, closing time, then
                    // trailer-ready time. Without any of them, the translated unknown text is
                    // shown and isAvailableTimestamp marks the range as unknown.
                    if (isAvailableArrivalTimeRange)
                    {
                        timeRange = Helpers.TransportDetail.GetTimeRange(storyline[i].GeplanteAnkunft.GeplantVon, storyline[i].GeplanteAnkunft.GeplantBis);
                    }
                    else if (isAvailableTimeRange)
                    {
                        timeRange = Helpers.TransportDetail.GetTimeRange(storyline[i].PlanZeit.PlanZeitVon, storyline[i].PlanZeit.PlanZeitBis);
                    }
                    else if (isAvailableClosingTimeRange)
                    {
                        timeRange = Helpers.TransportDetail.GetTimeRange(storyline[i].ClosingTime.GeplantVon, storyline[i].ClosingTime.GeplantBis);
                    }
                    else if (isAvailableTrailerReadyTimeRange)
                    {
                        timeRange = Helpers.TransportDetail.GetTimeRange(storyline[i].BereitstellungsZeit.BereitstellungsZeitVon, storyline[i].BereitstellungsZeit.BereitstellungsZeitBis);
                    }
                    else
                    {
                        timeRange = _translationService.Translate("unbekannt", false);
                        isAvailableTimestamp = true;
                    }

                    // Because the fallback branch sets isAvailableTimestamp, this is true for
                    // every row, so TimeRangeIcon receives timeIcon each time.
                    var isAvailableTimeRangeAny = isAvailableArrivalTimeRange | isAvailableTimeRange | isAvailableClosingTimeRange | isAvailableTrailerReadyTimeRange | isAvailableTimestamp;

                    // Translates the category, picks the icon names, ETA text and trailer status,
                    // and may set ShowTransportsActionMenu as a side effect.
                    GetMilestoneDetailType(storyline[i], out var milestoneType, out var firebaseMilestoneType, out var milestoneIcon, out var timeIcon, out var isAvailableTrailerStatus, out var trailerStatus, out var trailerStatusColor, out var etaTime, out var isAvailableEtaTimeRange, out var isUnknownEtaTimeColor, isLastMilestone);

                    // The ETA color and IsVisibleMilestoneMetaSubmit both depend on
                    // isAvailableEtaTimeRange. GetMilestoneDetailType sets it only when
                    // Eta.Details exists, so storyline[i].Eta.Details is read only when present.
                    // Company falls back to DepotName when Unternehmen is null, address parts use
                    // null-conditional access, and only the last row shows the order conditions.
                    var milestone = new MilestoneDetail
                    {
                        Id = storyline[i].Id,
                        TransportId = TransportFullInfo.TransportId,
                        LeistungId = _leistungId,
                        MilestoneId = storyline[i].TransportMeilensteinId.ToString(),
                        Type = milestoneType,
                        FirebaseMilestoneType = firebaseMilestoneType,
                        ActionCategory = storyline[i].AktionsKategorien[0],
                        Status = storyline[i].Status,
                        Icon = milestoneIcon,
                        IsAvailablePlannedTimeRange = isAvailableTimeRange,
                        IsAvailableClosingTimeRange = isAvailableClosingTimeRange,
                        IsAvailableTrailerReadyTimeRange = isAvailableTrailerReadyTimeRange,
                        IsAvailableTimeRange = isAvailableTimeRangeAny,
                        TimeRangeIcon = isAvailableTimeRangeAny ? timeIcon : "",
                        TimeRange = timeRange,
                        IsUnknownTimeRange = isAvailableTimestamp,
                        IsAvailableEtaTimeRange = isAvailableEtaTimeRange,
                        EtaTimeRange = etaTime,
                        EtaDetails = storyline[i].Eta?.Details,
                        EtaTimeRangeColor = isAvailableEtaTimeRange ? 
                            GetEtaTimeColor(storyline[i].Eta) : Helpers.Colors.GrayText,
                        IsUnknownEtaTimeRange = isUnknownEtaTimeColor,
                        IsVisibleMilestoneMetaSubmit = isAvailableEtaTimeRange && 
                                                       storyline[i].Eta.Details.MetaEingabeErlaubt,
                        IsAvailableTrailerStatus = isAvailableTrailerStatus,
                        TrailerStatus = trailerStatus,
                        TrailerStatusColor = trailerStatusColor,
                        AddressId = storyline[i].Adresse?.Id.ToString(),
                        Zeitzone = storyline[i].Zeitzone,
                        Company = storyline[i].Unternehmen != null ? 
                            storyline[i].Unternehmen.Name : storyline[i].DepotName,
                        CityAddress = $"{storyline[i].Adresse?.LaenderCode} {storyline[i].Adresse?.Plz} {storyline[i].Adresse?.Ort}",
                        StreetAddress = $"{storyline[i].Adresse?.Strasse} {storyline[i].Adresse?.Hausnummer}",
                        Coordinates = $"{storyline[i].Adresse?.Coordinate?.Latitude}, {storyline[i].Adresse?.Coordinate?.Longitude}",
                        Latitude = storyline[i].Adresse?.Coordinate?.Latitude,
                        Longitude = storyline[i].Adresse?.Coordinate?.Longitude,
                        StorylineSolidColor1 = GetStorylineSolidColor1(storyline[i].Id),
                        StorylineSolidColor2 = GetStorylineSolidColor2(storyline[i].Id),
                        IsVisibleStoryline = !isLastMilestone,
                        // Each row's divider follows the one under the header.
                        IsVisibleDivider = IsVisibleBoxView1,
                        MilestoneActions = new List<MilestoneAction>(),
                        LasiMerkmalIds = storyline[i].LoadSecurity?.LasiMerkmale?.Select(x => x).ToArray(),
                        CustomerOrderIds = storyline[i].Aktionen.Where(x => !string.IsNullOrWhiteSpace(x.KundenauftragsId) && x.KundenauftragsMeilensteinIds.Any()).Select(x => new CustomerOrderIds(x.KundenauftragsId, x.KundenauftragsMeilensteinIds)).ToArray(),
                        NoteLabelText = _translationService.Translate("hinweis", false),
                        YouCanFindOurTransportOrderConditionsHereLabelText = _translationService.Translate("transportauftragsbedingungen_abweichungen_auftrag_anzeige_ap", false),
                        TransportOrderConditionsLabelText = _translationService.Translate("transportauftragsbedingungen_app", false),
                        IsVisibleTransportOrderConditions = i == milestoneCount - 1
                    };

                    // Computed after construction because it reads the row's own ETA fields.
                    milestone.IsVisibleMilestoneMetaReset = IsVisibleMilestoneMetaReset(milestone);

                    // Any load security entry makes the row offer load security. Only a required
                    // one can get the uploaded-documents status or turn on the notification
                    // panel's load security entry.
                    if (storyline[i].LoadSecurity != null)
                    {
                        milestone.IsLasiAvailable = true;
                        if (storyline[i].LoadSecurity.Required)
                        {
                            // A required check with documents already sent is recorded as
                            // OpenAndFreightDocumentsUploaded. GetMilestoneActions then shows it
                            // as not done but not mandatory.
                            if (HasUploadedFreightDocuments)
                            {
                                milestone.LoadSecurityStatus = LoadSecurityStatus.OpenAndFreightDocumentsUploaded;
                            }
                            if (ContainsFatalValidationError)
                            {
                                IsVisibleNamLasiDocuments = true;
                            }
                        }
                    }

                    if (milestone.IsLasiAvailable)
                    {
                        // Submitted means no longer required and carrying a non-default timestamp.
                        // For example, Required false with a default Timestamp counts as not
                        // submitted.
                        milestone.IsLasiSubmited = storyline[i].LoadSecurity.Required == false && storyline[i].LoadSecurity.Timestamp != default;
                        if (milestone.IsLasiSubmited)
                        {
                            milestone.LasiTimestamp = storyline[i].LoadSecurity.Timestamp;
                        }
                    }

                    if (storyline[i].TrailerCheck != null)
                    {
                        // Recorded check data turns off IsVisibleTrailerCheckOk on the row,
                        // whether or not the check is required.
                        if (storyline[i].TrailerCheck.Data != null)
                        {
                            milestone.IsVisibleTrailerCheckOk = false;
                        }

                        if (storyline[i].TrailerCheck.Required)
                        {
                            // Required checks compare the plan start of the first milestone with
                            // tomorrow at midnight. If today is day D, a plan date of D+1 or later
                            // counts as future and the check is not yet mandatory. A date of D or
                            // earlier, or no plan time, falls through to the uploaded-documents
                            // test.
                            var firstTransportMilestone = storyline[0];
                            var currentDate = DateTime.Now.AddDays(1).Date;
                            DateTime? planDate = firstTransportMilestone.PlanZeit?.PlanZeitVon.Date;

                            if (planDate != null && planDate >= currentDate)
                            {
                                milestone.TrailerCheckStatus = TrailerCheckStatus.OpenAndFirstMilestonePlannedDateInFuture;
                            }
                            else if (HasUploadedFreightDocuments)
                            {
                                milestone.TrailerCheckStatus = TrailerCheckStatus.OpenAndFreightDocumentsUploaded;
                            }
                            else
                            {
                                milestone.TrailerCheckStatus = TrailerCheckStatus.Open;
                            }

                            // With a fatal validation error, the notification panel shows the
                            // trailer check entry as soon as any milestone requires one.
                            if (ContainsFatalValidationError)
                            {
                                IsVisibleNamTrailCheckDocuments = true;
                            }
                        }
                        else if (storyline[i].TrailerCheck.Data != null)
                        {
                            // A check that is not required shows the result in its data; without
                            // data it keeps the status None.
                            if (storyline[i].TrailerCheck.Data.Type == SeltarelCheckType.Ok)
                            {
                                // Result type Ok gives Ok. Otherwise ContinueTransport decides
                                // between Damage (transport continues) and NotPossible.
                                milestone.TrailerCheckStatus = TrailerCheckStatus.Ok;
                            }
                            else
                            {
                                if (storyline[i].TrailerCheck.Data.ContinueTransport)
                                {
                                    milestone.TrailerCheckStatus = TrailerCheckStatus.Damage;
                                }
                                else
                                {
                                    milestone.TrailerCheckStatus = TrailerCheckStatus.NotPossible;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No trailer check entry at all gives status None. GetMilestoneActions has
                        // no case for None, so no trailer check action is added.
                        milestone.TrailerCheckStatus = TrailerCheckStatus.None;
                    }

                    // The row is added to the list first and then filled with actions. The list
                    // holds the same object, so the changes below show up in it.
                    MilestoneDetailItems.Add(milestone);
                    // Reads TrailerCheckStatus, LoadSecurityStatus, IsLasiAvailable and
                    // IsLasiSubmited set just above, so those assignments must stay before this
                    // call.
                    GetMilestoneActions(storyline, i, milestone);

                    // Runs after GetMilestoneActions, which writes MandatoryActionIcon several
                    // times. Any open mandatory flag forces status_not_done. For example,
                    // ARCHIVIERT freight documents write status_done, but a departure without
                    // timestamp sets IsMandatoryActionDeparture, so the row ends with
                    // status_not_done.
                    if (milestone.IsMandatoryActionTrailerCheck ||
                        milestone.IsMandatoryActionFreightDocuments ||
                        milestone.IsMandatoryActionLoadSecurity ||
                        milestone.IsMandatoryActionArrival ||
                        milestone.IsMandatoryActionDeparture)
                    {
                        milestone.MandatoryActionIcon = "status_not_done";
                    }

                    // Runs last, so the reordering sees the trailer check and every action entry.
                    SortMilestoneActions(milestone);
                }

                // Reached only if every step above completed without an exception.
                _proceed = true;
            }
            catch (Exception ex)
            {
                // Hidden before the handler runs, and the handler may show it again. _proceed is
                // set to false after the handler, replacing the value the handler chose.
                IsVisibleTransportDetailView = false;
                await HandleTransportDetailError(ex);
                _proceed = false;
            }
            finally
            {
                // Ends the busy UI on both success and failure.
                App.BasePageModel.FinishServiceCallUi();
            }
        }

        /// <summary>
        /// True only when the submit option is visible, the ETA type is META, and MinEta or MaxEta
        /// differs from its default. EtaDetails is not null here, because a visible submit option
        /// requires Eta.Details to exist.
        /// </summary>
        private bool IsVisibleMilestoneMetaReset(MilestoneDetail milestoneDetail)
        {
            if (milestoneDetail.IsVisibleMilestoneMetaSubmit
                && milestoneDetail.EtaDetails.EtaType == EtaType.META
                && (milestoneDetail.EtaDetails.MinEta != default || 
                    milestoneDetail.EtaDetails.MaxEta != default))
            {
                return true;
            }

            return false;
        }

        private SolidColorBrush GetStorylineStartSolidColor(TransportOrderResponse response)
        {
            // Another calculation needed because first "TransportMeilensteine" action is not in sequence
            bool isStartingMilestoneAvailable = false;
            
            // A received tracing signal gives the primary color without looking at the milestones.
            // Without a signal, the divider color needs every milestone to be OFFEN; an empty
            // array also qualifies, since All is true for no elements.
            if (!response.TracingSignalEmpfangen)
            {
                isStartingMilestoneAvailable = response.TransportMeilensteine.All(x => x.Status == Status.OFFEN);
            }

            if (isStartingMilestoneAvailable)
            {
                return new SolidColorBrush(Helpers.Colors.Divider);
            }
            else
            {
                return new SolidColorBrush(Helpers.Colors.Primary);
            }
        }

        /// <summary>
        /// Returns the marker's y offset and sets its visibility. Every path that returns 0 also
        /// leaves IsVisibleGpsPosition false, because the flag is reset here first.
        /// </summary>
        private double GetImgGpsCurrentYPosition(TransportMeilensteine[] milestones)
        {
            var yPosition = 0.0;
            IsVisibleGpsPosition = false;
            
            if (milestones.Length == 0)
            {
                return yPosition;
            }

            // If any of the milestones are InProgress or TrailerWaitingForPickup or if last milestone is Completed
            var isNotAvailableGpsPosition = milestones
                .Where(x => x.Status == Status.IN_BEARBEITUNG || x.Status == Status.TRUCKER_WARTET_AUF_TRAILER)
                .Any();
            // Also hides the marker once the last milestone is ERLEDIGT.
            var isStarted = milestones[milestones.Length - 1].Status == Status.ERLEDIGT;
            
            if (isNotAvailableGpsPosition || isStarted)
            {
                yPosition = 0.0;
                IsVisibleGpsPosition = false;
                return yPosition;
            }

            // IsReadyForPickup
            var readyForPickup = milestones.FirstOrDefault(x => x.Status == Status.TRAILER_WARTET_AUF_PICKUP);
            // A trailer waiting for pickup takes precedence over the tracing signal. The marker
            // row is Id minus one: for Id 3 the position is 2 and y = 14.5 + 2 × 150 + 2 = 316.5.
            if (readyForPickup != null)
            {
                _currentGpsPositionMilestoneId = readyForPickup.Id - 1;
                var position = _currentGpsPositionMilestoneId;
                yPosition = (14.5 + position * 150) + position;
                IsVisibleGpsPosition = true;
                return yPosition;
            }

            // IsTracingSignalReceived
            var firstOrDefaultOpen = milestones.FirstOrDefault(x => x.Status == Status.OFFEN);
            // Without a tracing signal, an open milestone alone does not show the marker, and the
            // method falls through to return 0.
            if (firstOrDefaultOpen != null && _isTracingSignalReceived)
            {
                _currentGpsPositionMilestoneId = firstOrDefaultOpen.Id - 1;
                var position = _currentGpsPositionMilestoneId;
                yPosition = (14.5 + position * 150) + position;
                IsVisibleGpsPosition = true;
                return yPosition;
            }

            return yPosition;
        }

        /// <summary>
        /// Example: statuses ERLEDIGT (Id 1), ERLEDIGT (Id 2), OFFEN (Id 3), OFFEN (Id 4) return 4.
        /// A storyline whose milestones are all ERLEDIGT or TRAILER_WARTET_AUF_PICKUP returns 0.
        /// </summary>
        private int GetCompletedRouteMilestoneId(TransportMeilensteine[] milestones)
        {
            var lastTransportMeilenstein = 0;

            // Get last milestone that is in progress, waiting for a trailer, open or skipped
            var lastItem = milestones.LastOrDefault(x => x.Status == Status.IN_BEARBEITUNG || x.Status == Status.TRUCKER_WARTET_AUF_TRAILER || x.Status == Status.OFFEN || x.Status == Status.UEBERGANGEN);

            if (lastItem != null)
            {
                lastTransportMeilenstein = lastItem.Id;
            }

            return lastTransportMeilenstein;
        }

        /// <summary>
        /// Returns all display values through out parameters. Defaults are assigned first, so each
        /// out value is set on every path even when the category or status matches no case.
        /// </summary>
        private void GetMilestoneDetailType(TransportMeilensteine milestone, out string milestoneType, out string firebaseMilestoneType, out string milestoneIcon, out string timeIcon, out bool isAvailableTrailerStatus,
            out string trailerStatus, out Color trailerStatusColor, out string etaTime, out bool isAvailableEtaTimeRange, out bool isUnknownEtaTimeColor, bool isLastMilestone)
        {
            milestoneType = "";
            firebaseMilestoneType = "";
            var milestoneColor = "";
            // Template whose placeholder is replaced by the lowercased enum name. For example,
            // TimeIcon.SHIP gives "ship".
            timeIcon = "{iconname}";
            isAvailableTrailerStatus = false;
            trailerStatus = "";
            trailerStatusColor = Helpers.Colors.TextPrimary;
            etaTime = "";
            isAvailableEtaTimeRange = false;
            isUnknownEtaTimeColor = false;

            // Only the first action category decides type, icons and colors.
            var actionCategory = milestone.AktionsKategorien[0];

            switch (actionCategory)
            {
                case AktionsKategorien.ABFAHRTSHAFEN:
                    milestoneType = _translationService.Translate("abgangsterminal", false);
                    firebaseMilestoneType = FirebaseMilestoneType.terminalDeparture.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.SHIP.ToString().ToLower());
                    break;
                case AktionsKategorien.ABFAHRTSBAHNHOF:
                    milestoneType = _translationService.Translate("abgangsterminal", false);
                    firebaseMilestoneType = FirebaseMilestoneType.terminalDeparture.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.TRAIN.ToString().ToLower());
                    break;
                case AktionsKategorien.ANKUNFTSHAFEN:
                    milestoneType = _translationService.Translate("empfangsterminal", false);
                    firebaseMilestoneType = FirebaseMilestoneType.terminalArrival.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.SHIP.ToString().ToLower());
                    // Trailer status text applies only to unaccompanied arrivals at a port or
                    // station. The status switch below may clear it again.
                    isAvailableTrailerStatus = !milestone.Begleitet;
                    break;
                case AktionsKategorien.ANKUNFTSBAHNHOF:
                    milestoneType = _translationService.Translate("empfangsterminal", false);
                    firebaseMilestoneType = FirebaseMilestoneType.terminalArrival.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.TRAIN.ToString().ToLower());
                    isAvailableTrailerStatus = !milestone.Begleitet;
                    break;
                case AktionsKategorien.BELADESTELLE:
                    milestoneType = _translationService.Translate("beladestelle", false);
                    firebaseMilestoneType = FirebaseMilestoneType.loadingPoint.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    // Loading and unloading milestones turn on the actions menu for the whole
                    // screen.
                    ShowTransportsActionMenu = true;
                    break;
                case AktionsKategorien.CHECKPOINT:
                    milestoneType = _translationService.Translate("checkpoint", false);
                    firebaseMilestoneType = FirebaseMilestoneType.checkpoint.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    break;
                case AktionsKategorien.DEPOT:
                    milestoneType = _translationService.Translate("cxw_depot", false);
                    firebaseMilestoneType = FirebaseMilestoneType.depot.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    break;
                case AktionsKategorien.ENTLADESTELLE:
                    milestoneType = _translationService.Translate("entladestelle", false);
                    firebaseMilestoneType = FirebaseMilestoneType.unloadingPoint.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    ShowTransportsActionMenu = true;
                    break;
                case AktionsKategorien.MATERIALDEPOT:
                    milestoneType = _translationService.Translate("materialdepot", false);
                    firebaseMilestoneType = FirebaseMilestoneType.depot.ToString();
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    break;
                case AktionsKategorien.NEUTRALISIERUNGSSTELLE:
                    // Neutralization and customs milestones take their type from
                    // AktionsKategorieDetail and leave firebaseMilestoneType empty. A detail
                    // outside the three listed values leaves the type empty as well.
                    if (milestone.AktionsKategorieDetail == AktionsKategorieDetail.NAMENSNEUTRALISIERUNG)
                    {
                        milestoneType = _translationService.Translate("namensneutralisierung", false);
                    }
                    else if (milestone.AktionsKategorieDetail == AktionsKategorieDetail.WERTNEUTRALISIERUNG)
                    {
                        milestoneType = _translationService.Translate("wertneutralisierung", false);
                    }
                    else if (milestone.AktionsKategorieDetail == AktionsKategorieDetail.NAMENSUNDWERTNEUTRALISIERUNG)
                    {
                        milestoneType = _translationService.Translate("namens_und_wertneutralisierung", false);
                    }
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    break;
                case AktionsKategorien.VERZOLLUNGSSTELLE:
                    if (milestone.AktionsKategorieDetail == AktionsKategorieDetail.EXPORTVERZOLLUNG)
                    {
                        milestoneType = _translationService.Translate("exportverzollung", false);
                    }
                    else if (milestone.AktionsKategorieDetail == AktionsKategorieDetail.IMPORTVERZOLLUNG)
                    {
                        milestoneType = _translationService.Translate("importverzollung", false);
                    }
                    else if (milestone.AktionsKategorieDetail == AktionsKategorieDetail.TDOKUMENT)
                    {
                        milestoneType = _translationService.Translate("tdokument", false);
                    }
                    timeIcon = timeIcon.Replace("{iconname}", TimeIcon.CALENDAR_CLOCK.ToString().ToLower());
                    break;
                default:
                    break;
            }

            // Status picks the icon color suffix and the trailer status text. Completed and
            // skipped rows clear the trailer status. For example, an unaccompanied ANKUNFTSHAFEN
            // row that is IN_BEARBEITUNG gets the ready-for-pickup text and the success color.
            switch (milestone.Status)
            {
                case Status.ERLEDIGT:
                    milestoneColor = "dark_blue";
                    isAvailableTrailerStatus = false;
                    break;
                case Status.UEBERGANGEN:
                    milestoneColor = "dark_blue";
                    isAvailableTrailerStatus = false;
                    break;
                case Status.IN_BEARBEITUNG:
                    // In-progress rows get their color suffix from
                    // GetInProgressMilestoneStatusColor, which needs isLastMilestone for the depot
                    // case.
                    milestoneColor = GetInProgressMilestoneStatusColor(milestone, isLastMilestone);
                    if (isAvailableTrailerStatus)
                    {
                        trailerStatus = _translationService.Translate("abholbereit", false);
                        trailerStatusColor = Helpers.Colors.SuccessStrong;
                    }
                    break;
                case Status.TRUCKER_WARTET_AUF_TRAILER:
                    milestoneColor = "light_blue";
                    if (isAvailableTrailerStatus)
                    {
                        trailerStatus = _translationService.Translate("noch_nicht_abholbereit", false);
                        trailerStatusColor = Helpers.Colors.TextPrimary;
                    }
                    break;
                case Status.TRAILER_WARTET_AUF_PICKUP:
                    milestoneColor = "gray";
                    if (isAvailableTrailerStatus)
                    {
                        trailerStatus = _translationService.Translate("abholbereit", false);
                        trailerStatusColor = Helpers.Colors.SuccessStrong;
                    }
                    break;
                case Status.OFFEN:
                    milestoneColor = "gray";
                    // Open rows with ETA details mark the ETA as available. An empty range from
                    // GetTimeRange becomes the unknown text and sets the unknown-color flag. A
                    // non-empty range lets the ETA status replace the gray icon suffix with red or
                    // green; UNBEKANNT keeps gray.
                    if (milestone.Eta?.Details != null)
                    {
                        isAvailableEtaTimeRange = true;
                        etaTime = Helpers.TransportDetail.GetTimeRange(milestone.Eta.Details.MinEta, milestone.Eta.Details.MaxEta);

                        if (!string.IsNullOrEmpty(etaTime))
                        {
                            switch (milestone.Eta.Details.Status)
                            {
                                case EtaStatus.UNBEKANNT:
                                    milestoneColor = "gray";
                                    break;
                                case EtaStatus.VERSPAETET:
                                    milestoneColor = "red";
                                    break;
                                case EtaStatus.PUENKTLICH:
                                case EtaStatus.VERFRUEHT:
                                    milestoneColor = "green";
                                    break;
                            }
                        }
                        else
                        {
                            etaTime = _translationService.Translate("unbekannt", false);
                            isUnknownEtaTimeColor = true;
                        }
                    }
                    if (isAvailableTrailerStatus)
                    {
                        trailerStatus = _translationService.Translate("noch_nicht_abholbereit", false);
                        trailerStatusColor = Helpers.Colors.TextPrimary;
                    }
                    break;
            }

            // Combines the lowercased category and the color suffix. For example, BELADESTELLE
            // with status ERLEDIGT gives "beladestelle_dark_blue". The type text is uppercased at
            // the end.
            milestoneIcon = "{iconname}" + "_" + "{iconcolor}";
            milestoneIcon = milestoneIcon.Replace("{iconname}", actionCategory.ToString().ToLower());
            milestoneIcon = milestoneIcon.Replace("{iconcolor}", milestoneColor);
            milestoneType = milestoneType.ToUpper();
        }

        /// <summary>
        /// Builds the row's actions in order. The trailer check entry comes first by
        /// TrailerCheckStatus, then one entry per server action, with the freight document entry
        /// before the departure of the last unloading milestone and the load security entry after
        /// the first loading confirmation. It also sets the row's mandatory flags and
        /// MandatoryActionIcon.
        /// </summary>
        private void GetMilestoneActions(TransportMeilensteine[] milestones, int index, MilestoneDetail milestoneDetail)
        {
            var milestone = milestones[index];

            // Template for the trailer check entry, added only for the listed statuses. The
            // variable is reused for the per-action entries below.
            var milestoneAction = new MilestoneAction
            {
                IsTrailerCheck = true,
                Padding = new Thickness(0, 0, 0, 1),
                MilestoneDocumentDescColor = Color.FromArgb("#333333"),
            };

            // Open is the only trailer check state marked mandatory. The planned-in-future and
            // uploaded-documents states show the entry without making it mandatory, and Ok and
            // Damage mark it done.
            switch (milestoneDetail.TrailerCheckStatus)
            {
                case TrailerCheckStatus.Open:
                    milestoneDetail.IsMandatoryActionTrailerCheck = true;
                    milestoneDetail.MandatoryActionIcon = "status_not_done";
                    milestoneAction.MilestoneDocumentTitle = _translationService.Translate("trailercheck", false);
                    milestoneAction.MilestoneDocumentDesc = "";
                    milestoneAction.PrimaryIcon = "status_not_done";
                    milestoneAction.SecondaryIcon = "btn_camera";
                    milestoneAction.IsTrailerCheckOpen = true;
                    milestoneDetail.MilestoneActions.Add(milestoneAction);
                    break;
                case TrailerCheckStatus.OpenAndFirstMilestonePlannedDateInFuture:
                    milestoneDetail.IsMandatoryActionTrailerCheck = false;
                    milestoneDetail.MandatoryActionIcon = "";
                    milestoneAction.MilestoneDocumentTitle = _translationService.Translate("trailercheck", false);
                    milestoneAction.MilestoneDocumentDesc = "";
                    milestoneAction.PrimaryIcon = "";
                    milestoneAction.SecondaryIcon = "btn_camera";
                    milestoneAction.IsTrailerCheckOpen = true;
                    milestoneDetail.MilestoneActions.Add(milestoneAction);
                    break;
                case TrailerCheckStatus.OpenAndFreightDocumentsUploaded:
                    milestoneDetail.IsMandatoryActionTrailerCheck = false;
                    milestoneDetail.MandatoryActionIcon = "";
                    milestoneAction.MilestoneDocumentTitle = _translationService.Translate("trailercheck", false);
                    milestoneAction.MilestoneDocumentDesc = _translationService.Translate("nicht_durchgefuehrt", false);
                    milestoneAction.PrimaryIcon = "";
                    milestoneAction.SecondaryIcon = "";
                    milestoneAction.IsTrailerCheckOpen = false;
                    milestoneDetail.MilestoneActions.Add(milestoneAction);
                    break;
                case TrailerCheckStatus.Ok:
                    milestoneDetail.IsMandatoryActionTrailerCheck = false;
                    milestoneDetail.MandatoryActionIcon = "status_done";
                    milestoneAction.MilestoneDocumentTitle = _translationService.Translate("trailercheck", false);
                    milestoneAction.MilestoneDocumentDesc = _translationService.Translate("trailer_in_ordnung", false);
                    milestoneAction.PrimaryIcon = "status_done";
                    milestoneAction.SecondaryIcon = "";
                    milestoneAction.IsTrailerCheckOpen = false;
                    milestoneDetail.MilestoneActions.Add(milestoneAction);
                    break;
                case TrailerCheckStatus.Damage:
                    milestoneDetail.IsMandatoryActionTrailerCheck = false;
                    milestoneDetail.MandatoryActionIcon = "status_done";
                    milestoneAction.MilestoneDocumentTitle = _translationService.Translate("trailercheck", false);
                    milestoneAction.MilestoneDocumentDesc = _translationService.Translate("schaden_gemeldet", false);
                    milestoneAction.PrimaryIcon = "status_done";
                    milestoneAction.SecondaryIcon = "";
                    milestoneAction.IsTrailerCheckOpen = false;
                    milestoneDetail.MilestoneActions.Add(milestoneAction);
                    break;
                case TrailerCheckStatus.NotPossible:
                    milestoneDetail.IsMandatoryActionTrailerCheck = false;
                    milestoneDetail.MandatoryActionIcon = "";
                    milestoneAction.MilestoneDocumentTitle = _translationService.Translate("trailercheck", false);
                    milestoneAction.MilestoneDocumentDesc = _translationService.Translate("weiterfahrt_nicht_moeglich", false);
                    milestoneAction.PrimaryIcon = "status_done";
                    milestoneAction.SecondaryIcon = "";
                    milestoneAction.IsTrailerCheckOpen = false;
                    milestoneDetail.MilestoneActions.Add(milestoneAction);
                    break;
            }

            bool isLasiSubmitted = false;

            // One entry per server action, in the server's order.
            for (int i = 0; i < milestone.Aktionen.Length; i++)
            {
                var action = milestone.Aktionen[i];
                var isLastActionMilestone = i == milestone.Aktionen.Length - 1;

                // Ids start at 1 in action order. The finish text comes from GetTimeRange with a
                // default end, and is empty when there is no timestamp. On iOS the last action
                // gets 2 units of bottom padding instead of 1.
                milestoneAction = new MilestoneAction
                {
                    Id = i + 1,
                    ActionArt = action.AktionsArt,
                    IsAvailableTimestamp = action.Timestamp != default,
                    MilestoneActionFinishTimestamp = (action.Timestamp != default) ? Helpers.TransportDetail.GetTimeRange(action.Timestamp, default) : "",
                    Padding = (isLastActionMilestone && DeviceInfo.Platform == DevicePlatform.iOS) ?
                        new Thickness(0, 0, 0, 2) : new Thickness(0, 0, 0, 1),
                };

                // Matched case-insensitively through ToLower. An unlisted kind still gets an
                // entry, with only Id, timestamp and padding set.
                switch (action.AktionsArt.ToLower())
                {
                    case "eintritt":
                        // Arrival
                        milestoneAction.MilestoneActionOpenLabel = _translationService.Translate("ankunft_erfassen", false);
                        milestoneAction.MilestoneActionOpenKey = nameof(MilestoneActionEvent.record_arrival);
                        milestoneAction.MilestoneActionFinishLabel = GetArrivalLabel(milestone);

                        // An arrival without timestamp is mandatory and gets the not-done icon.
                        if (!milestoneAction.IsAvailableTimestamp)
                        {
                            milestoneDetail.IsMandatoryActionArrival = true;
                            milestoneAction.PrimaryIcon = "status_not_done";
                        }
                        break;
                    case "beladen":
                        // Loading
                        milestoneAction.MilestoneActionOpenLabel = _translationService.Translate("beladung_bestaetigen", false);
                        milestoneAction.MilestoneActionOpenKey = nameof(MilestoneActionEvent.confirm_loading);
                        milestoneAction.MilestoneActionFinishLabel = _translationService.Translate("beladung_abgeschlossen", false);
                        break;
                    case "entladen":
                        // Unloading
                        milestoneAction.MilestoneActionOpenLabel = _translationService.Translate("entladung_bestaetigen", false);
                        milestoneAction.MilestoneActionOpenKey = nameof(MilestoneActionEvent.confirm_unloading);
                        milestoneAction.MilestoneActionFinishLabel = _translationService.Translate("entladung_abgeschlossen", false);
                        break;
                    case "abfahren":
                        // Departure
                        if (milestoneDetail.Id == _lastUnloadingId)
                        {
                            // FreightDocuments under Unloading only for the last Unloading
                            var milestoneActionFreightDocuments = new MilestoneAction
                            {
                                Padding = new Thickness(0, 0, 0, 1),
                                IsFreightDocument = true,
                            };

                            // The freight document entry follows FrachtdokumentStatus. OFFEN,
                            // ABGELEHNT and their _ORIGINAL variants make it mandatory, the NEU
                            // variants show it in progress, and ARCHIVIERT shows it done.
                            // NICHT_UNTERSTUETZT, UNDEFINIERT and unlisted texts add nothing. The
                            // _ORIGINAL variants use the info icon where the plain ones use the
                            // camera; both NEU variants use info.
                            switch (FreightDocumentStatusResponse.FrachtdokumentStatus)
                            {
                                case "NICHT_UNTERSTUETZT":
                                    break;
                                case "OFFEN":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = true;
                                    milestoneDetail.MandatoryActionIcon = "status_not_done";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("fde_uebermitteln", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = "";
                                    milestoneActionFreightDocuments.PrimaryIcon = "status_not_done";
                                    milestoneActionFreightDocuments.SecondaryIcon = "btn_camera";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                                case "OFFEN_ORIGINAL":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = true;
                                    milestoneDetail.MandatoryActionIcon = "status_not_done";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("fde_uebermitteln", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = "";
                                    milestoneActionFreightDocuments.PrimaryIcon = "status_not_done";
                                    milestoneActionFreightDocuments.SecondaryIcon = "frachtdokument_info";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                                case "NEU":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = false;
                                    milestoneDetail.MandatoryActionIcon = "document_in_progress";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("frachtdokumente", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = _translationService.Translate("in_bearbeitung", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDescColor = Helpers.Colors.DocumentInProgress;
                                    milestoneActionFreightDocuments.PrimaryIcon = "document_in_progress";
                                    milestoneActionFreightDocuments.SecondaryIcon = "frachtdokument_info";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                                case "NEU_ORIGINAL":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = false;
                                    milestoneDetail.MandatoryActionIcon = "document_in_progress";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("frachtdokumente", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = _translationService.Translate("in_bearbeitung", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDescColor = Helpers.Colors.DocumentInProgress;
                                    milestoneActionFreightDocuments.PrimaryIcon = "document_in_progress";
                                    milestoneActionFreightDocuments.SecondaryIcon = "frachtdokument_info";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                                case "ABGELEHNT":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = true;
                                    milestoneDetail.MandatoryActionIcon = "status_not_done";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("frachtdokumente", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = _translationService.Translate("abgelehnt", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDescColor = Color.FromArgb("#BD362F");
                                    milestoneActionFreightDocuments.PrimaryIcon = "status_not_done";
                                    milestoneActionFreightDocuments.SecondaryIcon = "btn_camera";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                                case "ABGELEHNT_ORIGINAL":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = true;
                                    milestoneDetail.MandatoryActionIcon = "status_not_done";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("frachtdokumente", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = _translationService.Translate("abgelehnt", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDescColor = Color.FromArgb("#BD362F");
                                    milestoneActionFreightDocuments.PrimaryIcon = "status_not_done";
                                    milestoneActionFreightDocuments.SecondaryIcon = "frachtdokument_info";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                                case "ARCHIVIERT":
                                    milestoneDetail.IsMandatoryActionFreightDocuments = false;
                                    milestoneDetail.MandatoryActionIcon = "status_done";
                                    milestoneActionFreightDocuments.MilestoneDocumentTitle = _translationService.Translate("frachtdokumente", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDesc = _translationService.Translate("ok", false);
                                    milestoneActionFreightDocuments.MilestoneDocumentDescColor = Color.FromArgb("#51A351");
                                    milestoneActionFreightDocuments.PrimaryIcon = "status_done";
                                    milestoneActionFreightDocuments.SecondaryIcon = "";
                                    milestoneDetail.MilestoneActions.Add(milestoneActionFreightDocuments);
                                    break;
                            }
                        }

                        // The departure entry is added after the freight document entry, so the
                        // documents appear above it.
                        milestoneAction.MilestoneActionOpenLabel = _translationService.Translate("abfahrt_erfassen", false);
                        milestoneAction.MilestoneActionOpenKey = nameof(MilestoneActionEvent.record_departure);
                        milestoneAction.MilestoneActionFinishLabel = GetDepartureLabel(milestone);

                        // A departure without timestamp is mandatory and gets the not-done icon.
                        if (!milestoneAction.IsAvailableTimestamp)
                        {
                            milestoneAction.PrimaryIcon = "status_not_done";
                            milestoneDetail.IsMandatoryActionDeparture = true;
                        }
                        break;
                    case "trailer aufnehmen":
                        milestoneAction.MilestoneActionOpenLabel = _translationService.Translate("traileraufnahme_bestaetigen", false);
                        milestoneAction.MilestoneActionOpenKey = nameof(MilestoneActionEvent.confirm_trailer_pickup);
                        milestoneAction.MilestoneActionFinishLabel = _translationService.Translate("trailer_aufgenommen", false);
                        break;
                    case "trailer abgeben":
                        milestoneAction.MilestoneActionOpenLabel = _translationService.Translate("trailerabgabe_bestaetigen", false);
                        milestoneAction.MilestoneActionOpenKey = nameof(MilestoneActionEvent.confirm_trailer_delivery);
                        milestoneAction.MilestoneActionFinishLabel = _translationService.Translate("trailer_abgegeben", false);
                        break;
                    case "rolloff":
                        milestoneAction.MilestoneActionFinishLabel = _translationService.Translate("rolloff", false);
                        break;
                }

                // Added even when the switch matched nothing, so every server action has an entry.
                milestoneDetail.MilestoneActions.Add(milestoneAction);

                //LASI - this section is for Lasi action. Lasi action should be only one in BELADESTELLE milestones
                if (milestoneAction.MilestoneActionOpenKey == nameof(MilestoneActionEvent.confirm_loading) && milestoneDetail.IsLasiAvailable)
                {
                    // Added right after the loading confirmation, only for rows with load security
                    // data. isLasiSubmitted limits it to one entry per row, even when several
                    // loading actions exist.
                    var milestoneActionLoadSecurity = new MilestoneAction
                    {
                        Padding = new Thickness(0, 0, 0, 1),
                        IsLasi = true,
                        IsLasiSubmited = milestoneDetail.IsLasiSubmited,
                        LasiTimestamp = milestoneDetail.LasiTimestamp
                    };

                    if (!isLasiSubmitted)
                    {
                        if (milestoneDetail.IsLasiSubmited)
                        {
                            // Submitted load security is done and shows its time instead of a
                            // description.
                            milestoneDetail.IsMandatoryActionLoadSecurity = false;
                            milestoneDetail.MandatoryActionIcon = "status_done";
                            milestoneActionLoadSecurity.MilestoneDocumentTitle = _translationService.Translate("ladungssicherung_dokumentiert", false);
                            // Shows the submission time as day.month. hour:minute, formatted with
                            // the invariant culture.
                            milestoneActionLoadSecurity.MilestoneDocumentDesc = milestoneDetail.LasiTimestamp.ToString("dd.MM. HH:mm", CultureInfo.InvariantCulture);
                            milestoneActionLoadSecurity.PrimaryIcon = "status_done";
                            milestoneActionLoadSecurity.SecondaryIcon = "";
                        }
                        else
                        {
                            // Same future-plan rule as the trailer check: a first plan date on or
                            // after tomorrow makes the photo optional and shows only the camera.
                            var firstTransportMilestone = milestones[0];
                            var currentDate = DateTime.Now.AddDays(1).Date;
                            DateTime? planDate = firstTransportMilestone.PlanZeit?.PlanZeitVon.Date;

                            if (planDate != null && planDate >= currentDate)
                            {
                                milestoneDetail.IsMandatoryActionLoadSecurity = false;
                                milestoneDetail.MandatoryActionIcon = "";
                                milestoneActionLoadSecurity.MilestoneDocumentTitle = _translationService.Translate("ladungssicherung_fotografieren", false);
                                milestoneActionLoadSecurity.MilestoneDocumentDesc = "";
                                milestoneActionLoadSecurity.PrimaryIcon = "";
                                milestoneActionLoadSecurity.SecondaryIcon = "btn_camera";
                            }
                            else
                            {
                                // With documents already sent, the step shows the not-done text
                                // but is no longer mandatory. Otherwise it is mandatory with the
                                // camera icon.
                                if (milestoneDetail.LoadSecurityStatus == LoadSecurityStatus.OpenAndFreightDocumentsUploaded)
                                {
                                    milestoneDetail.IsMandatoryActionLoadSecurity = false;
                                    milestoneDetail.MandatoryActionIcon = "";
                                    milestoneActionLoadSecurity.MilestoneDocumentTitle = _translationService.Translate("ladungssicherung_fotografieren", false);
                                    milestoneActionLoadSecurity.MilestoneDocumentDesc = _translationService.Translate("nicht_durchgefuehrt", false);
                                    milestoneActionLoadSecurity.PrimaryIcon = "";
                                    milestoneActionLoadSecurity.SecondaryIcon = "";
                                }
                                else
                                {
                                    milestoneDetail.IsMandatoryActionLoadSecurity = true;
                                    milestoneDetail.MandatoryActionIcon = "status_not_done";
                                    milestoneActionLoadSecurity.MilestoneDocumentTitle = _translationService.Translate("ladungssicherung_fotografieren", false);
                                    milestoneActionLoadSecurity.MilestoneDocumentDesc = "";
                                    milestoneActionLoadSecurity.PrimaryIcon = "status_not_done";
                                    milestoneActionLoadSecurity.SecondaryIcon = "btn_camera";
                                }
                            }
                        }

                        milestoneDetail.MilestoneActions.Add(milestoneActionLoadSecurity);
                        isLasiSubmitted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Accompanied rail categories get the rail label and accompanied port categories the ferry
        /// label. Every other milestone gets the plain arrival label.
        /// </summary>
        private string GetArrivalLabel(TransportMeilensteine milestone)
        {
            string arrivalLabel;
            var actionCategory = milestone.AktionsKategorien[0];

            if (milestone.Begleitet && (actionCategory == AktionsKategorien.ABFAHRTSBAHNHOF || actionCategory == AktionsKategorien.ANKUNFTSBAHNHOF))
            {
                arrivalLabel = _translationService.Translate("ankunft_bahn", false);
            }
            else if (milestone.Begleitet && (actionCategory == AktionsKategorien.ABFAHRTSHAFEN || actionCategory == AktionsKategorien.ANKUNFTSHAFEN))
            {
                arrivalLabel = _translationService.Translate("ankunft_faehre", false);
            }
            else
            {
                arrivalLabel = _translationService.Translate("ankunft", false);
            }

            return arrivalLabel;
        }

        /// <summary>
        /// Same rule as GetArrivalLabel, for departures.
        /// </summary>
        private string GetDepartureLabel(TransportMeilensteine milestone)
        {
            string departureLabel;
            var actionCategory = milestone.AktionsKategorien[0];

            if (milestone.Begleitet && (actionCategory == AktionsKategorien.ABFAHRTSBAHNHOF || actionCategory == AktionsKategorien.ANKUNFTSBAHNHOF))
            {
                departureLabel = _translationService.Translate("abfahrt_bahn", false);
            }
            else if (milestone.Begleitet && (actionCategory == AktionsKategorien.ABFAHRTSHAFEN || actionCategory == AktionsKategorien.ANKUNFTSHAFEN))
            {
                departureLabel = _translationService.Translate("abfahrt_faehre", false);
            }
            else
            {
                departureLabel = _translationService.Translate("abfahrt", false);
            }

            return departureLabel;
        }

        /// <summary>
        /// Color suffix for IN_BEARBEITUNG rows. Unaccompanied departure terminals and a DEPOT that
        /// is the last milestone use "dark_blue"; everything else uses "light_blue".
        /// </summary>
        private string GetInProgressMilestoneStatusColor(TransportMeilensteine milestone, bool isLast)
        {
            var actionCategory = milestone.AktionsKategorien[0];

            if (!milestone.Begleitet && (actionCategory == AktionsKategorien.ABFAHRTSHAFEN || actionCategory == AktionsKategorien.ABFAHRTSBAHNHOF))
            {
                return "dark_blue";
            }
            if (actionCategory == AktionsKategorien.DEPOT && isLast)
            {
                return "dark_blue";
            }

            return "light_blue";
        }

        private Color GetEtaTimeColor(Eta eta)
        {
            // A null ETA or null details, UNBEKANNT and unlisted statuses keep GrayText.
            Color color = Helpers.Colors.GrayText;
            switch (eta?.Details?.Status)
            {
                case EtaStatus.UNBEKANNT:
                    color = Helpers.Colors.GrayText;
                    break;
                case EtaStatus.VERSPAETET:
                    color = Helpers.Colors.ErrorStrong;
                    break;
                case EtaStatus.PUENKTLICH:
                case EtaStatus.VERFRUEHT:
                    color = Helpers.Colors.SuccessStrong;
                    break;
            }
            return color;
        }

        private SolidColorBrush GetStorylineSolidColor1(int milestoneId)
        {
            // Upper segment: primary up to and including the completed-route id. For example, with
            // _completedRouteMilestoneId 4, Ids 1 to 4 are primary and Id 5 is divider.
            if (milestoneId <= _completedRouteMilestoneId)
            {
                return new SolidColorBrush(Helpers.Colors.Primary);
            }

            return new SolidColorBrush(Helpers.Colors.Divider);
        }

        private SolidColorBrush GetStorylineSolidColor2(int milestoneId)
        {
            SolidColorBrush solidColor = new SolidColorBrush(Helpers.Colors.Divider);
            // Lower segment: primary below the completed-route id. At that id it is primary only
            // while the GPS marker is visible. For example, with id 4: Id 3 is primary, Id 4
            // depends on IsVisibleGpsPosition, and Id 5 is divider.
            if (milestoneId < _completedRouteMilestoneId)
            {
                solidColor = new SolidColorBrush(Helpers.Colors.Primary);
            }
            else if (milestoneId == _completedRouteMilestoneId)
            {
                if (IsVisibleGpsPosition)
                {
                    solidColor = new SolidColorBrush(Helpers.Colors.Primary);
                }
                else
                {
                    solidColor = new SolidColorBrush(Helpers.Colors.Divider);
                }
            }
            return solidColor;
        }

        private void SortMilestoneActions(MilestoneDetail milestoneDetail)
        {
            // When a trailer check entry exists, the list is rebuilt so that entry sits directly
            // before the "trailer aufnehmen" action. The other actions keep their relative order.
            var isTrailerCheckAvailable = milestoneDetail.MilestoneActions.FirstOrDefault(x => x.IsTrailerCheck) != null;
            if (isTrailerCheckAvailable)
            {
                List<MilestoneAction> resortedMilestoneActions = new List<MilestoneAction>();
                MilestoneAction trailerCheck = null;
                MilestoneAction trailerPickupCheck = null;

                foreach (var milestoneAction in milestoneDetail.MilestoneActions)
                {
                    if (milestoneAction.IsTrailerCheck)
                    {
                        trailerCheck = milestoneAction;
                    }
                    else if (milestoneAction.ActionArt?.ToLower() == "trailer aufnehmen")
                    {
                        trailerPickupCheck = milestoneAction;

                        resortedMilestoneActions.Add(trailerCheck);
                        resortedMilestoneActions.Add(trailerPickupCheck);
                    }
                    else
                    {
                        resortedMilestoneActions.Add(milestoneAction);
                    }
                }

                // Replaces the row's list with the rebuilt one. The row is already in
                // MilestoneDetailItems, and the list change reaches it through that shared object.
                milestoneDetail.MilestoneActions = resortedMilestoneActions;
            }
        }

        private async Task HandleTransportDetailError(Exception e)
        {
            // Sets IsVisibleError, _proceed and the view visibility by exception type.
            // ApiException is handled by status code, WebException and HttpRequestException by the
            // proxy helpers' 407 result, and anything else by the base handler.
            IsVisibleError = false;

            if (e is ApiException apiException)
            {
                var statusCode = (int)apiException.StatusCode;

                // Checked before the status code. When it applies, the login popup is pushed and
                // _proceed becomes false.
                if (BonusProgramHelpers.IsProxyAuthenticationRequired(apiException))
                {
                    // push popup here
                    var parameterPopUp = new ConfigurePopup()
                    {
                        Title = _translationService.Translate("hinweis", false),
                        Content = _translationService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = _translationService.Translate("abbrechen", false),
                        OkText = _translationService.Translate("zum_login", false)
                    };
                    await App.BasePageModel.CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(parameterPopUp, true);

                    _proceed = false;
                }
                else if (statusCode == 401 || statusCode == 403) // Unauthorized
                {
                    // 401 and 403 log out the whole session and still leave _proceed true.
                    await App.BasePageModel.LogoutAll2();
                    _proceed = true;
                }
                else
                {
                    // 400 and 500 go to the base exception handler. Any other status shows this
                    // view's own error texts through IsVisibleError.
                    if (statusCode == 400 || statusCode == 500)
                    {
                        await App.BasePageModel.HandleException(e);
                        _proceed = true;
                    }
                    else
                    {
                        IsVisibleError = true;
                        _proceed = true;
                    }
                }

                // Shown again for every ApiException, after any popup or logout.
                IsVisibleTransportDetailView = true;
            }
            else if (e is WebException webException)
            {
                // A 407 from the Android helper first ends a guest session, then pushes the login
                // popup. Other web errors only show the view again.
                if (BonusProgramHelpers.GetAndroidProxyAuthenticationRequired(webException) == 407)
                {
                    if (App.IsGuestLoginSession)
                    {
                        await GuestSession.Logout();
                    }

                    // push popup here
                    var parameterPopUp = new ConfigurePopup()
                    {
                        Title = _translationService.Translate("hinweis", false),
                        Content = _translationService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = _translationService.Translate("abbrechen", false),
                        OkText = _translationService.Translate("zum_login", false)
                    };
                    await App.BasePageModel.CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(parameterPopUp, true);
                }

                IsVisibleTransportDetailView = true;
            }
            else if (e is HttpRequestException httpRequestException)
            {
                // A 407 from the iOS helper pushes the login popup, and other HTTP request errors
                // go to the base handler. This branch leaves _proceed and the view visibility as
                // they were.
                if (BonusProgramHelpers.GetIOSProxyAuthenticationRequired(httpRequestException) == 407)
                {
                    // push popup here
                    var parameterPopUp = new ConfigurePopup()
                    {
                        Title = _translationService.Translate("hinweis", false),
                        Content = _translationService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = _translationService.Translate("abbrechen", false),
                        OkText = _translationService.Translate("zum_login", false)
                    };
                    await App.BasePageModel.CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(parameterPopUp, true);
                }
                else
                {
                    await App.BasePageModel.HandleException(e);
                }
            }
            else
            {
                // Any other exception type goes to the base handler and sets _proceed to true.
                await App.BasePageModel.HandleException(e);
                _proceed = true;
            }
        }

        private void GetNamFreightDocuments()
        {
            // Same status rules as the milestone rows' freight entry, written to the notification
            // panel properties. An unlisted status leaves every panel property as it was.
            switch (FreightDocumentStatusResponse.FrachtdokumentStatus)
            {
                case "NICHT_UNTERSTUETZT":
                case "UNDEFINIERT":
                    IsVisibleNamFreightDocuments = false;
                    break;
                case "OFFEN":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("fde_uebermitteln", false);
                    // The empty description makes IsVisibleNamFreightDocumentsDesc false and
                    // switches the title color through the Desc setter.
                    NamFreightDocumentsDesc = "";
                    NamFreightDocumentsPrimaryIcon = "status_not_done";
                    NamFreightDocumentsSecondaryIcon = "btn_camera";
                    break;
                case "OFFEN_ORIGINAL":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("fde_uebermitteln", false);
                    NamFreightDocumentsDesc = "";
                    NamFreightDocumentsPrimaryIcon = "status_not_done";
                    NamFreightDocumentsSecondaryIcon = "frachtdokument_info";
                    break;
                case "NEU":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("frachtdokumente", false);
                    NamFreightDocumentsDesc = _translationService.Translate("in_bearbeitung", false);
                    NamFreightDocumentsDescColor = Color.FromArgb("#4699CE");
                    NamFreightDocumentsPrimaryIcon = "document_in_progress";
                    NamFreightDocumentsSecondaryIcon = "frachtdokument_info";
                    break;
                case "NEU_ORIGINAL":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("frachtdokumente", false);
                    NamFreightDocumentsDesc = _translationService.Translate("in_bearbeitung", false);
                    NamFreightDocumentsDescColor = Color.FromArgb("#4699CE");
                    NamFreightDocumentsPrimaryIcon = "document_in_progress";
                    NamFreightDocumentsSecondaryIcon = "frachtdokument_info";
                    break;
                case "ABGELEHNT":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("frachtdokumente", false);
                    NamFreightDocumentsDesc = _translationService.Translate("abgelehnt", false);
                    NamFreightDocumentsDescColor = Color.FromArgb("#BD362F");
                    NamFreightDocumentsPrimaryIcon = "status_not_done";
                    NamFreightDocumentsSecondaryIcon = "btn_camera";
                    break;
                case "ABGELEHNT_ORIGINAL":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("frachtdokumente", false);
                    NamFreightDocumentsDesc = _translationService.Translate("abgelehnt", false);
                    NamFreightDocumentsDescColor = Color.FromArgb("#BD362F");
                    NamFreightDocumentsPrimaryIcon = "status_not_done";
                    NamFreightDocumentsSecondaryIcon = "frachtdokument_info";
                    break;
                case "ARCHIVIERT":
                    IsVisibleNamFreightDocuments = true;
                    NamFreightDocumentsTitle = _translationService.Translate("frachtdokumente", false);
                    NamFreightDocumentsDesc = _translationService.Translate("ok", false);
                    NamFreightDocumentsDescColor = Color.FromArgb("#51A351");
                    NamFreightDocumentsPrimaryIcon = "status_done";
                    NamFreightDocumentsSecondaryIcon = "";
                    break;
            }
        }


        public async Task GetWrittenNotice()
        {
            try
            {
                // Uses the id stamped on TransportFullInfo, so it must run after a storyline was
                // stored.
                LeistungsNoticeResponse = await _transportsOverviewService.GetWrittenNotice(TransportFullInfo.LeistungsId);

                if (LeistungsNoticeResponse != null)
                {
                    // The returned object is stamped with the service id. A null response stays
                    // null.
                    LeistungsNoticeResponse.LeistungId = TransportFullInfo.LeistungsId;
                }
            }
            catch (Exception e)
            {
                // Failures go through HandleTransportDetailError, then _proceed is set to true, so
                // InitialiseData returns true after a failed notice call.
                IsVisibleTransportDetailView = true;
                await HandleTransportDetailError(e);
                _proceed = true;
            }
            finally
            {
                // Ends the busy UI whether or not the call failed.
                App.BasePageModel.FinishServiceCallUi();
            }
        }

        public async Task HandleMilestoneDetailError(Exception e)
        {
            // Public handler with the same branches as HandleTransportDetailError, except that it
            // does not touch IsVisibleError and passes other ApiExceptions to
            // HandleServiceExceptions.
            if (e is ApiException apiException)
            {
                var statusCode = (int)apiException.StatusCode;

                if (BonusProgramHelpers.IsProxyAuthenticationRequired(apiException))
                {
                    // push popup here
                    var parameterPopUp = new ConfigurePopup()
                    {
                        Title = _translationService.Translate("hinweis", false),
                        Content = _translationService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = _translationService.Translate("abbrechen", false),
                        OkText = _translationService.Translate("zum_login", false)
                    };
                    await App.BasePageModel.CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(parameterPopUp, true);

                    _proceed = false;
                }
                else if (statusCode == 401 || statusCode == 403) // Unauthorized
                {
                    await App.BasePageModel.LogoutAll2();
                    _proceed = true;
                }
                else
                {
                    // Refit deserializes the error body. When that yields null, nothing is shown
                    // and _proceed keeps its value.
                    var resp = await apiException.GetContentAsAsync<ErrorResponse>();

                    if (resp != null)
                    {
                        await App.BasePageModel.HandleServiceExceptions(resp);
                        _proceed = true;
                    }
                }

                IsVisibleTransportDetailView = true;
            }
            else if (e is WebException webException)
            {
                // A 407 from the Android helper ends a guest session before the login popup, as in
                // HandleTransportDetailError.
                if (BonusProgramHelpers.GetAndroidProxyAuthenticationRequired(webException) == 407)
                {
                    if (App.IsGuestLoginSession)
                    {
                        await GuestSession.Logout();
                    }

                    // push popup here
                    var parameterPopUp = new ConfigurePopup()
                    {
                        Title = _translationService.Translate("hinweis", false),
                        Content = _translationService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = _translationService.Translate("abbrechen", false),
                        OkText = _translationService.Translate("zum_login", false)
                    };
                    await App.BasePageModel.CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(parameterPopUp, true);
                }

                IsVisibleTransportDetailView = true;
            }
            else if (e is HttpRequestException httpRequestException)
            {
                // Only the 407 case acts here. Other HTTP request errors are not passed to the
                // base handler.
                if (BonusProgramHelpers.GetIOSProxyAuthenticationRequired(httpRequestException) == 407)
                {
                    // push popup here
                    var parameterPopUp = new ConfigurePopup()
                    {
                        Title = _translationService.Translate("hinweis", false),
                        Content = _translationService.Translate("funktion_nutzen_koennen_loggen_erneut", false),
                        CancelText = _translationService.Translate("abbrechen", false),
                        OkText = _translationService.Translate("zum_login", false)
                    };
                    await App.BasePageModel.CoreMethods.PushPageModel<TransportDetailPopUpPageModel>(parameterPopUp, true);
                }
            }
            else
            {
                // Any other exception type goes to the base handler and sets _proceed to true.
                await App.BasePageModel.HandleException(e);
                _proceed = true;
            }
        }
    }
}
