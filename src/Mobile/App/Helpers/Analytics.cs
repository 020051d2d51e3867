/*
 * Defines Firebase analytics event names, parameter keys and fixed parameter values, and provides
 * static helpers that pack arguments into Parameter arrays and send them through
 * App.Firebase.LogEvent. SetUserAnalyticsProperty maps the user's Berechtigungsset id to a segment
 * user property, then awaits LogFirebaseUserSessionInformation. That method reads language,
 * support flag, partner number and partner country from a settings repository, hashes the user id,
 * and logs one session event. The repository sits in a static field that is filled once, the first
 * time the class is used, so App.ServiceProvider must already be built by then. Each other helper
 * is a single event call with no shared state.
 */
using System.Security.Cryptography;
using System.Text;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Helpers;

/// <summary>
/// Holds only constants and static members, so callers use it through the class name and never need
/// an instance.
/// </summary>
public class Analytics
{
    #region Const

    #region Event names

    #region WGS

    public const string EventAppOpen = "app_open";
    public const string EventAppSleep = "app_sleep";

    /// <summary>
    /// Key and values for the segment user property. Both SetUserAnalyticsProperty and
    /// GetUserPropertySegment map permission-set ids 1, 2 and 4 to driver, admin and driver_admin
    /// respectively.
    /// </summary>
    public const string UserPropertySegment = "user_segment";
    public const string UserPropertyDriver = "driver";
    public const string UserPropertyAdmin = "admin";
    public const string UserPropertyDriverAdmin = "driver_admin";
    public const string UserPropertyGuest = "guest";

    /// <summary>
    /// Shared event name for every ScreenView helper below; those helpers differ only in which
    /// extra parameters they attach.
    /// </summary>
    public const string EventScreenView = "screen_view";

    /// <summary>
    /// The ParameterFirebaseScreen* constants are screen names, while the ParameterWGS* constants
    /// are parameter keys. The two groups are distinct strings.
    /// </summary>
    public const string ParameterWGSScreen = "WGS_screen";
    public const string ParameterFirebaseScreenSettings = "settings";
    public const string EventWGSTruckerPointLink = "WGS_trucker_point_link";
    public const string EventWGSTermsOfUse = "WGS_terms_of_use";
    public const string EventWGSPrivacyPolicyLink = "WGS_privacy_policy_link";
    public const string EventWGSContactLink = "WGS_contact_link";
    public const string EventWGSLogout = "WGS_logout";

    public const string ParameterFirebaseScreenPersonalDetails = "personal_details";
    public const string EventWGSPersonalDetailsUpdated = "WGS_personal_details_updated";

    public const string ParameterFirebaseScreenIdUpload = "id_upload";

    public const string EventWGSOpenNewId = "WGS_open_new_id";

    public const string EventWGSChoseIdType = "WGS_chose_idtype";
    /// <summary>
    /// Key for the chosen id type; the four constants after it are the values it can carry.
    /// </summary>
    public const string ParameterWGSIdType = "WGS_id_type";
    public const string ParameterWGSIdTypePersonalId = "personal_id";
    public const string ParameterWGSIdTypeSamsungDid = "samsung_did";
    public const string ParameterWGSIdTypeDriverLicense = "driver_license";
    public const string ParameterWGSIdTypePassport = "passport";

    public const string EventWGSAddNewId = "WGS_add_new_id";

    public const string ParameterFirebaseScreenPassword = "password";
    public const string EventWGSSetPassword = "WGS_set_password";

    public const string ParameterFirebaseScreenTruckerpoints = "truckerpoints";
    public const string EventWGSTruckerPoints = "WGS_trucker_point";
    /// <summary>
    /// Keys filled by LogFirebaseEventWGSTruckerPoints: the reward number goes under the first key
    /// and the action key under the second.
    /// </summary>
    public const string ParameterWGSTruckerPointsNumber = "WGS_trucker_point_number";
    public const string ParameterWGSTruckerPointsAction = "WGS_trucker_point_action";

    public const string ParameterFirebaseScreenPois = "pois";
    public const string ParameterFirebaseScreenPoisMapView = "pois_map_view";
    public const string ParameterFirebaseScreenPoisMapList = "pois_map_list";
    public const string EventWGSPoisDetails = "WGS_pois_details";
    /// <summary>
    /// ParameterWGSCategorie is reused as the name key by LogFirebaseEventWGSActionFilter, not only
    /// by the points-of-interest details event.
    /// </summary>
    public const string ParameterWGSCategorie = "WGS_categorie";
    public const string ParameterWGSPoisName = "WGS_pois_name";

    public const string ParameterFirebaseScreenPoisFilter = "pois_filter";
    public const string EventWGSPoisFilter = "WGS_pois_filter";
    /// <summary>
    /// LogFirebaseEventWGSActionFilter turns its bool into these strings: true sends "on" and false
    /// sends "off".
    /// </summary>
    public const string ParameterWGSToggle = "WGS_toggle";
    public const string ParameterWGSToggleOn = "on";
    public const string ParameterWGSToggleOff = "off";

    public const string EventWGSGpsTracker = "WGS_gps_tracker";
    public const string ParameterWGSGpsStatus = "WGS_gps_status";

    public const string ParameterFirebaseScreenContactSearch = "contact_search";
    public const string EventWGSSearchContact = "WGS_search_contact";
    /// <summary>
    /// These four from/to keys are shared by the search, add and delete contact events. Each of
    /// those events sends the same four-parameter layout.
    /// </summary>
    public const string ParameterWGSFromCountry = "WGS_fromcountry";
    public const string ParameterWGSFromZip = "WGS_fromzip";
    public const string ParameterWGSToCountry = "WGS_tocountry";
    public const string ParameterWGSToZip = "WGS_tozip";
    public const string EventWGSErrorMessage = "WGS_error_message";

    public const string ParameterFirebaseScreenContactDetails = "contact_details";
    public const string EventWGSAddContact = "WGS_add_contact";
    public const string EventWGSActionContact = "WGS_action_contact";
    public const string ParameterWGSActionContactType = "WGS_type";
    public const string ParameterWGSActionContactTypePhone = "phone";
    public const string ParameterWGSActionContactTypeEmail = "email";
    public const string ParameterWGSActionContactTypeDownload = "download";
    public const string EventWGSClickInfoMessage = "WGS_click_infomessage";
    /// <summary>
    /// These two parameter keys have the same strings as EventWGSAddContact and
    /// EventWGSDeleteContact. Changing one of them does not change the other.
    /// </summary>
    public const string ParameterWGSAddContact = "WGS_add_contact";
    public const string ParameterWGSDeleteContact = "WGS_delete_contact";
    public const string ParameterWGSOk = "ok";
    public const string ParameterWGScancel = "cancel";

    public const string ParameterFirebaseScreenContactList = "contact_list";
    /// <summary>
    /// Event name used by LogFirebaseEventWGSDeleteContact.
    /// </summary>
    public const string EventWGSDeleteContact = "WGS_delete_contact";

    public const string ParameterFirebaseScreenVideoTutorial = "video_tutorial";
    public const string ParameterFirebaseScreenLogin = "login";
    public const string ParameterFirebaseScreenLanguage = "language";
    public const string ParameterFirebaseScreenGuidedTour = "guided_tour";
    public const string ParameterFirebaseScreenMenu = "menu";
    public const string ParameterFirebaseScreenBurgerMenu = "burger_menu";
    public const string EventWGSLoginSuccess = "WGS_login_success";
    public const string EventWGSActionClose = "WGS_action_close";
    public const string EventWGSActionVideoClick = "WGS_action_video_click";
    public const string EventWGSActionReturn = "WGS_action_return";
    public const string EventWGSLanguageSelect = "WGS_language_select";
    public const string ParameterWGSLanguageNew = "WGS_language_new";
    public const string EventWGSPasswortLink = "WGS_passwort_link";
    public const string EventWGSOpenSettings = "WGS_open_settings";
    public const string ParameterWGSAppLocation = "WGS_app_location";
    public const string ParameterTitlebarSettings = "titlebar";
    public const string EventWGSOpenBurger = "WGS_open_burger";
    public const string EventWGSLtNowLink = "WGS_ltnow_link";
    public const string EventWGSActionStartseite = "WGS_action_startseite";
    public const string EventWGSSessionInformation = "WGS_session_information";
    /// <summary>
    /// Keys for the session-information event. LogFirebaseUserSessionInformation fills all six of
    /// them in this order.
    /// </summary>
    public const string ParameterWGSPseudoID = "WGS_pseudoID";
    public const string ParameterWGSCountry = "WGS_country";
    public const string ParameterWGSPartnerNumber = "WGS_partnerNumber";
    public const string ParameterWGSUserLanguage = "WGS_userLanguage";
    public const string ParameterWGSUserGroup = "WGS_userGroup";
    public const string ParameterWGSSupportToolUser = "WGS_supportToolUser";
    public const string EventWGSSupportRequestSent = "WGS_support_request_sent";
    /// <summary>
    /// Keys filled by LogFirebaseEventWGSSupportRequestSent: topic, category and star score.
    /// </summary>
    public const string ParameterWGSHelpRequest = "WGS_help_request";
    public const string ParameterWGSSubjectListing = "WGS_subject_listing";
    public const string ParameterWGSStarsRating = "WGS_stars_rating";

    public const string ParameterFirebaseScreenTrainingDocuments = "training_documents";
    public const string ParameterWGSScreenName = "WGS_screen_name";
    public const string ParameterWGSVideoName = "WGS_video_name";
    public const string ParameterDriverHandbook = "fahrerhandbuch";

    public const string ParameterFirebaseScreenTransportOverview = "transport_overview";
    public const string ParameterFirebaseScreenTransportFilter = "transport_filter";
    public const string EventWGSActionClickPeriod = "WGS_action_clickPeriod";
    public const string ParameterWGSButtonPeriod = "WGS_button_period";
    /// <summary>
    /// Values for the period button key.
    /// </summary>
    public const string ParameterYesterday = "yesterday";
    public const string ParameterToday = "today";
    public const string ParameterTomorrow = "tomorrow";
    public const string ParameterAll = "all";
    public const string EventWGSActionFilter = "WGS_action_filter";
    public const string ParameterSendFreightDocument = "send_freight_document";
    public const string ParameterSendRejectedFreightDocument = "send_freight_document_rejected";
    public const string ParameterTrailerCheck = "trailercheck";
    public const string ParameterDocumentationSecureLoad = "documentation_secure_load";
    public const string ParameterConfirmArrival = "confirm_arrival";
    public const string ParameterConfirmDeparture = "confirm_departure";
    public const string ParameterConfirmArrivalDeparture = "confirm_arrival_departure";
    /// <summary>
    /// Although named like values, these four strings are used as parameter keys by
    /// LogFirebaseEventWGSFilterLoadingItem.
    /// </summary>
    public const string ParameterTransportsRoadLoadingOnly = "road_loading_only";
    public const string ParameterTransportsRoadUnLoadingOnly = "road_off_loading_only";
    public const string ParameterTransportsTruckingLoadingOnly = "trucking_loading_only";
    public const string ParameterTransportsTruckingUnLoadingOnly = "trucking_off_loading_only";

    public const string EventWGSFilterLoadingItem = "WGS_filter_loadingitem";
    /// <summary>
    /// Keys for the loading-item filter event; each one carries one LeistungenFilter flag or the
    /// search text.
    /// </summary>
    public const string ParameterWGSSearchingFor = "WGS_searching_for";
    public const string ParameterWGSSendFreightDocument = "WGS_send_freight_document";
    public const string ParameterWGSSendRejectedFreightDocument = "WGS_send_freight_document_rejected";
    public const string ParameterWGSTrailerCheck = "WGS_trailercheck";
    public const string ParameterWGSDocumentationSecureLoad = "WGS_documentation_secure_load";
    /// <summary>
    /// Both the arrival and departure keys are filled from the same single filter property, so they
    /// always log equal values.
    /// </summary>
    public const string ParameterWGSConfirmArrival = "WGS_confirm_arrival";
    public const string ParameterWGSConfirmDeparture = "WGS_confirm_departure";

    /// <summary>
    /// Carries the result count passed to LogFirebaseEventWGSFilterLoadingItem.
    /// </summary>
    public const string ParameterWGSNbOfResults = "WGS_nb_of_results";

    public const string ParameterTrue = "true";

    public const string ParameterFalse = "false";

    public const string ParameterFirebaseScreenLoadDetail = "load_detail";

    /// <summary>
    /// Position-number key shared by the document, set-info and several screen-view events.
    /// </summary>
    public const string ParameterWGSPosNumber = "WGS_pos_number";

    public const string EventWGSOpenActionMenu = "WGS_open_actions_menu";

    public const string EventWGSOpenLoadContract = "WGS_open_loadContract";
    public const string EventWGSOpenMessage = "WGS_open_message";
    public const string EventWGSActionMessage = "WGS_action_message";

    public const string ParameterWGSMessageType = "WGS_message_type";
    public const string ParameterFirebaseScreenContactDetail = "contact_detail";

    /// <summary>
    /// Keys for LogFirebaseEventWGSActionContact: the channel goes under appliance and the action
    /// under format.
    /// </summary>
    public const string ParameterWGSAppliance = "WGS_appliance";
    public const string ParameterWGSFormat = "WGS_format";

    public const string ParameterMobile = "mobile";
    public const string ParameterCall = "call";
    public const string ParameterMessage = "message";

    public const string EventWGSDocumentOptional = "WGS_document_optional";
    public const string EventWGSDocumentGoodDamage = "WGS_document_good_damage";
    public const string EventWGSDocumentLoadSecuring = "WGS_document_load_securing";
    public const string EventWGSDocumentFreight = "WGS_document_freight";
    public const string EventWGSTrailerDamageSent = "WGS_trailer_damage_sent";
    public const string EventWGSTrailerOk = "WGS_trailer_ok";

    /// <summary>
    /// Screen-class key sent alongside the screen name in the document and trailer screen-view
    /// events.
    /// </summary>
    public const string ParameterWGSScreenClass = "WGS_screen_class";

    public const string ParameterTransports = "transports";
    public const string ParameterTrailer_Check = "trailer_check";
    public const string ParameterReportOptionalDocuments = "report_optional_documents";
    public const string ParameterReportGoodsDamage = "report_goods_damage";
    public const string ParameterReportLoadSecuring = "report_load_securing";
    public const string ParameterReportFreightDocuments = "report_freight_documents";
    public const string ParameterReportTrailerDamaged = "report_trailer_damaged";
    public const string ParameterReportTrailerOk = "report_trailer_ok";

    public const string EventWGSActionPanel = "WGS_action_panel";

    public const string EventWGSSetInfo = "WGS_set_info";
    /// <summary>
    /// Key for LogFirebaseEventWGSActionPanel; the four info constants that follow are its possible
    /// values.
    /// </summary>
    public const string ParameterWGSPanelSelected = "WGS_panel_selected";
    public const string ParameterRouteInfo = "routeinfo";
    public const string ParameterAdressInfo = "adressinfo";
    public const string ParameterLoadInfo = "loadinfo";
    public const string ParameterBookingInfo = "bookinginfo";

    public const string EventWGSOpenDocument = "WGS_open_document";
    /// <summary>
    /// Keys for LogFirebaseEventWGSOpenDocument. ParameterWGSInfoUpdate, two lines below, is used
    /// instead by LogFirebaseEventWGSSetInfo.
    /// </summary>
    public const string ParameterWGSDocumentName = "WGS_document_name";
    public const string ParameterWGSUploadAccess = "WGS_upload_access";
    public const string ParameterWGSInfoUpdate = "WGS_info_update";

    public const string ParameterDocumentFreight = "document_freight";
    public const string ParameterDocumentLoadSecuring = "document_load_securing";
    public const string ParameterDocumentGoodDamage = "document_good_damage";
    public const string ParameterDocumentOptional = "document_optional";
    public const string ParameterIconPanel = "icon_panel";
    public const string ParameterActionsMenu = "actions_menu";
    public const string ParameterLoadSecuringDocumentationRequired = "load_securing_documentation_required";
    public const string ParameterCustomClearanceIsMandatory = "custom_clearance_is_mandatory";
    public const string ParameterNeutralisationRequired = "neutralisation_required";

    public const string ParameterFirebaseScreenTrailerCheckOverview = "trailer_check_overview";
    public const string ParameterFirebaseScreenEnterNewTrailer = "enter_new_trailer";
    /// <summary>
    /// Trailer identifier key, used by the voluntary trailer-check screen view and by the
    /// damage-sent event, where it carries the license plate.
    /// </summary>
    public const string ParameterWGSTrailerId = "WGS_trailer_id";

    /// <summary>
    /// Carries whether the transport continues after a trailer damage report.
    /// </summary>
    public const string ParameterWGSCheckDriving = "WGS_check_driving";
    public const string EventWGSTrailerCheckSent = "WGS_trailer_check_sent";
    public const string EventWGSCloseAction = "WGS_close_action";

    #endregion WGS

    #endregion Event names

    #endregion Const

    #region Services

    /// <summary>
    /// Runs as a static initializer on first use of the class. The `as SettingsRepository` cast
    /// yields null if the service is missing or registered as a different type, and the later
    /// awaits on this field would then throw.
    /// </summary>
    private static ISettingsRepository _settingsRepository =
        App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;

    #endregion

    /// <summary>
    /// Sets the segment user property, then logs session information. Callers must pass a non-null
    /// user, because only Berechtigungsset and its Id are null-checked.
    /// </summary>
    public static async Task SetUserAnalyticsProperty(User user)
    {
        // With no permission set, or no id, the method returns before doing anything, so neither
        // the segment property nor the session event is logged.
        if (user.Berechtigungsset?.Id == null)
        {
            return;
        }

        // Ids other than 1, 2 and 4 fall through without setting a property, but the session event
        // below is still logged; its user group is then an empty string.
        switch (user.Berechtigungsset?.Id)
        {
            case 1:
                App.Firebase.SetUserProperty(UserPropertySegment, UserPropertyDriver);
                break;
            case 2:
                App.Firebase.SetUserProperty(UserPropertySegment, UserPropertyAdmin);
                break;
            case 4:
                App.Firebase.SetUserProperty(UserPropertySegment, UserPropertyDriverAdmin);
                break;
        }

        #region Custom firebase variables for PowerBI

        // Awaited after the property is set, so the property call comes before the session event
        // for the same user.
        await LogFirebaseUserSessionInformation(user);

        #endregion
    }

    /// <summary>
    /// The reward count is sent as an int parameter and the key as a string under a second
    /// parameter.
    /// </summary>
    public static void LogFirebaseEventWGSTruckerPoints(int rewards, string key)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSTruckerPointsNumber, rewards),
            new Parameter(ParameterWGSTruckerPointsAction, key)
        };
        App.Firebase.LogEvent(EventWGSTruckerPoints, parameters);
    }

    public static void LogFirebaseEventWGSPoisDetails(string type, string name)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSCategorie, type),
            new Parameter(ParameterWGSPoisName, name)
        };
        App.Firebase.LogEvent(EventWGSPoisDetails, parameters);
    }

    /// <summary>
    /// Search, add and delete contact all build the same four parameters, in country/zip, from/to
    /// order. Only the event name differs.
    /// </summary>
    public static void LogFirebaseEventWGSSearchContact(string source, string sourceZipCode, string destination,
        string destinationZipCode)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSFromCountry, source),
            new Parameter(ParameterWGSFromZip, sourceZipCode),
            new Parameter(ParameterWGSToCountry, destination),
            new Parameter(ParameterWGSToZip, destinationZipCode)
        };
        App.Firebase.LogEvent(EventWGSSearchContact, parameters);
    }

    public static void LogFirebaseEventWGSAddContact(string source, string sourceZipCode, string destination,
        string destinationZipCode)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSFromCountry, source),
            new Parameter(ParameterWGSFromZip, sourceZipCode),
            new Parameter(ParameterWGSToCountry, destination),
            new Parameter(ParameterWGSToZip, destinationZipCode)
        };
        App.Firebase.LogEvent(EventWGSAddContact, parameters);
    }

    public static void LogFirebaseEventWGSDeleteContact(string source, string sourceZipCode, string destination,
        string destinationZipCode)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSFromCountry, source),
            new Parameter(ParameterWGSFromZip, sourceZipCode),
            new Parameter(ParameterWGSToCountry, destination),
            new Parameter(ParameterWGSToZip, destinationZipCode)
        };
        App.Firebase.LogEvent(EventWGSDeleteContact, parameters);
    }

    /// <summary>
    /// Logging the participant, required for Power BI
    /// </summary>
    /// <param name="user"></param>
    /// <returns></returns>
    public static async Task LogFirebaseUserSessionInformation(User user)
    {
        // Each setting is awaited in turn from the shared static repository; a null repository
        // fails here, on the first call.
        var language = await _settingsRepository.GetLanguageCode();
        var isSupport = await _settingsRepository.GetIsSupportUser();
        var partnerNumber = await _settingsRepository.GetPartnerNumber();
        // SHA-256 of the UTF-8 bytes of the id's string form, rendered by Convert.ToHexString as
        // 64 uppercase hex characters. The same id always gives the same pseudonym, and the raw id
        // itself is not sent.
        var id = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(user.Id.ToString())));
        // Same mapping as the switch in SetUserAnalyticsProperty, but returned as a string; for
        // example, id 4 gives "driver_admin".
        var segment = GetUserPropertySegment(user);
        var partnerCountry = await _settingsRepository.GetPartnerCountryCode();
        // The ! only silences the nullable warning, so a stored partner number is a precondition
        // of .Value. The language code must also be non-null for ToUpper; for example, "de" is
        // sent as "DE".
        var parameters = new[]
        {
            new Parameter(ParameterWGSPseudoID, id),
            new Parameter(ParameterWGSCountry, partnerCountry),
            new Parameter(ParameterWGSPartnerNumber, partnerNumber!.Value),
            new Parameter(ParameterWGSUserLanguage, language.ToUpper()),
            new Parameter(ParameterWGSUserGroup, segment),
            new Parameter(ParameterWGSSupportToolUser, isSupport)
        };
        App.Firebase.LogEvent(EventWGSSessionInformation, parameters);
    }

    /// <summary>
    /// Returns the segment string for a permission-set id: 1 gives driver, 2 gives admin and 4
    /// gives driver_admin. A missing set or id, or any other id, returns an empty string rather
    /// than null.
    /// </summary>
    private static string GetUserPropertySegment(User user)
    {
        if (user.Berechtigungsset?.Id == null)
        {
            return string.Empty;
        }

        switch (user.Berechtigungsset?.Id)
        {
            case 1:
                return UserPropertyDriver;
            case 2:
                return UserPropertyAdmin;
            case 4:
                return UserPropertyDriverAdmin;
        }

        return string.Empty;
    }

    /// <summary>
    /// Logs a filter toggle: the name goes under the category key and the bool becomes "on" or
    /// "off".
    /// </summary>
    public static void LogFirebaseEventWGSActionFilter(string name, bool value)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSCategorie, name),
            new Parameter(ParameterWGSToggle, value ? ParameterWGSToggleOn : ParameterWGSToggleOff)
        };
        App.Firebase.LogEvent(EventWGSActionFilter, parameters);
    }

    /// <summary>
    /// Sends twelve parameters: the search text, ten filter flags in their raw types, and the
    /// result count. Two of the keys take the same arrival/departure flag.
    /// </summary>
    public static void LogFirebaseEventWGSFilterLoadingItem(LeistungenFilter _transportsFilter, int count)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSSearchingFor, _transportsFilter.TextSearch),
            new Parameter(ParameterWGSSendFreightDocument, _transportsFilter.IncludeSendFreightDocuments),
            new Parameter(ParameterWGSSendRejectedFreightDocument, _transportsFilter.IncludeSendRejectedFreightDocuments),
            new Parameter(ParameterWGSTrailerCheck, _transportsFilter.IncludeTrailerCheck),
            new Parameter(ParameterWGSDocumentationSecureLoad, _transportsFilter.IncludeDocumentLoadSecuring),
            new Parameter(ParameterWGSConfirmArrival, _transportsFilter.IncludedRecordArrivalDeparture),
            new Parameter(ParameterWGSConfirmDeparture, _transportsFilter.IncludedRecordArrivalDeparture),
            new Parameter(ParameterTransportsRoadLoadingOnly, _transportsFilter.IncludeTransportsRoadLoadingOnly),
            new Parameter(ParameterTransportsRoadUnLoadingOnly, _transportsFilter.IncludeTransportsRoadUnLoadingOnly),
            new Parameter(ParameterTransportsTruckingLoadingOnly, _transportsFilter.IncludeTransportsTruckingLoadingOnly),
            new Parameter(ParameterTransportsTruckingUnLoadingOnly, _transportsFilter.IncludeTransportsTruckingUnLoadingOnly),
            new Parameter(ParameterWGSNbOfResults, count)
        };
        App.Firebase.LogEvent(EventWGSFilterLoadingItem, parameters);
    }

    /// <summary>
    /// All three arguments are sent as strings exactly as given.
    /// </summary>
    public static void LogFirebaseEventWGSOpenDocument(string document, string access, string positionNumber)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSDocumentName, document),
            new Parameter(ParameterWGSUploadAccess, access),
            new Parameter(ParameterWGSPosNumber, positionNumber)
        };
        App.Firebase.LogEvent(EventWGSOpenDocument, parameters);
    }

    /// <summary>
    /// Maps a panel icon name to an info-panel value. "train" and "ship" both map to bookinginfo.
    /// The match is case-sensitive, and an unknown icon logs no event at all.
    /// </summary>
    public static void LogFirebaseEventWGSActionPanel(string icon)
    {
        switch (icon)
        {
            case "milestones":
                App.Firebase.LogEvent(EventWGSActionPanel, new Parameter(ParameterWGSPanelSelected, ParameterRouteInfo));
                break;
            case "pin":
                App.Firebase.LogEvent(EventWGSActionPanel, new Parameter(ParameterWGSPanelSelected, ParameterAdressInfo));
                break;
            case "train":
            case "ship":
                App.Firebase.LogEvent(EventWGSActionPanel, new Parameter(ParameterWGSPanelSelected, ParameterBookingInfo));
                break;
            case "load":
                App.Firebase.LogEvent(EventWGSActionPanel, new Parameter(ParameterWGSPanelSelected, ParameterLoadInfo));
                break;
        }
    }

    /// <summary>
    /// Screen view carrying the name, class and position number under the custom keys rather than
    /// under Firebase's own screen keys.
    /// </summary>
    public static void LogFirebaseEventScreenViewDocuments(string screenName, string screenClass, string positionNumber)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSScreenName, screenName),
            new Parameter(ParameterWGSScreenClass, screenClass),
            new Parameter(ParameterWGSPosNumber, positionNumber)
        };
        App.Firebase.LogEvent(EventScreenView, parameters);
    }

    public static void LogFirebaseEventWGSActionContact(string channel, string action)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSAppliance, channel),
            new Parameter(ParameterWGSFormat, action)
        };
        App.Firebase.LogEvent(EventWGSActionContact, parameters);
    }

    /// <summary>
    /// The score is passed as a byte, so it is limited to 0–255 before it reaches the parameter.
    /// </summary>
    public static void LogFirebaseEventWGSSupportRequestSent(string topic, string category, byte score)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSHelpRequest, topic),
            new Parameter(ParameterWGSSubjectListing, category),
            new Parameter(ParameterWGSStarsRating, score)
        };
        App.Firebase.LogEvent(EventWGSSupportRequestSent, parameters);
    }

    /// <summary>
    /// The comparison uses culture-sensitive ToLower, so "eintritt" in any casing gives
    /// confirm_arrival, and every other string, including an empty one, gives confirm_departure. A
    /// null milestoneAction throws.
    /// </summary>
    public static void LogFirebaseEventWGSSetInfo(string milestoneAction, string positionNumber)
    {
        var action = milestoneAction.ToLower() == "eintritt" ? ParameterConfirmArrival : ParameterConfirmDeparture;
        var parameters = new[]
        {
            new Parameter(ParameterWGSInfoUpdate, action),
            new Parameter(ParameterWGSPosNumber, positionNumber)
        };

        App.Firebase.LogEvent(EventWGSSetInfo, parameters);
    }

    /// <summary>
    /// Screen view with the name and position number only, without a screen class.
    /// </summary>
    public static void LogFirebaseEventScreenViewWithPositionNumber(string screenName, string positionNumber)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSScreenName, screenName),
            new Parameter(ParameterWGSPosNumber, positionNumber)
        };
        App.Firebase.LogEvent(EventScreenView, parameters);
    }

    /// <summary>
    /// Screen view with the name and class only.
    /// </summary>
    public static void LogFirebaseEventScreenViewTrailerLicense(string screenName, string screenClass)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSScreenName, screenName),
            new Parameter(ParameterWGSScreenClass, screenClass)
        };
        App.Firebase.LogEvent(EventScreenView, parameters);
    }

    /// <summary>
    /// Screen view keyed by trailer id instead of position number, for checks that are not tied to
    /// a transport position.
    /// </summary>
    public static void LogFirebaseEventScreenViewTrailerCheckVoluntary(string screenName, string screenClass, string trailerId)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSScreenName, screenName),
            new Parameter(ParameterWGSScreenClass, screenClass),
            new Parameter(ParameterWGSTrailerId, trailerId)
        };
        App.Firebase.LogEvent(EventScreenView, parameters);
    }

    /// <summary>
    /// Same shape as LogFirebaseEventScreenViewDocuments, sent under the same event name.
    /// </summary>
    public static void LogFirebaseEventScreenViewTrailerCheck(string screenName, string screenClass, string positionNumber)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSScreenName, screenName),
            new Parameter(ParameterWGSScreenClass, screenClass),
            new Parameter(ParameterWGSPosNumber, positionNumber)
        };
        App.Firebase.LogEvent(EventScreenView, parameters);
    }

    /// <summary>
    /// Logs the continue-driving flag as a bool, with the license plate under the trailer-id key.
    /// </summary>
    public static void LogFirebaseEventWGSTrailerDamageSent(bool continueTransport, string licensePlate)
    {
        var parameters = new[]
        {
            new Parameter(ParameterWGSCheckDriving, continueTransport),
            new Parameter(ParameterWGSTrailerId, licensePlate)
        };
        App.Firebase.LogEvent(EventWGSTrailerDamageSent, parameters);
    }
}
