/*
 * Backs a MAUI detail page for one storyline milestone of a transport. Init copies display state
 * out of a MilestoneDetail. Then, depending on the milestone's action category, it fetches
 * terminal bookings, loading times, customer orders and their Lasi files through the injected
 * services. Time-picking commands open DateTimePickerPopUpPageModel, and the picked value returns
 * through ReverseInit. ReverseInit posts an action or puts meta, depending on which opener last
 * set _transportDetailEndpoint, and InitMilestoneDetail then reloads the storyline and runs Init
 * again on the refreshed item. Every command handler except CloseGuestSession shares the _isBusy
 * flag, so a tap while another handler runs is dropped, and the Get helpers turn service failures
 * into a HandleMilestoneDetailError call plus a null result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Documents;
using GalroVex.Mobile.App.PageModels.TransportDetail.DateTimePicker;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.CustomerOrder;
using GalroVex.Shared.Models.LasiAdmin;
using GalroVex.Shared.Models.LoadingTimes;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.TransportPlan;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
    /// <summary>
    /// Page model whose bindable state is refilled by Init each time it runs, first from the
    /// caller's data and again after every submit. Most members below are copies of MilestoneDetail
    /// values or translated captions for the views.
    /// </summary>
    public class MilestoneDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Collaborators injected through the constructor. The Seltarel service receives milestone
        /// submits. The settings repository supplies the support-user check. The other services
        /// feed the lookups made in Init, ChangeOrder and OpenFile.
        /// </summary>
        private readonly ISeltarelService _seltarelService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ILoadingTimesService _loadingTimesService;
        private readonly ITransportPlanService _transportPlanService;
        private readonly ICustomerOrderService _customerOrderService;
        private readonly ILasiAdminService _lasiAdminService;
        /// <summary>
        /// Storyline item id, kept so InitMilestoneDetail can find the same milestone again in the
        /// reloaded storyline.
        /// </summary>
        private int _id;
        /// <summary>
        /// Both ids are sent with every milestone submit. The Leistung id is also handed to the
        /// document pages. Each Init takes them from the current detail.
        /// </summary>
        private string _leistungId;
        private string _milestoneId;
        /// <summary>
        /// Set by whichever picker opener ran last and also handed to the picker. ReverseInit reads
        /// it to choose between PostMilestoneAction and PutMilestoneMeta.
        /// </summary>
        private TransportDetailEndpoint _transportDetailEndpoint;
        private MilestoneDetail _milestoneDetail;
        private bool _isVisibleTrailerCheckOk;
        private FreightDocumentStatusResponse _freightDocumentStatusResponse;
        /// <summary>
        /// Assigned only when Init receives the object[] form, so a bare MilestoneDetail leaves the
        /// earlier value in place. The document openers read PositionsNummer from it for analytics.
        /// </summary>
        private LeistungStorylineResponse _transportFullInfo;
        /// <summary>
        /// Latest loading-times answer. Init reads AverageStopTimeInMinutes from it after the
        /// category-specific lookups.
        /// </summary>
        private LoadingTimeResponse _response;
        /// <summary>
        /// ActionArt of the action whose pencil was tapped. It is remembered between opening the
        /// picker and posting in PostMilestoneAction.
        /// </summary>
        private string _selectedMilestoneActionArt;
        private string _type;
        /// <summary>
        /// Tab requested by Init's caller. PopulateLasiData consumes the value 2 once by resetting
        /// it to 0.
        /// </summary>
        private int _initMilestoneDetailTab;
        /// <summary>
        /// Shared guard for the command handlers. Each handler returns at once while it is true,
        /// sets it before working and clears it when it finishes.
        /// </summary>
        private bool _isBusy;
        private string _company;
        private string _cityAddress;
        private string _streetAddress;
        private string _coordinates;
        private double? _latitude;
        private double? _longitude;
        private string _icon;
        private bool _isVisibleStoryline;
        private bool _isAvailablePlannedTimeRange;
        private bool _isAvailableClosingTimeRange;
        private bool _isAvailableTrailerReadyTimeRange;
        private bool _isAvailableTimeRange;
        private string _timeRangeIcon;
        private string _timeRange;
        private bool _isUnknownTimeRange;
        private string _labelTimeRangeText;
        private bool _isAvailableEtaTimeRange;
        private string _etaTimeRange;
        private Details _etaDetails;
        private string _labelEtaTimeRangeText;
        private Color _etaTimeRangeColor;
        private bool _isUnknownEtaTimeRange;
        private bool _isVisibleMilestoneMetaSubmit;
        private bool _isVisibleMilestoneMetaReset;
        private bool _isAvailableTrailerStatus;
        private string _trailer;
        private string _trailerStatus;
        private string _zeitzone;
        /// <summary>
        /// Every property setter in this class uses the same guard: an unchanged value returns
        /// without raising PropertyChanged. Strings compare ordinally, so a change in case alone
        /// still notifies. Other types go through object.Equals, so for lists and arrays a new
        /// instance holding the same items notifies, while editing the existing instance does not.
        /// </summary>
        public string Company { get => _company; set { if (string.Equals(_company, value, StringComparison.Ordinal)) { return; } _company = value; RaisePropertyChanged(nameof(Company)); } }
        public string CityAddress { get => _cityAddress; set { if (string.Equals(_cityAddress, value, StringComparison.Ordinal)) { return; } _cityAddress = value; RaisePropertyChanged(nameof(CityAddress)); } }
        public string StreetAddress { get => _streetAddress; set { if (string.Equals(_streetAddress, value, StringComparison.Ordinal)) { return; } _streetAddress = value; RaisePropertyChanged(nameof(StreetAddress)); } }
        public string Coordinates { get => _coordinates; set { if (string.Equals(_coordinates, value, StringComparison.Ordinal)) { return; } _coordinates = value; RaisePropertyChanged(nameof(Coordinates)); } }
        /// <summary>
        /// OpenExternalMap needs both coordinates to have a value. If either is null it shows the
        /// location-unavailable alert instead of opening a map.
        /// </summary>
        public double? Latitude { get => _latitude; set { if (Equals(_latitude, value)) { return; } _latitude = value; RaisePropertyChanged(nameof(Latitude)); } }
        public double? Longitude { get => _longitude; set { if (Equals(_longitude, value)) { return; } _longitude = value; RaisePropertyChanged(nameof(Longitude)); } }
        public string Icon { get => _icon; set { if (string.Equals(_icon, value, StringComparison.Ordinal)) { return; } _icon = value; RaisePropertyChanged(nameof(Icon)); } }
        public bool IsVisibleStoryline { get => _isVisibleStoryline; set { if (_isVisibleStoryline == value) { return; } _isVisibleStoryline = value; RaisePropertyChanged(nameof(IsVisibleStoryline)); } }
        public bool IsAvailablePlannedTimeRange { get => _isAvailablePlannedTimeRange; set { if (_isAvailablePlannedTimeRange == value) { return; } _isAvailablePlannedTimeRange = value; RaisePropertyChanged(nameof(IsAvailablePlannedTimeRange)); } }
        public bool IsAvailableClosingTimeRange { get => _isAvailableClosingTimeRange; set { if (_isAvailableClosingTimeRange == value) { return; } _isAvailableClosingTimeRange = value; RaisePropertyChanged(nameof(IsAvailableClosingTimeRange)); } }
        public bool IsAvailableTrailerReadyTimeRange { get => _isAvailableTrailerReadyTimeRange; set { if (_isAvailableTrailerReadyTimeRange == value) { return; } _isAvailableTrailerReadyTimeRange = value; RaisePropertyChanged(nameof(IsAvailableTrailerReadyTimeRange)); } }
        public bool IsAvailableTimeRange { get => _isAvailableTimeRange; set { if (_isAvailableTimeRange == value) { return; } _isAvailableTimeRange = value; RaisePropertyChanged(nameof(IsAvailableTimeRange)); } }
        public string TimeRangeIcon { get => _timeRangeIcon; set { if (string.Equals(_timeRangeIcon, value, StringComparison.Ordinal)) { return; } _timeRangeIcon = value; RaisePropertyChanged(nameof(TimeRangeIcon)); } }
        public string TimeRange { get => _timeRange; set { if (string.Equals(_timeRange, value, StringComparison.Ordinal)) { return; } _timeRange = value; RaisePropertyChanged(nameof(TimeRange)); } }
        public bool IsUnknownTimeRange { get => _isUnknownTimeRange; set { if (_isUnknownTimeRange == value) { return; } _isUnknownTimeRange = value; RaisePropertyChanged(nameof(IsUnknownTimeRange)); } }
        public string LabelTimeRangeText { get => _labelTimeRangeText; set { if (string.Equals(_labelTimeRangeText, value, StringComparison.Ordinal)) { return; } _labelTimeRangeText = value; RaisePropertyChanged(nameof(LabelTimeRangeText)); } }
        public bool IsAvailableEtaTimeRange { get => _isAvailableEtaTimeRange; set { if (_isAvailableEtaTimeRange == value) { return; } _isAvailableEtaTimeRange = value; RaisePropertyChanged(nameof(IsAvailableEtaTimeRange)); } }
        public string EtaTimeRange { get => _etaTimeRange; set { if (string.Equals(_etaTimeRange, value, StringComparison.Ordinal)) { return; } _etaTimeRange = value; RaisePropertyChanged(nameof(EtaTimeRange)); } }
        public Details EtaDetails { get => _etaDetails; set { if (Equals(_etaDetails, value)) { return; } _etaDetails = value; RaisePropertyChanged(nameof(EtaDetails)); } }
        public string LabelEtaTimeRangeText { get => _labelEtaTimeRangeText; set { if (string.Equals(_labelEtaTimeRangeText, value, StringComparison.Ordinal)) { return; } _labelEtaTimeRangeText = value; RaisePropertyChanged(nameof(LabelEtaTimeRangeText)); } }
        public Color EtaTimeRangeColor { get => _etaTimeRangeColor; set { if (Equals(_etaTimeRangeColor, value)) { return; } _etaTimeRangeColor = value; RaisePropertyChanged(nameof(EtaTimeRangeColor)); } }
        public bool IsUnknownEtaTimeRange { get => _isUnknownEtaTimeRange; set { if (_isUnknownEtaTimeRange == value) { return; } _isUnknownEtaTimeRange = value; RaisePropertyChanged(nameof(IsUnknownEtaTimeRange)); } }
        public bool IsVisibleMilestoneMetaSubmit { get => _isVisibleMilestoneMetaSubmit; set { if (_isVisibleMilestoneMetaSubmit == value) { return; } _isVisibleMilestoneMetaSubmit = value; RaisePropertyChanged(nameof(IsVisibleMilestoneMetaSubmit)); } }
        public bool IsVisibleMilestoneMetaReset { get => _isVisibleMilestoneMetaReset; set { if (_isVisibleMilestoneMetaReset == value) { return; } _isVisibleMilestoneMetaReset = value; RaisePropertyChanged(nameof(IsVisibleMilestoneMetaReset)); } }
        public bool IsAvailableTrailerStatus { get => _isAvailableTrailerStatus; set { if (_isAvailableTrailerStatus == value) { return; } _isAvailableTrailerStatus = value; RaisePropertyChanged(nameof(IsAvailableTrailerStatus)); } }
        public string Trailer { get => _trailer; set { if (string.Equals(_trailer, value, StringComparison.Ordinal)) { return; } _trailer = value; RaisePropertyChanged(nameof(Trailer)); } }
        public string TrailerStatus { get => _trailerStatus; set { if (string.Equals(_trailerStatus, value, StringComparison.Ordinal)) { return; } _trailerStatus = value; RaisePropertyChanged(nameof(TrailerStatus)); } }
        public string Zeitzone { get => _zeitzone; set { if (string.Equals(_zeitzone, value, StringComparison.Ordinal)) { return; } _zeitzone = value; RaisePropertyChanged(nameof(Zeitzone)); } }
        /// <summary>
        /// These icon values start with the editable variants. Init changes them only for support
        /// users: without the write permission it shows plain or grey icons and disables the open
        /// icon. Users who are not support users keep whatever these properties hold.
        /// </summary>
        private string _milestoneActionOpenIcon = "pencil2";
        public string MilestoneActionOpenIcon { get => _milestoneActionOpenIcon; set { if (string.Equals(_milestoneActionOpenIcon, value, StringComparison.Ordinal)) { return; } _milestoneActionOpenIcon = value; RaisePropertyChanged(nameof(MilestoneActionOpenIcon)); } }
        private bool _isAvailableMilestoneActionOpenIcon = true;
        public bool IsAvailableMilestoneActionOpenIcon { get => _isAvailableMilestoneActionOpenIcon; set { if (_isAvailableMilestoneActionOpenIcon == value) { return; } _isAvailableMilestoneActionOpenIcon = value; RaisePropertyChanged(nameof(IsAvailableMilestoneActionOpenIcon)); } }
        private string _milestoneActionResetIcon = "reset";
        public string MilestoneActionResetIcon { get => _milestoneActionResetIcon; set { if (string.Equals(_milestoneActionResetIcon, value, StringComparison.Ordinal)) { return; } _milestoneActionResetIcon = value; RaisePropertyChanged(nameof(MilestoneActionResetIcon)); } }
        /// <summary>
        /// Actions listed for this milestone. OpenDateTimeMilestoneAction looks one up by the Id
        /// passed from the view.
        /// </summary>
        private List<MilestoneAction> _milestoneActions;
        public List<MilestoneAction> MilestoneActions { get => _milestoneActions; set { if (Equals(_milestoneActions, value)) { return; } _milestoneActions = value; RaisePropertyChanged(nameof(MilestoneActions)); } }
        private TransportDetailViewModel _transportDetailViewModel;
        public TransportDetailViewModel TransportDetailViewModel { get => _transportDetailViewModel; set { if (Equals(_transportDetailViewModel, value)) { return; } _transportDetailViewModel = value; RaisePropertyChanged(nameof(TransportDetailViewModel)); } }
        private Color _trailerStatusColor;
        public Color TrailerStatusColor { get => _trailerStatusColor; set { if (Equals(_trailerStatusColor, value)) { return; } _trailerStatusColor = value; RaisePropertyChanged(nameof(TrailerStatusColor)); } }
        /// <summary>
        /// SelectedTabIndex is the position in the tab strip, and SelectedViewModelIndex is the
        /// content view shown. They match except for tab 2 on loading and unloading points, which
        /// shows view 3 (see SelectedTabChanged).
        /// </summary>
        private int _selectedTabIndex;
        public int SelectedTabIndex { get => _selectedTabIndex; set { if (_selectedTabIndex == value) { return; } _selectedTabIndex = value; RaisePropertyChanged(nameof(SelectedTabIndex)); } }
        private int _selectedViewModelIndex;
        public int SelectedViewModelIndex { get => _selectedViewModelIndex; set { if (_selectedViewModelIndex == value) { return; } _selectedViewModelIndex = value; RaisePropertyChanged(nameof(SelectedViewModelIndex)); } }
        /// <summary>
        /// Written by SetTodaysTimesString only for the entry that matches today's weekday. Nothing
        /// in this class clears it, so it keeps its last text if today has no entry.
        /// </summary>
        private string _todaysTimes;
        public string TodaysTimes { get => _todaysTimes; set { if (string.Equals(_todaysTimes, value, StringComparison.Ordinal)) { return; } _todaysTimes = value; RaisePropertyChanged(nameof(TodaysTimes)); } }
        /// <summary>
        /// Starts as an empty list so the view has something to bind before loading times arrive.
        /// Init replaces it with a new list instead of editing it, so every replacement notifies.
        /// </summary>
        private List<LoadingTimeExtended> _loadingTimesExtended = [];
        public List<LoadingTimeExtended> LoadingTimesExtended { get => _loadingTimesExtended; set { if (Equals(_loadingTimesExtended, value)) { return; } _loadingTimesExtended = value; RaisePropertyChanged(nameof(LoadingTimesExtended)); } }
        private bool _isSpecialDisplayTextAvailable;
        public bool IsSpecialDisplayTextAvailable { get => _isSpecialDisplayTextAvailable; set { if (_isSpecialDisplayTextAvailable == value) { return; } _isSpecialDisplayTextAvailable = value; RaisePropertyChanged(nameof(IsSpecialDisplayTextAvailable)); } }
        private string _specialDisplayText;
        public string SpecialDisplayText { get => _specialDisplayText; set { if (string.Equals(_specialDisplayText, value, StringComparison.Ordinal)) { return; } _specialDisplayText = value; RaisePropertyChanged(nameof(SpecialDisplayText)); } }
        private string _statusDisplayText;
        public string StatusDisplayText { get => _statusDisplayText; set { if (string.Equals(_statusDisplayText, value, StringComparison.Ordinal)) { return; } _statusDisplayText = value; RaisePropertyChanged(nameof(StatusDisplayText)); } }
        private bool _isOpenNow;
        public bool IsOpenNow { get => _isOpenNow; set { if (_isOpenNow == value) { return; } _isOpenNow = value; RaisePropertyChanged(nameof(IsOpenNow)); } }
        private bool _isVisibleLoadingTimes;
        public bool IsVisibleLoadingTimes { get => _isVisibleLoadingTimes; set { if (_isVisibleLoadingTimes == value) { return; } _isVisibleLoadingTimes = value; RaisePropertyChanged(nameof(IsVisibleLoadingTimes)); } }
        /// <summary>
        /// A one-way latch: LoadingTimesHeaderTapped only ever sets it to true.
        /// </summary>
        private bool _isLoadingTimesHeaderTapped;
        public bool IsLoadingTimesHeaderTapped { get => _isLoadingTimesHeaderTapped; set { if (_isLoadingTimesHeaderTapped == value) { return; } _isLoadingTimesHeaderTapped = value; RaisePropertyChanged(nameof(IsLoadingTimesHeaderTapped)); } }
        private string _averageStopTimeTitle;
        public string AverageStopTimeTitle { get => _averageStopTimeTitle; set { if (string.Equals(_averageStopTimeTitle, value, StringComparison.Ordinal)) { return; } _averageStopTimeTitle = value; RaisePropertyChanged(nameof(AverageStopTimeTitle)); } }
        private string _averageStopTimeFormatted;
        public string AverageStopTimeFormatted { get => _averageStopTimeFormatted; set { if (string.Equals(_averageStopTimeFormatted, value, StringComparison.Ordinal)) { return; } _averageStopTimeFormatted = value; RaisePropertyChanged(nameof(AverageStopTimeFormatted)); } }
        /// <summary>
        /// Icon keys for the tab strip, one per tab, starting with two entries. Init appends train,
        /// ship or load by category, with a Contains check so repeated Init calls add each key at
        /// most once. SelectedTabChanged logs the key at the selected position as the analytics
        /// label.
        /// </summary>
        private ObservableCollection<string> _tabIcons = ["milestones", "pin"];
        public ObservableCollection<string> TabIcons { get => _tabIcons; set { if (Equals(_tabIcons, value)) { return; } _tabIcons = value; RaisePropertyChanged(nameof(TabIcons)); } }
        /// <summary>
        /// Booking data for train or ship milestones. It stays null for other categories or after a
        /// failed fetch, and PopulateTerminalMilestoneData then is not called.
        /// </summary>
        private TerminalMilestoneResponse _terminalMilestone;
        public TerminalMilestoneResponse TerminalMilestone { get => _terminalMilestone; set { if (Equals(_terminalMilestone, value)) { return; } _terminalMilestone = value; RaisePropertyChanged(nameof(TerminalMilestone)); } }
        /// <summary>
        /// Starts true. Only a failure in GetTerminalMilestones sets it to false, and nothing in
        /// this class sets it back.
        /// </summary>
        private bool _isVisibleTerminalMilestoneTab = true;
        public bool IsVisibleTerminalMilestoneTab { get => _isVisibleTerminalMilestoneTab; set { if (_isVisibleTerminalMilestoneTab == value) { return; } _isVisibleTerminalMilestoneTab = value; RaisePropertyChanged(nameof(IsVisibleTerminalMilestoneTab)); } }
        /// <summary>
        /// Init sets this from whether the detail has an AddressId. When it is false and the
        /// milestone is neither BELADESTELLE nor ENTLADESTELLE, Init skips the loading-times lookup
        /// entirely.
        /// </summary>
        private bool _isVisibleCompanyDataTab = true;
        public bool IsVisibleCompanyDataTab { get => _isVisibleCompanyDataTab; set { if (_isVisibleCompanyDataTab == value) { return; } _isVisibleCompanyDataTab = value; RaisePropertyChanged(nameof(IsVisibleCompanyDataTab)); } }
        private string _reservationDetailsTitle;
        public string ReservationDetailsTitle { get => _reservationDetailsTitle; set { if (string.Equals(_reservationDetailsTitle, value, StringComparison.Ordinal)) { return; } _reservationDetailsTitle = value; RaisePropertyChanged(nameof(ReservationDetailsTitle)); } }
        private string _pickupCodeTitle;
        public string PickupCodeTitle { get => _pickupCodeTitle; set { if (string.Equals(_pickupCodeTitle, value, StringComparison.Ordinal)) { return; } _pickupCodeTitle = value; RaisePropertyChanged(nameof(PickupCodeTitle)); } }

        private string _pickupCodeValue;
        public string PickupCodeValue { get => _pickupCodeValue; set { if (string.Equals(_pickupCodeValue, value, StringComparison.Ordinal)) { return; } _pickupCodeValue = value; RaisePropertyChanged(nameof(PickupCodeValue)); } }

        private bool _isVisiblePickupCode;
        public bool IsVisiblePickupCode { get => _isVisiblePickupCode; set { if (_isVisiblePickupCode == value) { return; } _isVisiblePickupCode = value; RaisePropertyChanged(nameof(IsVisiblePickupCode)); } }

        private string _ticketNumberTitle;
        public string TicketNumberTitle { get => _ticketNumberTitle; set { if (string.Equals(_ticketNumberTitle, value, StringComparison.Ordinal)) { return; } _ticketNumberTitle = value; RaisePropertyChanged(nameof(TicketNumberTitle)); } }

        private string _ticketNumberValue;
        public string TicketNumberValue { get => _ticketNumberValue; set { if (string.Equals(_ticketNumberValue, value, StringComparison.Ordinal)) { return; } _ticketNumberValue = value; RaisePropertyChanged(nameof(TicketNumberValue)); } }

        private bool _isVisibleTicketNumber;
        public bool IsVisibleTicketNumber { get => _isVisibleTicketNumber; set { if (_isVisibleTicketNumber == value) { return; } _isVisibleTicketNumber = value; RaisePropertyChanged(nameof(IsVisibleTicketNumber)); } }
        private string _intermodalStatusTitle;
        public string IntermodalStatusTitle { get => _intermodalStatusTitle; set { if (string.Equals(_intermodalStatusTitle, value, StringComparison.Ordinal)) { return; } _intermodalStatusTitle = value; RaisePropertyChanged(nameof(IntermodalStatusTitle)); } }
        private string _intermodalBookingStatusTitle;
        public string IntermodalBookingStatusTitle { get => _intermodalBookingStatusTitle; set { if (string.Equals(_intermodalBookingStatusTitle, value, StringComparison.Ordinal)) { return; } _intermodalBookingStatusTitle = value; RaisePropertyChanged(nameof(IntermodalBookingStatusTitle)); } }
        private string _companyTitle;
        public string CompanyTitle { get => _companyTitle; set { if (string.Equals(_companyTitle, value, StringComparison.Ordinal)) { return; } _companyTitle = value; RaisePropertyChanged(nameof(CompanyTitle)); } }
        private string _accompaniedTitle;
        public string AccompaniedTitle { get => _accompaniedTitle; set { if (string.Equals(_accompaniedTitle, value, StringComparison.Ordinal)) { return; } _accompaniedTitle = value; RaisePropertyChanged(nameof(AccompaniedTitle)); } }
        private string _accompaniedValue;
        public string AccompaniedValue { get => _accompaniedValue; set { if (string.Equals(_accompaniedValue, value, StringComparison.Ordinal)) { return; } _accompaniedValue = value; RaisePropertyChanged(nameof(AccompaniedValue)); } }
        private string _trailerLicenseTitle;
        public string TrailerLicenseTitle { get => _trailerLicenseTitle; set { if (string.Equals(_trailerLicenseTitle, value, StringComparison.Ordinal)) { return; } _trailerLicenseTitle = value; RaisePropertyChanged(nameof(TrailerLicenseTitle)); } }
        private string _iluCodeTitle;
        public string IluCodeTitle { get => _iluCodeTitle; set { if (string.Equals(_iluCodeTitle, value, StringComparison.Ordinal)) { return; } _iluCodeTitle = value; RaisePropertyChanged(nameof(IluCodeTitle)); } }
        private string _tractorUnitLicensePlateTitle;
        public string TractorUnitLicensePlateTitle { get => _tractorUnitLicensePlateTitle; set { if (string.Equals(_tractorUnitLicensePlateTitle, value, StringComparison.Ordinal)) { return; } _tractorUnitLicensePlateTitle = value; RaisePropertyChanged(nameof(TractorUnitLicensePlateTitle)); } }
        private string _planTitle;
        public string PlanTitle { get => _planTitle; set { if (string.Equals(_planTitle, value, StringComparison.Ordinal)) { return; } _planTitle = value; RaisePropertyChanged(nameof(PlanTitle)); } }
        private string _fromCityTitle;
        public string FromCityTitle { get => _fromCityTitle; set { if (string.Equals(_fromCityTitle, value, StringComparison.Ordinal)) { return; } _fromCityTitle = value; RaisePropertyChanged(nameof(FromCityTitle)); } }
        private string _toCityTitle;
        public string ToCityTitle { get => _toCityTitle; set { if (string.Equals(_toCityTitle, value, StringComparison.Ordinal)) { return; } _toCityTitle = value; RaisePropertyChanged(nameof(ToCityTitle)); } }
        private string _departureTimeTitle;
        public string DepartureTimeTitle { get => _departureTimeTitle; set { if (string.Equals(_departureTimeTitle, value, StringComparison.Ordinal)) { return; } _departureTimeTitle = value; RaisePropertyChanged(nameof(DepartureTimeTitle)); } }
        private string _departureTimeValue;
        public string DepartureTimeValue { get => _departureTimeValue; set { if (string.Equals(_departureTimeValue, value, StringComparison.Ordinal)) { return; } _departureTimeValue = value; RaisePropertyChanged(nameof(DepartureTimeValue)); } }
        private string _arrivalTimeTitle;
        public string ArrivalTimeTitle { get => _arrivalTimeTitle; set { if (string.Equals(_arrivalTimeTitle, value, StringComparison.Ordinal)) { return; } _arrivalTimeTitle = value; RaisePropertyChanged(nameof(ArrivalTimeTitle)); } }
        private string _arrivalTimeValue;
        public string ArrivalTimeValue { get => _arrivalTimeValue; set { if (string.Equals(_arrivalTimeValue, value, StringComparison.Ordinal)) { return; } _arrivalTimeValue = value; RaisePropertyChanged(nameof(ArrivalTimeValue)); } }
        private string _closingTimeTitle;
        public string ClosingTimeTitle { get => _closingTimeTitle; set { if (string.Equals(_closingTimeTitle, value, StringComparison.Ordinal)) { return; } _closingTimeTitle = value; RaisePropertyChanged(nameof(ClosingTimeTitle)); } }
        private string _closingTimeValue;
        public string ClosingTimeValue { get => _closingTimeValue; set { if (string.Equals(_closingTimeValue, value, StringComparison.Ordinal)) { return; } _closingTimeValue = value; RaisePropertyChanged(nameof(ClosingTimeValue)); } }
        private string _providingTimeTitle;
        public string ProvidingTimeTitle { get => _providingTimeTitle; set { if (string.Equals(_providingTimeTitle, value, StringComparison.Ordinal)) { return; } _providingTimeTitle = value; RaisePropertyChanged(nameof(ProvidingTimeTitle)); } }
        private string _providingTimeValue;
        public string ProvidingTimeValue { get => _providingTimeValue; set { if (string.Equals(_providingTimeValue, value, StringComparison.Ordinal)) { return; } _providingTimeValue = value; RaisePropertyChanged(nameof(ProvidingTimeValue)); } }
        /// <summary>
        /// Order currently shown. ChangeOrder sets it to null when a fetch fails, because
        /// GetCustomerOrder returns null on errors.
        /// </summary>
        private CustomerOrderDtoResponse _customerOrder;
        public CustomerOrderDtoResponse CustomerOrder { get => _customerOrder; set { if (Equals(_customerOrder, value)) { return; } _customerOrder = value; RaisePropertyChanged(nameof(CustomerOrder)); } }
        /// <summary>
        /// Zero-based index into the detail's CustomerOrderIds. ChangeOrder commits a new value
        /// only after that order has loaded, and the navigation text shows the index plus one.
        /// </summary>
        private int _currentOrderIndex;
        public int CurrentOrderIndex { get => _currentOrderIndex; set { if (_currentOrderIndex == value) { return; } _currentOrderIndex = value; RaisePropertyChanged(nameof(CurrentOrderIndex)); } }
        private bool _isVisibleExtraNavigationBar;
        public bool IsVisibleExtraNavigationBar { get => _isVisibleExtraNavigationBar; set { if (_isVisibleExtraNavigationBar == value) { return; } _isVisibleExtraNavigationBar = value; RaisePropertyChanged(nameof(IsVisibleExtraNavigationBar)); } }
        private string _extraNavigationBarText;
        public string ExtraNavigationBarText { get => _extraNavigationBarText; set { if (string.Equals(_extraNavigationBarText, value, StringComparison.Ordinal)) { return; } _extraNavigationBarText = value; RaisePropertyChanged(nameof(ExtraNavigationBarText)); } }
        private string _orderNumberTitle;
        public string OrderNumberTitle { get => _orderNumberTitle; set { if (string.Equals(_orderNumberTitle, value, StringComparison.Ordinal)) { return; } _orderNumberTitle = value; RaisePropertyChanged(nameof(OrderNumberTitle)); } }
        private bool _isVisibleOrderNumber;
        public bool IsVisibleOrderNumber { get => _isVisibleOrderNumber; set { if (_isVisibleOrderNumber == value) { return; } _isVisibleOrderNumber = value; RaisePropertyChanged(nameof(IsVisibleOrderNumber)); } }
        private string _additionalInformationTitle;
        public string AdditionalInformationTitle { get => _additionalInformationTitle; set { if (string.Equals(_additionalInformationTitle, value, StringComparison.Ordinal)) { return; } _additionalInformationTitle = value; RaisePropertyChanged(nameof(AdditionalInformationTitle)); } }
        private bool _isVisibleLoadingReference;
        public bool IsVisibleLoadingReference { get => _isVisibleLoadingReference; set { if (_isVisibleLoadingReference == value) { return; } _isVisibleLoadingReference = value; RaisePropertyChanged(nameof(IsVisibleLoadingReference)); } }
        private string _goodsHeaderText;
        public string GoodsHeaderText { get => _goodsHeaderText; set { if (string.Equals(_goodsHeaderText, value, StringComparison.Ordinal)) { return; } _goodsHeaderText = value; RaisePropertyChanged(nameof(GoodsHeaderText)); } }
        private string _signoTitle;
        public string SignoTitle { get => _signoTitle; set { if (string.Equals(_signoTitle, value, StringComparison.Ordinal)) { return; } _signoTitle = value; RaisePropertyChanged(nameof(SignoTitle)); } }
        private string _quantityTitle;
        public string QuantityTitle { get => _quantityTitle; set { if (string.Equals(_quantityTitle, value, StringComparison.Ordinal)) { return; } _quantityTitle = value; RaisePropertyChanged(nameof(QuantityTitle)); } }
        private string _weightTitle;
        public string WeightTitle { get => _weightTitle; set { if (string.Equals(_weightTitle, value, StringComparison.Ordinal)) { return; } _weightTitle = value; RaisePropertyChanged(nameof(WeightTitle)); } }
        private string _wasteCodeTitle;
        public string WasteCodeTitle { get => _wasteCodeTitle; set { if (string.Equals(_wasteCodeTitle, value, StringComparison.Ordinal)) { return; } _wasteCodeTitle = value; RaisePropertyChanged(nameof(WasteCodeTitle)); } }
        private string _dangerousGoodTitle;
        public string DangerousGoodTitle { get => _dangerousGoodTitle; set { if (string.Equals(_dangerousGoodTitle, value, StringComparison.Ordinal)) { return; } _dangerousGoodTitle = value; RaisePropertyChanged(nameof(DangerousGoodTitle)); } }
        private string _unNumberTitle;
        public string UnNumberTitle { get => _unNumberTitle; set { if (string.Equals(_unNumberTitle, value, StringComparison.Ordinal)) { return; } _unNumberTitle = value; RaisePropertyChanged(nameof(UnNumberTitle)); } }
        private string _dangerClassTitle;
        public string DangerClassTitle { get => _dangerClassTitle; set { if (string.Equals(_dangerClassTitle, value, StringComparison.Ordinal)) { return; } _dangerClassTitle = value; RaisePropertyChanged(nameof(DangerClassTitle)); } }
        private string _packingGroupTitle;
        public string PackingGroupTitle { get => _packingGroupTitle; set { if (string.Equals(_packingGroupTitle, value, StringComparison.Ordinal)) { return; } _packingGroupTitle = value; RaisePropertyChanged(nameof(PackingGroupTitle)); } }

        /// <summary>
        /// File entries for the shown customer order. The view passes one of these to
        /// OpenFileCommand, and OpenFile downloads it by FileId.
        /// </summary>
        private LasiAdminFileDetailsResponse[] _lasiFiles;
        public LasiAdminFileDetailsResponse[] LasiFiles
        {
            get => _lasiFiles;
            set
            {
                if (Equals(_lasiFiles, value))
                {
                    return;
                }

                _lasiFiles = value;
                RaisePropertyChanged(nameof(LasiFiles));
            }
        }

        /// <summary>
        /// True only when PopulateLasiData finds at least one file. It is not recalculated when a
        /// fetch fails and leaves LasiFiles null.
        /// </summary>
        private bool _isVisibleLasiFilesSection;
        public bool IsVisibleLasiFilesSection
        {
            get => _isVisibleLasiFilesSection;
            set
            {
                if (_isVisibleLasiFilesSection == value)
                {
                    return;
                }

                _isVisibleLasiFilesSection = value;
                RaisePropertyChanged(nameof(IsVisibleLasiFilesSection));
            }
        }

        private string _lasiFilesSectionTitle;
        public string LasiFilesSectionTitle
        {
            get => _lasiFilesSectionTitle;
            set
            {
                if (string.Equals(_lasiFilesSectionTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _lasiFilesSectionTitle = value;
                RaisePropertyChanged(nameof(LasiFilesSectionTitle));
            }
        }

        /// <summary>
        /// Each command is created once in the constructor and forwards to the private handler of
        /// the matching name. The setters only matter for binding notification.
        /// </summary>
        private ICommand _openDateTimeMilestoneActionCommand;
        public ICommand OpenDateTimeMilestoneActionCommand { get => _openDateTimeMilestoneActionCommand; set { if (Equals(_openDateTimeMilestoneActionCommand, value)) { return; } _openDateTimeMilestoneActionCommand = value; RaisePropertyChanged(nameof(OpenDateTimeMilestoneActionCommand)); } }
        private ICommand _openDateTimeMilestoneMetaCommand;
        public ICommand OpenDateTimeMilestoneMetaCommand { get => _openDateTimeMilestoneMetaCommand; set { if (Equals(_openDateTimeMilestoneMetaCommand, value)) { return; } _openDateTimeMilestoneMetaCommand = value; RaisePropertyChanged(nameof(OpenDateTimeMilestoneMetaCommand)); } }
        private ICommand _loadingTimesHeaderTappedCommand;
        public ICommand LoadingTimesHeaderTappedCommand { get => _loadingTimesHeaderTappedCommand; set { if (Equals(_loadingTimesHeaderTappedCommand, value)) { return; } _loadingTimesHeaderTappedCommand = value; RaisePropertyChanged(nameof(LoadingTimesHeaderTappedCommand)); } }
        private ICommand _resetMilestoneMetaCommand;
        public ICommand ResetMilestoneMetaCommand { get => _resetMilestoneMetaCommand; set { if (Equals(_resetMilestoneMetaCommand, value)) { return; } _resetMilestoneMetaCommand = value; RaisePropertyChanged(nameof(ResetMilestoneMetaCommand)); } }
        private ICommand _selectedTabChangedCommand;
        public ICommand SelectedTabChangedCommand { get => _selectedTabChangedCommand; set { if (Equals(_selectedTabChangedCommand, value)) { return; } _selectedTabChangedCommand = value; RaisePropertyChanged(nameof(SelectedTabChangedCommand)); } }
        private ICommand _changeOrderCommand;
        public ICommand ChangeOrderCommand { get => _changeOrderCommand; set { if (Equals(_changeOrderCommand, value)) { return; } _changeOrderCommand = value; RaisePropertyChanged(nameof(ChangeOrderCommand)); } }
        private ICommand _openFreightDocumentsCommand;
        public ICommand OpenFreightDocumentsCommand { get => _openFreightDocumentsCommand; set { if (Equals(_openFreightDocumentsCommand, value)) { return; } _openFreightDocumentsCommand = value; RaisePropertyChanged(nameof(OpenFreightDocumentsCommand)); } }
        private ICommand _openTrailerCheckCommand;
        public ICommand OpenTrailerCheckCommand { get => _openTrailerCheckCommand; set { if (Equals(_openTrailerCheckCommand, value)) { return; } _openTrailerCheckCommand = value; RaisePropertyChanged(nameof(OpenTrailerCheckCommand)); } }
        private ICommand _openLasiCommand;
        public ICommand OpenLasiCommand { get => _openLasiCommand; set { if (Equals(_openLasiCommand, value)) { return; } _openLasiCommand = value; RaisePropertyChanged(nameof(OpenLasiCommand)); } }
        private ICommand _openFileCommand;
        public ICommand OpenFileCommand { get => _openFileCommand; set { if (Equals(_openFileCommand, value)) { return; } _openFileCommand = value; RaisePropertyChanged(nameof(OpenFileCommand)); } }
        private ICommand _openExternalMapCommand;
        public ICommand OpenExternalMapCommand { get => _openExternalMapCommand; set { if (Equals(_openExternalMapCommand, value)) { return; } _openExternalMapCommand = value; RaisePropertyChanged(nameof(OpenExternalMapCommand)); } }
        private ICommand _closeGuestSessionCommand;
        public ICommand CloseGuestSessionCommand { get => _closeGuestSessionCommand; set { if (Equals(_closeGuestSessionCommand, value)) { return; } _closeGuestSessionCommand = value; RaisePropertyChanged(nameof(CloseGuestSessionCommand)); } }

        /// <summary>
        /// Stores the services and builds the commands. Each async handler is awaited inside the
        /// void delegate that Command runs, so the code that executes a command cannot observe a
        /// handler's exception. Command&lt;int&gt; and Command&lt;T&gt; expect the binding's
        /// CommandParameter to match that type.
        /// </summary>
        public MilestoneDetailPageModel(ISeltarelService seltarelService, ISettingsRepository settingsRepository, ILoadingTimesService loadingTimesService, ITransportPlanService transportPlanService, ICustomerOrderService customerOrderService, ILasiAdminService lasiAdminService)
        {
            _seltarelService = seltarelService;
            _settingsRepository = settingsRepository;
            _loadingTimesService = loadingTimesService;
            _transportPlanService = transportPlanService;
            _customerOrderService = customerOrderService;
            _lasiAdminService = lasiAdminService;

            OpenDateTimeMilestoneActionCommand = new Command<int>(async (milestoneActionId) => { await OpenDateTimeMilestoneAction(milestoneActionId); });
            OpenDateTimeMilestoneMetaCommand = new Command(async () => { await OpenDateTimeMilestoneMeta(); });
            LoadingTimesHeaderTappedCommand = new Command(() => { LoadingTimesHeaderTapped(); });
            ResetMilestoneMetaCommand = new Command(async () => { await ResetMilestoneMeta(); });
            SelectedTabChangedCommand = new Command<int>((selectedTabIndex) => { SelectedTabChanged(selectedTabIndex); });
            ChangeOrderCommand = new Command<int>(async (difference) => { await ChangeOrder(difference); });
            OpenFreightDocumentsCommand = new Command(async () => { await OpenFreightDocuments(); });
            OpenTrailerCheckCommand = new Command<MilestoneAction>(async (milestoneAction) => { await OpenTrailerCheck(milestoneAction); });
            OpenLasiCommand = new Command<MilestoneAction>(async (milestoneAction) => { await OpenLasi(milestoneAction); });
            OpenFileCommand = new Command<LasiAdminFileDetailsResponse>(async (fileDetails) => { await OpenFile(fileDetails); });
            OpenExternalMapCommand = new Command(async () => { await OpenExternalMap(); });
            CloseGuestSessionCommand = new Command(async () => { await CloseGuestSession(); });

            _transportPlanService = transportPlanService;
            _lasiAdminService = lasiAdminService;
        }

        /// <summary>
        /// Accepts object[] { MilestoneDetail, int tab }, sent by callers and by
        /// InitMilestoneDetail, or a bare MilestoneDetail. Any other value reuses the detail from
        /// an earlier call, and with no detail at all it returns right after base.Init. Because the
        /// method is async void, callers, including InitMilestoneDetail, continue before the
        /// lookups below finish.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is object[])
            {
                // The tab is applied right after the new detail is stored, so SelectedTabChanged
                // checks the category of this detail when it maps tab 2 to view 3.
                var initArgs = initData as object[];
                _milestoneDetail = ((MilestoneDetail)initArgs[0]);
                _initMilestoneDetailTab = ((int)initArgs[1]);
                SelectedTabIndex = _initMilestoneDetailTab;
                SelectedTabChanged(SelectedTabIndex);
                _transportFullInfo = _milestoneDetail.TransportDetailViewModel.TransportFullInfo;
                IsVisibleCompanyDataTab = !string.IsNullOrEmpty(_milestoneDetail.AddressId);
            }
            else if (initData is MilestoneDetail)
            {
                _milestoneDetail = (MilestoneDetail)initData;
            }

            if (_milestoneDetail == null)
            {
                return;
            }

            // Permission icons change only for support users. Without SUPPORTTOOL_LT_CN_WRITE the
            // open icon is disabled and the plain pencil and grey reset are shown. With the
            // permission the editable defaults are set again.
            var isSupportUser = await _settingsRepository.GetIsSupportUser();

            if (isSupportUser)
            {
                if (!(await _settingsRepository.GetUser()).Rights.HasPermissions(UserRights.SUPPORTTOOL_LT_CN_WRITE))
                {
                    IsAvailableMilestoneActionOpenIcon = false;
                    MilestoneActionOpenIcon = "pencil";
                    MilestoneActionResetIcon = "reset_gray";
                }
                else
                {
                    IsAvailableMilestoneActionOpenIcon = true;
                    MilestoneActionOpenIcon = "pencil2";
                    MilestoneActionResetIcon = "reset";
                }
            }

            // Copies the detail into the bindable properties. Because of the setter guard, a
            // repeated Init after a submit notifies only for values that actually changed.
            _id = _milestoneDetail.Id;
            _leistungId = _milestoneDetail.LeistungId;
            _milestoneId = _milestoneDetail.MilestoneId;
            _type = _milestoneDetail.Type;
            Company = _milestoneDetail.Company;
            CityAddress = _milestoneDetail.CityAddress;
            StreetAddress = _milestoneDetail.StreetAddress;
            Coordinates = _milestoneDetail.Coordinates;
            Latitude = _milestoneDetail.Latitude;
            Longitude = _milestoneDetail.Longitude;
            Icon = _milestoneDetail.Icon;
            IsVisibleStoryline = _milestoneDetail.IsVisibleStoryline;
            IsAvailablePlannedTimeRange = _milestoneDetail.IsAvailablePlannedTimeRange;
            IsAvailableClosingTimeRange = _milestoneDetail.IsAvailableClosingTimeRange;
            IsAvailableTrailerReadyTimeRange = _milestoneDetail.IsAvailableTrailerReadyTimeRange;
            IsAvailableTimeRange = _milestoneDetail.IsAvailableTimeRange;
            TimeRangeIcon = _milestoneDetail.TimeRangeIcon;
            TimeRange = _milestoneDetail.TimeRange;
            IsUnknownTimeRange = _milestoneDetail.IsUnknownTimeRange;
            IsAvailableEtaTimeRange = _milestoneDetail.IsAvailableEtaTimeRange;
            EtaTimeRange = _milestoneDetail.EtaTimeRange;
            EtaDetails = _milestoneDetail.EtaDetails;
            EtaTimeRangeColor = _milestoneDetail.EtaTimeRangeColor;
            IsUnknownEtaTimeRange = _milestoneDetail.IsUnknownEtaTimeRange;
            IsVisibleMilestoneMetaSubmit = _milestoneDetail.IsVisibleMilestoneMetaSubmit;
            IsVisibleMilestoneMetaReset = _milestoneDetail.IsVisibleMilestoneMetaReset;
            IsAvailableTrailerStatus = _milestoneDetail.IsAvailableTrailerStatus;
            TrailerStatus = _milestoneDetail.TrailerStatus;
            Zeitzone = _milestoneDetail.Zeitzone;
            TrailerStatusColor = _milestoneDetail.TrailerStatusColor;
            MilestoneActions = _milestoneDetail.MilestoneActions;
            TransportDetailViewModel = _milestoneDetail.TransportDetailViewModel;
            AverageStopTimeTitle = TranslationsService.Translate("durchschnittliche_aufenthaltszeit");

            Title = _type;
            // Kept for OpenTrailerCheck and OpenFreightDocuments, which pass them on to the pages
            // they open.
            _isVisibleTrailerCheckOk = _milestoneDetail.IsVisibleTrailerCheckOk;
            _freightDocumentStatusResponse = _milestoneDetail.TransportDetailViewModel.FreightDocumentStatusResponse;

            // Caption precedence is planned appointment, then closing time, then trailer-ready. If
            // none of them is available, LabelTimeRangeText keeps whatever text it had before.
            if (IsAvailablePlannedTimeRange)
            {
                LabelTimeRangeText = TranslationsService.Translate("termin");
            }
            else if (IsAvailableClosingTimeRange)
            {
                LabelTimeRangeText = TranslationsService.Translate("closing_time");
            }
            else if (IsAvailableTrailerReadyTimeRange)
            {
                LabelTimeRangeText = TranslationsService.Translate("trailerbereitstellung");
            }

            if (IsAvailableEtaTimeRange)
            {
                LabelEtaTimeRangeText = TranslationsService.Translate("erwartete_ankunft");
            }

            if (IsAvailableTrailerStatus)
            {
                Trailer = TranslationsService.Translate("fahrzeugtyp_trailer");
            }

            // Opens the base class's service-call UI state for all the lookups below.
            // FinishServiceCallUi at the end of Init closes it.
            PrepareServiceCallUi();

            // ANKUNFTSBAHNHOF and ABFAHRTSBAHNHOF add the train tab, and ANKUNFTSHAFEN and
            // ABFAHRTSHAFEN add the ship tab. Both make the same terminal fetch and differ only in
            // the TerminalMilestoneType, which picks the company caption.
            if (_milestoneDetail.ActionCategory == AktionsKategorien.ANKUNFTSBAHNHOF || _milestoneDetail.ActionCategory == AktionsKategorien.ABFAHRTSBAHNHOF)
            {
                if (!TabIcons.Contains("train"))
                {
                    TabIcons.Add("train");
                }

                TerminalMilestone = await GetTerminalMilestones();

                if (TerminalMilestone != null)
                {
                    PopulateTerminalMilestoneData(TerminalMilestone, TerminalMilestoneType.Train);
                }
            }
            else if (_milestoneDetail.ActionCategory == AktionsKategorien.ANKUNFTSHAFEN || _milestoneDetail.ActionCategory == AktionsKategorien.ABFAHRTSHAFEN)
            {
                if (!TabIcons.Contains("ship"))
                {
                    TabIcons.Add("ship");
                }

                TerminalMilestone = await GetTerminalMilestones();

                if (TerminalMilestone != null)
                {
                    PopulateTerminalMilestoneData(TerminalMilestone, TerminalMilestoneType.Ferry);
                }
            }

            // BELADESTELLE requests loading times with type BEL and reads LoadingPoint.
            // ENTLADESTELLE below uses ENT and UnloadingPoint. In both cases the loading-times
            // section is shown whenever a response arrives, even if the point inside it is null.
            if (_milestoneDetail.ActionCategory == AktionsKategorien.BELADESTELLE)
            {
                if (!TabIcons.Contains("load"))
                {
                    TabIcons.Add("load");
                }

                _response = await GetLoadingTimes("BEL");

                if (_response != null)
                {
                    if (_response.LoadingPoint != null)
                    {
                        LoadingTimesExtended = LoadingTimesToLoadingTimesExtendedList(_response.LoadingPoint.LoadingTimes);
                        StatusDisplayText = _response.LoadingPoint.StatusDisplayText;
                        IsOpenNow = _response.LoadingPoint.IsOpenNow;
                    }

                    IsVisibleLoadingTimes = true;
                    // Whitespace-only DisplayText counts as absent and hides the notice, although
                    // the raw text is still assigned.
                    IsSpecialDisplayTextAvailable = !string.IsNullOrWhiteSpace(_response.DisplayText);
                    SpecialDisplayText = _response.DisplayText;
                }

                // The first order is loaded by default. CustomerOrderIds?.FirstOrDefault() yields
                // null for a missing or empty array, and GetCustomerOrder returns null for that
                // without a request, so the order section stays unpopulated.
                CustomerOrder = await GetCustomerOrder(_milestoneDetail.CustomerOrderIds?.FirstOrDefault());

                if (CustomerOrder != null)
                {
                    await PopulateCustomerOrderData(CustomerOrder);
                }
            }
            else if (_milestoneDetail.ActionCategory == AktionsKategorien.ENTLADESTELLE)
            {
                if (!TabIcons.Contains("load"))
                {
                    TabIcons.Add("load");
                }

                _response = await GetLoadingTimes("ENT");

                if (_response != null)
                {
                    if (_response.UnloadingPoint != null)
                    {
                        LoadingTimesExtended = LoadingTimesToLoadingTimesExtendedList(_response.UnloadingPoint.LoadingTimes);
                        StatusDisplayText = _response.UnloadingPoint.StatusDisplayText;
                        IsOpenNow = _response.UnloadingPoint.IsOpenNow;
                    }

                    IsVisibleLoadingTimes = true;
                    IsSpecialDisplayTextAvailable = !string.IsNullOrWhiteSpace(_response.DisplayText);
                    SpecialDisplayText = _response.DisplayText;
                }

                // Same first-order load as for BELADESTELLE, so order navigation and Lasi files
                // work the same way on unloading points.
                CustomerOrder = await GetCustomerOrder(_milestoneDetail.CustomerOrderIds?.FirstOrDefault());

                if (CustomerOrder != null)
                {
                    await PopulateCustomerOrderData(CustomerOrder);
                }
            }
            else if (IsVisibleCompanyDataTab)
            {
                _response = await GetLoadingTimes("BENT");
            }

            // Formats the stop time held in _response. GetAverageStopTimeFormatted covers the
            // dash, hours and minutes cases.
            if (_response != null)
            {
                AverageStopTimeFormatted = GetAverageStopTimeFormatted(_response.AverageStopTimeInMinutes);
            }

            FinishServiceCallUi();
        }

        /// <summary>
        /// Receives the picker's result as object[] { DateTime, TransportDetailViewModel }. The
        /// time is formatted with the invariant culture as yyyy-MM-ddTHH:mm:ss, with seconds and no
        /// offset, so the device culture cannot change the digits or separators. The endpoint
        /// chosen when the picker opened decides which submit runs. Without a DateTime no submit
        /// happens, but InitMilestoneDetail still reloads the page.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            var reverseInitArgs = returnedData as object[];

            if (reverseInitArgs != null && reverseInitArgs[0] is DateTime)
            {
                var selectedDateTime = (DateTime)reverseInitArgs[0];
                var actionTimestamp = selectedDateTime.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // The view model returned by the picker replaces the current one before the
                // submit, so error handling and the reload both go through it.
                TransportDetailViewModel = (TransportDetailViewModel)reverseInitArgs[1];

                if (_transportDetailEndpoint == TransportDetailEndpoint.SubmitMilestoneAction)
                {
                    await PostMilestoneAction(actionTimestamp);
                }
                else if (_transportDetailEndpoint == TransportDetailEndpoint.SubmitMilestoneMeta)
                {
                    await PutMilestoneMeta(actionTimestamp);
                }
            }

            // Runs on every return from a pushed page. After a submit this follows the reload that
            // the submit method already did itself.
            await InitMilestoneDetail();
        }

        /// <summary>
        /// Sends the remembered ActionArt with the picked timestamp for this Leistung and
        /// milestone, then reloads. Failures in the post or the reload go to
        /// HandleMilestoneDetailError instead of propagating, and the finally block closes the
        /// service-call UI in both cases.
        /// </summary>
        private async Task PostMilestoneAction(string actionTimestap)
        {
            try
            {
                PrepareServiceCallUi();
                await _seltarelService.PostMilestoneAction(_leistungId, _milestoneId, _selectedMilestoneActionArt, actionTimestap);
                await InitMilestoneDetail();
            }
            catch (Exception e)
            {
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Called with the picked timestamp from ReverseInit and with null from ResetMilestoneMeta,
        /// so a reset sends no timestamp to the Seltarel service. Errors and the UI state are
        /// handled as in PostMilestoneAction.
        /// </summary>
        private async Task PutMilestoneMeta(string actionTimestap = null)
        {
            try
            {
                PrepareServiceCallUi();
                await _seltarelService.PutMilestoneMeta(_leistungId, _milestoneId, actionTimestap);
                await InitMilestoneDetail();
            }
            catch (Exception e)
            {
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// Finds the tapped action by Id and remembers its ActionArt. It then opens the picker,
        /// limited to the range from one month ago up to now, both measured as current time in the
        /// milestone's Zeitzone. For example, at 10:00 on the 15th there, the earliest choice is
        /// 10:00 on the 15th of the previous month, and no future time can be picked. AddMonths
        /// clamps the day, so the 31st becomes the last day of a shorter month.
        /// </summary>
        private async Task OpenDateTimeMilestoneAction(int milestoneActionId)
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;
            var milestoneAction = MilestoneActions.FirstOrDefault(x => x.Id == milestoneActionId);
            _selectedMilestoneActionArt = milestoneAction.ActionArt;
            var currentDateTimeDeviceZone = Helpers.TransportDetail.GetMilestoneZoneDateTime(Zeitzone);
            var minimumDateTime = currentDateTimeDeviceZone.AddMonths(-1);
            _transportDetailEndpoint = TransportDetailEndpoint.SubmitMilestoneAction;
            // The picker receives six values: minimum, maximum, zone, endpoint, view model and
            // action art. Its answer comes back later through ReverseInit, which reads the
            // endpoint set just above.
            await CoreMethods.PushPageModel<DateTimePickerPopUpPageModel>(new object[] { minimumDateTime, currentDateTimeDeviceZone, Zeitzone, _transportDetailEndpoint, TransportDetailViewModel, _selectedMilestoneActionArt }, true, true);
            _isBusy = false;
        }

        /// <summary>
        /// Opens the same picker for milestone meta. The lower bound is one day before the current
        /// zone time and the upper bound is DateTime.MaxValue, so future times are allowed. It
        /// passes five values, without an action art.
        /// </summary>
        private async Task OpenDateTimeMilestoneMeta()
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;
            var minimumDateTime = Helpers.TransportDetail.GetMilestoneZoneDateTime(Zeitzone);
            minimumDateTime = minimumDateTime.AddDays(-1);
            var maximumDateTime = DateTime.MaxValue;
            _transportDetailEndpoint = TransportDetailEndpoint.SubmitMilestoneMeta;
            await CoreMethods.PushPageModel<DateTimePickerPopUpPageModel>(new object[] { minimumDateTime, maximumDateTime, Zeitzone, _transportDetailEndpoint, TransportDetailViewModel }, true, true);
            _isBusy = false;
        }

        private void LoadingTimesHeaderTapped()
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;

            // Later taps find the latch already set and change nothing.
            if (!IsLoadingTimesHeaderTapped)
            {
                IsLoadingTimesHeaderTapped = true;
            }

            _isBusy = false;
        }

        /// <summary>
        /// Sends the meta without a timestamp. _isBusy stays set through the request and the
        /// reload, so other handlers are ignored meanwhile.
        /// </summary>
        private async Task ResetMilestoneMeta()
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;
            await PutMilestoneMeta();
            _isBusy = false;
        }

        /// <summary>
        /// Maps a tab position to the view to show. For BELADESTELLE and ENTLADESTELLE, tab 2 shows
        /// view 3 and logs no analytics. Every other case shows the view with the tab's own index
        /// and logs that tab's icon key. For example, a loading point with tabs milestones, pin,
        /// load gets view 3 for its third tab, while a train milestone with milestones, pin, train
        /// gets view 2 and logs train.
        /// </summary>
        private void SelectedTabChanged(int selectedTabIndex)
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;

            if (selectedTabIndex == 2)
            {
                if (_milestoneDetail.ActionCategory == AktionsKategorien.ENTLADESTELLE || _milestoneDetail.ActionCategory == AktionsKategorien.BELADESTELLE)
                {
                    SelectedViewModelIndex = 3;
                    _isBusy = false;
                    return;
                }
            }

            SelectedViewModelIndex = selectedTabIndex;
            Analytics.LogFirebaseEventWGSActionPanel(TabIcons[selectedTabIndex]);
            _isBusy = false;
        }

        /// <summary>
        /// Opens the freight documents page non-modally with the status response, the Leistung id
        /// and the full transport info. It then logs two analytics events keyed by PositionsNummer.
        /// </summary>
        private async Task OpenFreightDocuments()
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;
            var initArgs = new object[3] { _freightDocumentStatusResponse, _leistungId, _transportFullInfo };
            await CoreMethods.PushPageModel<FreightDocumentsPageModel>(initArgs, false, true);
            Analytics.LogFirebaseEventWGSOpenDocument("document_freight", "icon_panel", _transportFullInfo.PositionsNummer);
            Analytics.LogFirebaseEventScreenViewDocuments("report_freight_documents", "transports", _transportFullInfo.PositionsNummer);
            _isBusy = false;
        }

        /// <summary>
        /// Opens the reports popup only while the action's trailer check is open. Otherwise the tap
        /// just sets and clears the busy flag. The popup receives the OK visibility flag, the
        /// Leistung id, this detail and the transport info.
        /// </summary>
        private async Task OpenTrailerCheck(MilestoneAction milestoneAction)
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;

            if (milestoneAction.IsTrailerCheckOpen)
            {
                var navargs = new object[4] { _isVisibleTrailerCheckOk, _leistungId, _milestoneDetail, _transportFullInfo };
                await CoreMethods.PushPageModel<ReportsPopupPageModel>(navargs, true, true);
                Analytics.LogFirebaseEventWGSOpenDocument("trailer_check", "icon_panel", _transportFullInfo.PositionsNummer);
                Analytics.LogFirebaseEventScreenViewDocuments("trailer_check", "transports", _transportFullInfo.PositionsNummer);
            }

            _isBusy = false;
        }

        /// <summary>
        /// Opens LasiPageModel only when the action's Lasi report is not yet submitted. Taps on
        /// submitted actions do nothing.
        /// </summary>
        private async Task OpenLasi(MilestoneAction milestoneAction)
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;

            if (!milestoneAction.IsLasiSubmited)
            {
                var initArgs = new object[2] { _leistungId, _transportFullInfo };
                await CoreMethods.PushPageModel<LasiPageModel>(initArgs, false, true);
                Analytics.LogFirebaseEventWGSOpenDocument("document_load_securing", "icon_panel", _transportFullInfo.PositionsNummer);
                Analytics.LogFirebaseEventScreenViewDocuments("report_load_securing", "transports", _transportFullInfo.PositionsNummer);
            }

            _isBusy = false;
        }

        /// <summary>
        /// Downloads one Lasi file as base64 and shows it on the PDF page. The local name is the
        /// WebKey with spaces replaced by underscores, plus .pdf, so a WebKey of "A B" becomes
        /// A_B.pdf in the cache directory. Any failure, including invalid base64, hides the loading
        /// dialog, goes to HandleMilestoneDetailError and clears the busy flag.
        /// </summary>
        private async Task OpenFile(LasiAdminFileDetailsResponse fileDetails)
        {
            try
            {
                // The busy check sits inside the try, and returning here touches neither the
                // loading dialog nor the flag.
                if (_isBusy)
                {
                    return;
                }

                _isBusy = true;
                UserDialogs.Instance.ShowLoading(Constants.LoadingIndicatorText);
                var documentPath = Path.Combine(FileSystem.CacheDirectory, $"{fileDetails.WebKey.Replace(" ", "_")}.pdf");
                var directoryInfo = new DirectoryInfo(FileSystem.CacheDirectory);
                // GetFiles lists only the top-level files of the cache directory. Every one of
                // them is deleted before the new file is written, while subdirectories and their
                // contents stay.
                var fileInfos = directoryInfo.GetFiles();

                foreach (var fileInfo in fileInfos)
                {
                    fileInfo.Delete();
                }

                var lasiFileResponse = await _lasiAdminService.GetLasiFile(fileDetails.FileId);
                // Decodes the whole file in memory and overwrites any file already at that path.
                File.WriteAllBytes(documentPath, Convert.FromBase64String(lasiFileResponse.LasiFileBase64));

                if (File.Exists(documentPath))
                {
                    var parameter = $"file:///{documentPath}";
                    await CoreMethods.PushPageModel<PdfDocumentPageModel>(parameter, false, true);
                }

                UserDialogs.Instance.HideLoading();
                _isBusy = false;
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
                _isBusy = false;
            }
        }

        /// <summary>
        /// Opens the platform map app at the milestone coordinates through MAUI's Map.OpenAsync. A
        /// missing latitude or longitude, or an exception while opening, shows the same translated
        /// alert. The early return still runs the finally block, which hides the loading dialog and
        /// clears the busy flag.
        /// </summary>
        private async Task OpenExternalMap()
        {
            try
            {
                if (_isBusy)
                {
                    return;
                }

                _isBusy = true;
                UserDialogs.Instance.ShowLoading(Constants.LoadingIndicatorText);

                if (!Latitude.HasValue || !Longitude.HasValue)
                {
                    UserDialogs.Instance.Alert(TranslationsService.Translate("karte_standort_nicht_verfuegbar"));
                    _isBusy = false;
                    return;
                }

                await Map.OpenAsync(Latitude.Value, Longitude.Value);
            }
            catch (Exception)
            {
                UserDialogs.Instance.Alert(TranslationsService.Translate("karte_standort_nicht_verfuegbar"));
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
                _isBusy = false;
            }
        }

        /// <summary>
        /// Reloads the storyline and re-enters Init with the refreshed item of the same Id, keeping
        /// the tab of the current view index. FirstOrDefault returns null if the item is no longer
        /// in the storyline, and the assignment on the next line then throws.
        /// </summary>
        private async Task InitMilestoneDetail()
        {
            await TransportDetailViewModel.GetStoryline();
            var milestoneDetail = TransportDetailViewModel.MilestoneDetailItems.FirstOrDefault(x => x.Id == _id);
            milestoneDetail.TransportDetailViewModel = TransportDetailViewModel;
            // View 3 only appears for tab 2 of a loading or unloading point, so it maps back to
            // tab 2, and every other view index equals its tab index. If Lasi files are present, a
            // restored tab 2 makes PopulateLasiData call ChangeOrder(1) again.
            Init(new object[] { milestoneDetail, SelectedViewModelIndex == 3 ? 2 : SelectedViewModelIndex });
        }

        /// <summary>
        /// Wraps each weekday's LoadingTime, Monday through Sunday in that order, and skips days
        /// that are null. A null input gives an empty list. IsSpecial means the day has a non-blank
        /// SpecialTimeSlotDescription. IsToday compares the name of the DayOfWeek value, which is
        /// English on any device culture, with the day's name. On a Wednesday with Monday and
        /// Wednesday set, the list has two entries and only the second is today.
        /// </summary>
        private List<LoadingTimeExtended> LoadingTimesToLoadingTimesExtendedList(LoadingTimes loadingTimes)
        {
            List<LoadingTimeExtended> loadingTimesExtended = [];

            if (loadingTimes == null)
            {
                return loadingTimesExtended;
            }

            // Read once, so every day is compared against the same local time even if the method
            // runs across midnight.
            var now = DateTime.Now;

            if (loadingTimes.Monday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Monday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Monday";
                loadingTime.LoadingTime = loadingTimes.Monday;
                // Side effect: fills TodaysTimes when this day is today.
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Monday);
                loadingTimesExtended.Add(loadingTime);
            }

            if (loadingTimes.Tuesday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Tuesday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Tuesday";
                loadingTime.LoadingTime = loadingTimes.Tuesday;
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Tuesday);
                loadingTimesExtended.Add(loadingTime);
            }

            if (loadingTimes.Wednesday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Wednesday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Wednesday";
                loadingTime.LoadingTime = loadingTimes.Wednesday;
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Wednesday);
                loadingTimesExtended.Add(loadingTime);
            }

            if (loadingTimes.Thursday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Thursday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Thursday";
                loadingTime.LoadingTime = loadingTimes.Thursday;
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Thursday);
                loadingTimesExtended.Add(loadingTime);
            }

            if (loadingTimes.Friday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Friday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Friday";
                loadingTime.LoadingTime = loadingTimes.Friday;
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Friday);
                loadingTimesExtended.Add(loadingTime);
            }

            if (loadingTimes.Saturday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Saturday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Saturday";
                loadingTime.LoadingTime = loadingTimes.Saturday;
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Saturday);
                loadingTimesExtended.Add(loadingTime);
            }

            if (loadingTimes.Sunday != null)
            {
                var loadingTime = new LoadingTimeExtended();
                loadingTime.IsSpecial = !string.IsNullOrWhiteSpace(loadingTimes.Sunday.SpecialTimeSlotDescription);
                loadingTime.IsToday = now.DayOfWeek.ToString() == "Sunday";
                loadingTime.LoadingTime = loadingTimes.Sunday;
                SetTodaysTimesString(loadingTime.IsSpecial, loadingTime.IsToday, loadingTimes.Sunday);
                loadingTimesExtended.Add(loadingTime);
            }

            return loadingTimesExtended;
        }

        /// <summary>
        /// Zero or negative minutes give a dash. Otherwise whole hours and leftover minutes are
        /// written as two digits, each followed directly by its translated unit, after the
        /// translated today prefix, and hours are left out when zero. For example, 135 gives hours
        /// 2 and minutes 15, so "prefix: 02unit 15unit", and 45 gives only "45" with the minute
        /// unit. D2 sets a minimum width, so 1500 minutes shows 25 hours.
        /// </summary>
        private string GetAverageStopTimeFormatted(int averageStopTimeInMinutes)
        {
            if (averageStopTimeInMinutes <= 0)
            {
                return "-";
            }

            int hours = (averageStopTimeInMinutes / 60);
            int minutes = (averageStopTimeInMinutes % 60);
            var averageStopTimeFormatted = $"{TranslationsService.Translate("heute")}: ";

            if (hours > 0)
            {
                averageStopTimeFormatted += $"{hours:D2}{TranslationsService.Translate("std")} ";
            }

            averageStopTimeFormatted += $"{minutes:D2}{TranslationsService.Translate("min__39612")}";
            return averageStopTimeFormatted;
        }

        /// <summary>
        /// Fills the booking captions and values from the terminal response. The pickup code and
        /// ticket number rows are visible only for non-blank values, and the company caption
        /// depends on whether the type is Train or Ferry.
        /// </summary>
        private void PopulateTerminalMilestoneData(TerminalMilestoneResponse terminalMilestone, TerminalMilestoneType type)
        {
            ReservationDetailsTitle = TranslationsService.Translate("details_zur_buchung");
            PickupCodeTitle = TranslationsService.Translate("abholcode");
            PickupCodeValue = terminalMilestone.PickupCode;
            IsVisiblePickupCode = !string.IsNullOrWhiteSpace(terminalMilestone.PickupCode);
            TicketNumberTitle = TranslationsService.Translate("ticketnummer");
            TicketNumberValue = terminalMilestone.TicketNumber;
            IsVisibleTicketNumber = !string.IsNullOrWhiteSpace(terminalMilestone.TicketNumber);
            IntermodalStatusTitle = TranslationsService.Translate("status");
            IntermodalBookingStatusTitle = TranslationsService.Translate("buchungsstatus");
            CompanyTitle = TranslationsService.Translate((type == TerminalMilestoneType.Train) ? "bahngesellschaft" : "faehrgesellschaft");
            AccompaniedTitle = TranslationsService.Translate("begleitet");
            AccompaniedValue = TranslationsService.Translate((terminalMilestone.Accompanied) ? "ja_1" : "nein_1");
            TrailerLicenseTitle = TranslationsService.Translate("fahrzeugtyp_trailer");
            IluCodeTitle = TranslationsService.Translate("ilucode__48099");
            TractorUnitLicensePlateTitle = TranslationsService.Translate("fahrzeugaufbau_zugmaschine");
            PlanTitle = TranslationsService.Translate("fahrplan");
            FromCityTitle = TranslationsService.Translate("von");
            ToCityTitle = TranslationsService.Translate("nach");
            DepartureTimeTitle = TranslationsService.Translate("abfahrt");

            // Each of the four times is parsed with DateTimeOffset.TryParse under the current
            // culture. It is shown as two-digit day and month, each followed by a dot, then
            // 24-hour time, in the parsed value's own offset and without a year. A value that does
            // not parse leaves the previous text.
            if (DateTimeOffset.TryParse(terminalMilestone.DepartureTime, out DateTimeOffset departureTimeValue))
            {
                DepartureTimeValue = departureTimeValue.ToString("dd.MM. HH:mm");
            }

            ArrivalTimeTitle = TranslationsService.Translate("ankunft");

            if (DateTimeOffset.TryParse(terminalMilestone.ArrivalTime, out DateTimeOffset arrivalTimeValue))
            {
                ArrivalTimeValue = arrivalTimeValue.ToString("dd.MM. HH:mm");
            }

            ClosingTimeTitle = TranslationsService.Translate("closing_time");

            if (DateTimeOffset.TryParse(terminalMilestone.ClosingTime, out DateTimeOffset closingTimeValue))
            {
                ClosingTimeValue = closingTimeValue.ToString("dd.MM. HH:mm");
            }

            ProvidingTimeTitle = TranslationsService.Translate("bereitstellung");

            if (DateTimeOffset.TryParse(terminalMilestone.ProvidingTime, out DateTimeOffset providingTimeValue))
            {
                ProvidingTimeValue = providingTimeValue.ToString("dd.MM. HH:mm");
            }
        }

        /// <summary>
        /// Does nothing unless the day is today. For today, a special slot description replaces the
        /// regular times. Otherwise the slots are joined as Start - End with four spaces between
        /// them: if Start and End render as 08:00 and 12:00, then 13:00 and 17:00, the text is
        /// "08:00 - 12:00    13:00 - 17:00". An empty slot list gives an empty string.
        /// </summary>
        private void SetTodaysTimesString(bool isSpecial, bool isToday, LoadingTime loadingTime)
        {
            if (isToday)
            {
                if (isSpecial)
                {
                    TodaysTimes = loadingTime.SpecialTimeSlotDescription;
                }
                else
                {
                    TodaysTimes = string.Join("    ", loadingTime.TimeSlots.Select(x => x.Start + " - " + x.End));
                }
            }
        }

        /// <summary>
        /// Sets the order captions and then fetches Lasi files when the detail carries
        /// LasiMerkmalIds. The navigation bar appears only with more than one order id, and its
        /// text is one-based: index 1 of 3 reads as the translated order word followed by 2/3. The
        /// goods header count uses 0 when Goods is null.
        /// </summary>
        private async Task PopulateCustomerOrderData(CustomerOrderDtoResponse customerOrder)
        {
            IsVisibleExtraNavigationBar = _milestoneDetail.CustomerOrderIds.Length > 1;
            ExtraNavigationBarText = $"{TranslationsService.Translate("auftrag")} {CurrentOrderIndex + 1}/{_milestoneDetail.CustomerOrderIds.Length}";
            OrderNumberTitle = TranslationsService.Translate("ordrenummer");
            IsVisibleOrderNumber = !string.IsNullOrWhiteSpace(CustomerOrder.CustomerReference);
            AdditionalInformationTitle = TranslationsService.Translate("zusaetzliche_informationen");
            IsVisibleLoadingReference = !string.IsNullOrWhiteSpace(CustomerOrder.MilestoneReference);
            GoodsHeaderText = $"{TranslationsService.Translate("waren")} ({customerOrder.Goods?.Count ?? 0})";
            QuantityTitle = TranslationsService.Translate("menge");
            WeightTitle = TranslationsService.Translate("gewicht");
            WasteCodeTitle = TranslationsService.Translate("abfallschluessel");
            DangerousGoodTitle = TranslationsService.Translate("gefahrgut");
            UnNumberTitle = TranslationsService.Translate("un_nummer");
            DangerClassTitle = TranslationsService.Translate("gefahrgutklasse");
            PackingGroupTitle = TranslationsService.Translate("verpackungsgruppe");

            if (_milestoneDetail.LasiMerkmalIds?.Length > 0)
            {
                // Clearing first raises a change notification, so the previous order's files leave
                // the view while the new request runs. A failed fetch leaves null and skips
                // PopulateLasiData.
                LasiFiles = null;
                LasiFiles = await GetLasiFiles(customerOrder.CustomerOrderId, _milestoneDetail.LasiMerkmalIds);

                if (LasiFiles != null)
                {
                    await PopulateLasiData();
                }
            }
        }

        /// <summary>
        /// Shows the section only for a non-empty file array. A request from Init for tab 2 is
        /// consumed here: the field is reset to 0 before ChangeOrder(1), so when the
        /// PopulateCustomerOrderData run by ChangeOrder reaches this method again, it does not
        /// advance a second time. If another handler holds _isBusy, ChangeOrder returns at once,
        /// but the request is still consumed.
        /// </summary>
        private async Task PopulateLasiData()
        {
            IsVisibleLasiFilesSection = LasiFiles != null && LasiFiles.Any();
            LasiFilesSectionTitle = TranslationsService.Translate("wichtiger_hinweis_zur_ladungssicherung");
            
            if(_initMilestoneDetailTab == 2)
            {
                _initMilestoneDetailTab = 0;
                await ChangeOrder(1);
            }
        }

        /// <summary>
        /// Queries by the detail's AddressId and a point type code, which Init passes as BEL, ENT
        /// or BENT. A failure is reported through HandleMilestoneDetailError and yields null, which
        /// Init treats as having no loading-times data.
        /// </summary>
        private async Task<LoadingTimeResponse> GetLoadingTimes(string loadingPointType)
        {
            try
            {
                return await _loadingTimesService.GetLoadingTimes(_milestoneDetail.AddressId, loadingPointType);
            }
            catch (Exception e)
            {
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
                return null;
            }
        }

        /// <summary>
        /// Fetches booking data by transport id and milestone id. On failure it also hides the
        /// terminal tab before it reports the error and returns null.
        /// </summary>
        private async Task<TerminalMilestoneResponse> GetTerminalMilestones()
        {
            try
            {
                return await _transportPlanService.GetTerminalMilestones(_milestoneDetail.TransportId, _milestoneDetail.MilestoneId);
            }
            catch (Exception e)
            {
                IsVisibleTerminalMilestoneTab = false;
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
                return null;
            }
        }

        /// <summary>
        /// Requests the order by its KundenauftragsId and the first id in
        /// KundenauftragsMeilensteinIds. A null argument returns null without a request. An empty
        /// id list makes First throw, which, like any service error, is reported and yields null.
        /// </summary>
        private async Task<CustomerOrderDtoResponse> GetCustomerOrder(CustomerOrderIds customerOrderIds)
        {
            try
            {
                if (customerOrderIds == null) return null;
                var kundenauftragsId = customerOrderIds.KundenauftragsId;
                var kundenauftragsMeilensteinId = customerOrderIds.KundenauftragsMeilensteinIds.First();
                return await _customerOrderService.GetCustomerOrder(kundenauftragsId, kundenauftragsMeilensteinId);
            }
            catch (Exception e)
            {
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
                return null;
            }
        }

        /// <summary>
        /// Keeps the LasiMerkmale entries that list the given order among their
        /// KundenAuftragsMeilensteine and sends their LasiMerkmalId values. For example, entries A
        /// (orders X and Y) and B (order Z) with order X send only A's id. If nothing matches, an
        /// empty array is sent.
        /// </summary>
        private async Task<LasiAdminFileDetailsResponse[]> GetLasiFiles(string kundenauftragsId, LasiMerkmale[] lasiMerkmaleIds)
        {
            try
            {
                var lasiMerkmaleIdList = lasiMerkmaleIds.Where(x => x.KundenAuftragsMeilensteine.Any(y => y.KundenauftragsId == kundenauftragsId)).Select(x => x.LasiMerkmalId).ToArray();
                return await _lasiAdminService.GetLasiFilesByLanguageCode(lasiMerkmaleIdList);
            }
            catch (Exception e)
            {
                await TransportDetailViewModel.HandleMilestoneDetailError(e);
                return null;
            }
        }

        /// <summary>
        /// Steps through the detail's customer orders with wrap-around. With three ids, -1 from
        /// index 0 goes to 2 and +1 from index 2 goes to 0. The index is committed only after the
        /// new order has loaded, so a failed load keeps the old index while CustomerOrder has
        /// already become null. The nested PopulateCustomerOrderData runs while _isBusy is still
        /// set.
        /// </summary>
        private async Task ChangeOrder(int difference)
        {
            if (_isBusy)
            {
                return;
            }

            _isBusy = true;
            var tempCurrentOrderIndex = CurrentOrderIndex + difference;

            if (tempCurrentOrderIndex < 0)
            {
                tempCurrentOrderIndex = _milestoneDetail.CustomerOrderIds.Length - 1;
            }

            if (tempCurrentOrderIndex >= _milestoneDetail.CustomerOrderIds.Length)
            {
                tempCurrentOrderIndex = 0;
            }

            CustomerOrder = await GetCustomerOrder(_milestoneDetail.CustomerOrderIds[tempCurrentOrderIndex]);

            if (CustomerOrder != null)
            {
                CurrentOrderIndex = tempCurrentOrderIndex;
                await PopulateCustomerOrderData(CustomerOrder);
            }

            _isBusy = false;
        }

        /// <summary>
        /// The only command handler without the _isBusy guard. It passes straight through to
        /// GuestSession.Close.
        /// </summary>
        private async Task CloseGuestSession()
        {
            await GuestSession.Close();
        }
    }
}
