/*
 * Declares an asynchronous store for the app's persisted state: auth and guest session tokens,
 * user and partner data, permission and first-run flags, translations, country lists, maintenance
 * info, GPS push bookkeeping, documents for upload and trucker bonus activities. Most members form
 * a Set/Get pair over one value, and each setter takes the whole value rather than a patch. Every
 * member returns a Task, so both reads and writes are awaited.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Data;
using GalroVex.Shared.Models.Gps;
using GalroVex.Shared.Models.Maintenance;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Zalnorio;

namespace GalroVex.Mobile.App.Interfaces.DataAccess;

public interface ISettingsRepository
{
    Task<string> GetLanguageCode();

    Task SetLanguageCode(string languageCode);

    Task<string> GetAuthToken();

    Task SetAuthToken(string token);

    Task SetGpsAllowed(bool isAllowed);

    Task<bool> GetGpsAllowed();

    /// <summary>
    /// The translation set is stored as one whole dictionary, the same string-to-string shape that
    /// ILanguageRemote.GetTranslations returns.
    /// </summary>
    Task SetTranlationSet(Dictionary<string, string> translations);

    Task<Dictionary<string, string>> GetTranslationSet();
        
    Task SetPlateNumber(string plateNumber);

    Task<string> GetPlateNumber();
        
    Task SetTelematicsPlateNumber(string plateNumber);

    Task<string> GetTelematicsPlateNumber();
        
    Task SetMaintenanceSyncDate(DateTime date);

    /// <summary>
    /// The getter returns DateTime? while SetMaintenanceSyncDate takes a plain DateTime, so callers
    /// must handle a null result; the GPS push and connection date getters below follow the same
    /// shape.
    /// </summary>
    Task<DateTime?> GetMaintenaceSyncDate();

    Task SetMaintenanceInfo(MaintenanceResponse maintenanceInfo);

    Task<MaintenanceResponse> GetMaintenanceInfo();

    /// <summary>
    /// Unlike the dates, the partner number is nullable on both sides, so null can be written as
    /// well as read.
    /// </summary>
    Task SetPartnerNumber(long? partnerNumber);

    Task<long?> GetPartnerNumber();

    Task SetPartnerCountryCode(string countryCode);
        
    Task<string> GetPartnerCountryCode();

    /// <summary>
    /// Writes number and country code in one call, next to the separate setters for each.
    /// </summary>
    Task SetPartner(long? partnerNumber, string countryCode);

    /// <summary>
    /// A Queue keeps countries in the order they were enqueued, and the queue is written back as a
    /// whole through SetLastUsedCountries.
    /// </summary>
    Task<Queue<Country>> GetLastUsedCountries();

    Task SetLastUsedCountries(Queue<Country> countries);

    /// <summary>
    /// Country arrays are kept per language code lng, so GetCountries must be asked with the same
    /// code that was used when storing.
    /// </summary>
    Task SetCountries(Country[] countries, string lng);

    Task<Country[]> GetCountries(string lng);

    Task SetIsSupportUser(bool isSupportUser);

    Task<bool> GetIsSupportUser();

    Task SetUser(User user);

    Task<User> GetUser();

    Task SetConsideredDeviceLanguage(bool lng);

    Task<bool> GetConsideredDeviceLanguage();

    Task SetWarningPopupShown(bool shown);

    Task<bool> GetWarningPopupShown();

    Task SetGuestSessionAuthToken(string guestSessionToken);

    Task<string> GetGuestSessionAuthToken();

    Task SetGuestSessionHash(string guestSessionHash);

    Task<string> GetGuestSessionHash();

    Task SetIsGuestSessionUserAcceptedTermsOfUse(bool isGuestSessionUserAcceptedTermsOfUse);

    Task<bool> GetIsGuestSessionUserAcceptedTermsOfUse();

    Task SetGuestSessionHeadline(string headlineDate);

    Task<string> GetGuestSessionHeadline();

    Task SetTelematicsForOrderDetailsAllowed(bool isAllowed);

    Task<bool> GetTelematicsForOrderDetailsAllowed();

    Task SetIsIOSLocationSettingsLaunched(bool isLaunched);

    Task<bool> GetIsIOSLocationSettingsLaunched();
        
    Task SetIsIOSFirstPermissionRequest(bool isIOSFirstPermissionRequest);

    Task<bool> GetIsIOSFirstPermissionRequest();

    Task SetTransportsLicencePlateList(List<string> loadsLicencePlateList);

    Task<List<string>> GetTransportsLicencePlateList();

    Task SetTransportsServiceIdList(List<string> loadsServiceIdList);

    Task<List<string>> GetTransportsServiceIdList();

    Task SetGuestLicencePlate(string guestLicencePlate);

    Task<string> GetGuestLicencePlate();

    Task SetGuestServiceId(string guestServiceId);

    Task<string> GetGuestServiceId();

    Task SetPoisCategories(Dictionary<string, bool> categories);

    Task<Dictionary<string, bool>> GetPoisCategories();

    Task SetLastPushGpsPositionDate(DateTime dateTime);

    Task<DateTime?> GetLastPushGpsPositionDate();

    Task SetLastPushGpsPositionRewardedDate(DateTime dateTime);

    Task<DateTime?> GetLastPushGpsPositionRewardedDate();

    /// <summary>
    /// The last GpsRequest is stored as a whole object, beside the last push date and the last
    /// rewarded push date.
    /// </summary>
    Task SetLastPushGpsPositionRequest(GpsRequest gpsRequest);
    Task<GpsRequest> GetLastPushGpsPositionRequest();

    Task SetLastDateWhenInteretConnectionConnected(DateTime dateTime);

    Task<DateTime?> GetLastDateWhenInteretConnectionConnected();

    Task SetLastDateWhenInteretConnectionDisconnected(DateTime dateTime);

    Task<DateTime?> GetLastDateWhenInteretConnectionDisconnected();

    /// <summary>
    /// Uploads pair a single-document get and set with a delete, an int count and a list getter
    /// whose plural names cover all stored documents.
    /// </summary>
    Task<DocumentUpload> GetDocumentForUpload();

    Task SetDocumentForUpload(DocumentUpload document);
    Task DeleteDocumentsFromUpload();
    Task<int> GetDocumentsUploadCount();
    Task<List<DocumentUpload>> GetIdDocumentsForUpload();
    Task SetIsAllowedGoogleComplianceLocationAsync(bool isAllowedGoogleComplianceLocation); 
    Task<bool> GetIsAllowedGoogleComplianceLocationAsync();
    Task SetIsPrivacyPolicyAccepted(bool isTermsAcceptedInAppInstance);
    Task<bool> GetIsPrivacyPolicyAccepted();

    Task SetIsCameraFirstPermissionRequest(bool isCameraFirstPermissionRequest);

    Task<bool> GetIsCameraFirstPermissionRequest();

    Task SetIsGaleryFirstPermissionRequest(bool isGaleryFirstPermissionRequest);

    Task<bool> GetIsGaleryFirstPermissionRequest();

    Task SetZalnorioTruckerId(string zalnorioTruckerId);
        
    Task<string> GetZalnorioTruckerId();
        
    /// <summary>
    /// Trucker bonus activities have the same shape: one ZalnorioActivityRequest per set or get,
    /// with a count and a plural delete beside them.
    /// </summary>
    Task DeleteTruckerBonusActivities();
    Task<int> GetTruckerBonusActivitiesCount();
    Task SetTruckerBonusActivity(ZalnorioActivityRequest zalnorioActivityRequest);
    Task<ZalnorioActivityRequest> GetTruckerBonusActivity();
    /// <summary>
    /// The transports filter is stored and read back as a whole LeistungenFilter object.
    /// </summary>
    Task SetTransportsFilter(LeistungenFilter leistungenFilter);
    Task<LeistungenFilter> GetTransportsFilter();

    Task SetAppSurveyRejectedUrlList(List<string> appSurveyUrlList);

    Task<List<string>> GetAppSurveyRejectedUrlList();

    Task SetIsMauiAppFirstRun(bool isMauiAppFirstRun);

    Task<bool> GetIsMauiAppFirstRun();
    
}
