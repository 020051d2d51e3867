/*
 * Keeps app settings, session values and cached lookups as strings in the platform secure store,
 * with one entry for each key constant below. Each setter turns its value into text with
 * bool.ToString, ToString or JSON, and each getter turns that text back. A missing or empty entry
 * reads as false, null or an empty collection, depending on the member. Most objects go through
 * System.Text.Json, but maintenance info and the translation set use Newtonsoft JsonConvert, so
 * each entry must be read with the serializer that wrote it. Some values are saved in pairs, such
 * as countries with their language and partner number with country code, and the getters for a
 * pair depend on both entries having been saved.
 */
using System.Text.Json;
using GalroVex.Mobile.App.Converters;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using Akavache;
using GalroVex.Shared.Models.Maintenance;
using GalroVex.Shared.Models.Data;
using System.Reactive.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Mobile.App.DataAccess;

public partial class SettingsRepository : ISettingsRepository
{    
     /// <summary>
     /// The string values are the key names on the device. Renaming a constant changes nothing
     /// stored, but changing its value leaves data saved under the old name unreachable. Several
     /// values differ from their constant names; for example, GuestSessionHeadlineKey holds
     /// "GetGuestSessionHeadline", and those values have to stay as they are.
     /// </summary>
     const string TokenKey = "Token";
     const string UseGpsKey = "UseGps";
     const string LanguageCodeKey = "LanguageCode";
     const string TranslationSetKey = "TranslationSetKey";
     const string PlateNumberKey = "PlateNumberKey";
     const string MaintenanceSyncDate = "MaintenanceSyncDate";
     const string MaintenanceInfo = "MaintenanceInfo";
     const string TelematicsPlateNumberKey = "TelematicsPlateNumber";
     const string PartnerNumberKey = "PartnerNumber";
     const string PartnerCountryCodeKey = "PartnerCountryCode"; 
     const string LastUsedCountriesKey = "LastUsedCountries";
     const string CountriesKey = "Countries";
     const string CountriesLanguageKey = "CountriesLanguage";
     const string UserKey = "User";
     const string SyncLanguageKey = "SyncLanguage";
     const string IsSupportUserKey = "IsSupportUser";
     const string WarningPopupShownKey = "WarningPopupShown";
     const string GuestSessionTokenKey = "GuestSessionToken";
     const string GuestSessionHashKey = "GuestSessionHash";
     const string IsGuestSessionUserAcceptedTermsOfUseKey = "IsGuestSessionUserAcceptedTermsOfUse";
     const string GuestSessionHeadlineKey = "GetGuestSessionHeadline";
     const string IsIOSLocationSettingsLaunchedKey = "IosLocationSettingsLaunched";
     const string IsIOSFirstPermissionRequestKey = "IosFirstPermissionRequest";
     const string TelematicsForOrderDetailsKey = "TelematicsForOrderDetails";
     const string TransportsLicencePlateListKey = "TransportsLicencePlateList";
     const string TransportsServiceIdListKey = "TransportsServiceIdList";
     const string GuestLicencePlateKey = "GuestLicencePlate";
     const string GuestServiceIdKey = "GuestServiceId";
     const string PoisCategoriesIdKey = "PoisCategoriesIdKey";
     const string LastPushGpsPositionDateKey = "LastPushGpsPositionDate";
     const string LastPushGpsPositionRewardedDateKey = "LastPushGpsPositionRewardedDate";
     const string LastPushGpsPositionRequestKey = "LastPushGpsPositionRequest";    
     const string LastDateWhenInteretConnectionConnectedKey = "LastDateWhenInteretConnectionConnected";
     const string LastDateWhenInteretConnectionDisconnectedKey = "LastDateWhenInteretConnectionDisconnected";
     const string DocumentUploadQueueKey = "DocumentUploadQueue";
     const string IsAllowedGoogleComplianceLocationKey = "IsAllowedGoogleComplianceLocation";
     const string IsPrivacyPolicyAcceptedKey = "IsPrivacyPolicyAccepted";
     const string IsCameraFirstPermissionRequestKey = "CameraFirstPermissionRequest";
     const string IsGaleryFirstPermissionRequestKey = "GaleryFirstPermissionRequest";
     const string ZalnorioTruckerIdKey = "ZalnorioTruckerId";
     const string TruckerBonusActivityQueueKey = "TruckerBonusActivityQueue";
     const string TransportsFilterKey = "TransportsFilter";
     const string AppSurveyRejectedUrlListKey = "AppSurveyRejectedUrlList";
     const string IsMauiAppFirstRunKey = "IsMauiAppFirstRun";
     const string IsLocationFirstPermissionRequestedKey = "IsLocationFirstPermissionRequested";
     const string IsDeviceLocationFirstRunForNotificationsKey = "IsDeviceLocationFirstRunForNotifications";
     const string GuestBoarderNumberKey = "GuestBoarderNumber";
     const string IsPermissionDeniedKey = "IsPermissionDenied";

    /// <summary>
    /// The flag is saved as bool.ToString text, "True" or "False", which bool.Parse in the getter
    /// reads back without regard to case.
    /// </summary>
    public async Task SetIsSupportUser(bool isSupportUser)
    {
        await SecureStorage.Default.SetAsync(IsSupportUserKey, isSupportUser.ToString());
    }

    /// <summary>
    /// Returns false when nothing is saved. Any other non-boolean text makes bool.Parse throw
    /// FormatException, and the same holds for the other flag getters here except GetGpsAllowed.
    /// </summary>
    public async Task<bool> GetIsSupportUser()
    {
        var savedValue = await SecureStorage.Default.GetAsync(IsSupportUserKey);

        if (string.IsNullOrEmpty(savedValue))
            return false;

        return bool.Parse(savedValue);
    }

    /// <summary>
    /// The user is saved as System.Text.Json text. On reading, properties that no longer match the
    /// User shape are skipped or left at their defaults instead of failing.
    /// </summary>
    public async Task SetUser(User user)
    {
        var userTxt = System.Text.Json.JsonSerializer.Serialize(user);
        await SecureStorage.Default.SetAsync(UserKey, userTxt);
    }

    public async Task<User> GetUser()
    {
        var userTxt = await SecureStorage.Default.GetAsync(UserKey);
        // A missing entry returns null, not an empty User.
        if (string.IsNullOrEmpty(userTxt))
            return default;

        var user = System.Text.Json.JsonSerializer.Deserialize<User>(userTxt);
        return user;
    }

    public async Task SetConsideredDeviceLanguage(bool lng)
    {
        await SecureStorage.Default.SetAsync(SyncLanguageKey, lng.ToString());
    }

    public async Task<bool> GetConsideredDeviceLanguage()
    {
        var isSyncedKey = await SecureStorage.Default.GetAsync(SyncLanguageKey);
        if (string.IsNullOrEmpty(isSyncedKey)) 
            return false;

        return bool.Parse(isSyncedKey);
    }

    public async Task SetWarningPopupShown(bool shown)
    {
        await SecureStorage.Default.SetAsync(WarningPopupShownKey, shown.ToString());
    }

    public async Task<bool> GetWarningPopupShown()
    {
        var warningPopupShown = await SecureStorage.Default.GetAsync(WarningPopupShownKey);
        if (string.IsNullOrEmpty(warningPopupShown))
            return false;

        return bool.Parse(warningPopupShown);
    }

    /// <summary>
    /// The list and the language it was fetched in are written as two separate entries, list first.
    /// GetCountries uses the language entry to decide whether the cached list still applies.
    /// </summary>
    public async Task SetCountries(Country[] countries, string lng)
    {
        var countriesTxt = System.Text.Json.JsonSerializer.Serialize(countries);

        await SecureStorage.Default.SetAsync(CountriesKey, countriesTxt);
        await SecureStorage.Default.SetAsync(CountriesLanguageKey, lng);
    }

    public async Task<Country[]> GetCountries(string lng)
    {
        var countriesLanguageId = await SecureStorage.Default.GetAsync(CountriesLanguageKey);
        // A language mismatch returns null without reading the list. For example, a list saved
        // with "de" and requested with "en" gives null, and so does any non-null lng before
        // anything has been saved.
        if (lng != countriesLanguageId)
        {
            return null;
        }
        
        var userTxt = await SecureStorage.Default.GetAsync(CountriesKey);
        if (string.IsNullOrEmpty(userTxt))
            return default;

        var countries = System.Text.Json.JsonSerializer.Deserialize<Country[]>(userTxt);
        return countries;
    }

    /// <summary>
    /// The queue is serialized front to back and rebuilt in that order, so the element that was
    /// next to dequeue is still next after a round trip.
    /// </summary>
    public async Task SetLastUsedCountries(Queue<Country> countries)
    {
        var countriesTxt = System.Text.Json.JsonSerializer.Serialize(countries);
        await SecureStorage.Default.SetAsync(LastUsedCountriesKey, countriesTxt);
    }

    /// <summary>
    /// Returns null, not an empty queue, when nothing is saved.
    /// </summary>
    public async Task<Queue<Country>> GetLastUsedCountries()
    {
        var userTxt = await SecureStorage.Default.GetAsync(LastUsedCountriesKey);
        if (string.IsNullOrEmpty(userTxt))
            return default;

        var countries = System.Text.Json.JsonSerializer.Deserialize<Queue<Country>>(userTxt);
        return countries;
    }

    public async Task<string> GetLanguageCode()
    {
        var lng = await SecureStorage.Default.GetAsync(LanguageCodeKey);
        return lng;
    }

    public async Task SetLanguageCode(string languageCode)
    {
        await SecureStorage.Default.SetAsync(LanguageCodeKey, languageCode);
    }

    /// <summary>
    /// Returns the saved text as is, or null when no token was stored.
    /// </summary>
    public async Task<string> GetAuthToken()
    {
        var token = await SecureStorage.Default.GetAsync(TokenKey);
        return token;
    }

    public async Task SetAuthToken(string token)
    {
       await SecureStorage.Default.SetAsync(TokenKey, token);
    }

    /// <summary>
    /// Uses Newtonsoft JsonConvert, unlike most entries here; GetMaintenanceInfo reads the value
    /// back the same way.
    /// </summary>
    public async Task SetMaintenanceInfo(MaintenanceResponse maintenanceInfo)
    {
        var maintenanceInfoObj = JsonConvert.SerializeObject(maintenanceInfo);
        await SecureStorage.Default.SetAsync(MaintenanceInfo, maintenanceInfoObj);
    }

    public async Task<MaintenanceResponse> GetMaintenanceInfo()
    {
        // Any failure, whether from the store or from malformed JSON, is caught and returned as
        // null. That is the same result as having no saved info, so callers cannot tell the two
        // cases apart.
        try
        {            
            var maintenanceInfoObj = await SecureStorage.Default.GetAsync(MaintenanceInfo);
            return !string.IsNullOrEmpty(maintenanceInfoObj) ? JsonConvert.DeserializeObject<MaintenanceResponse>(maintenanceInfoObj) : null;
        }
        catch (Exception)
        {
            return null;
        }

    }
    /// <summary>
    /// There are three cases. No entry gives default, which is null for long?. The
    /// GlobalConstants.DefaultErrorValue marker written for a null number also gives null. Anything
    /// else goes through long.Parse, so "12345" gives 12345 and non-numeric text throws.
    /// </summary>
    public async Task<long?> GetPartnerNumber()
    {
        var actionStr = await SecureStorage.Default.GetAsync(PartnerNumberKey);
        return string.IsNullOrEmpty(actionStr) ? default : string.Equals(actionStr, GlobalConstants.DefaultErrorValue) ? null : long.Parse(actionStr);
    }

    public async Task SetPartnerNumber(long? partnerNumber)
    {
        // A null number is saved as the DefaultErrorValue marker instead of null, so a cleared
        // partner reads back as null in GetPartnerNumber.
        await SecureStorage.Default.SetAsync(PartnerNumberKey, partnerNumber != null ? partnerNumber.ToString() : GlobalConstants.DefaultErrorValue);
    }

    public async Task<string> GetPartnerCountryCode()
    {
        var actionStr = await SecureStorage.Default.GetAsync(PartnerCountryCodeKey);
        return actionStr;
    }

    public async Task SetPartnerCountryCode(string countryCode)
    {
        await SecureStorage.Default.SetAsync(PartnerCountryCodeKey, countryCode);
    }

    /// <summary>
    /// The number is written first and the country code second, as separate entries. If the second
    /// write throws, the number has already changed and the old country code remains.
    /// </summary>
    public async Task SetPartner(long? partnerNumber, string countryCode)
    {
        await SetPartnerNumber(partnerNumber);
        await SetPartnerCountryCode(countryCode);
    }

    public async Task SetGpsAllowed(bool isAllowed)
    {
        await SecureStorage.Default.SetAsync(UseGpsKey, isAllowed.ToString());
    }

    public async Task<bool> GetGpsAllowed()
    {
        var isAllowed = await SecureStorage.Default.GetAsync(UseGpsKey);
        // Unlike the other flag getters, this one never throws. Missing or empty text gives false,
        // "True" and "False" parse normally, and any other text, such as "1", counts as true.
        return !string.IsNullOrEmpty(isAllowed) && (bool.TryParse(isAllowed, out var result) ? result : true);
    }

    public async Task SetTranlationSet(Dictionary<string, string> translations)
    {
        // Writing and reading each build settings holding SkipCommentsConverter, so both sides
        // pass through the same converter under Newtonsoft JSON.
        var settings = new JsonSerializerSettings();
        settings.Converters.Add(new SkipCommentsConverter());
        string translationSetJson = JsonConvert.SerializeObject(translations, settings);
        await SecureStorage.Default.SetAsync(TranslationSetKey, translationSetJson);
    }

    public async Task<Dictionary<string, string>> GetTranslationSet()
    {
        string trasnaltionSetJson = await SecureStorage.Default.GetAsync(TranslationSetKey);
        // Nothing saved returns null instead of an empty dictionary, so callers must handle null.
        if (string.IsNullOrEmpty(trasnaltionSetJson))
            return null;

        var settings = new JsonSerializerSettings();
        settings.Converters.Add(new SkipCommentsConverter());
        var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(trasnaltionSetJson, settings);
        return dict;
    }

    /// <summary>
    /// The plate is kept under PlateNumberKey, an entry separate from the one used by the
    /// telematics plate setters.
    /// </summary>
    public async Task SetPlateNumber(string plateNumber)
    {
        await SecureStorage.Default.SetAsync(PlateNumberKey, plateNumber);
    }

    public async Task<string> GetPlateNumber()
    {
        return await SecureStorage.Default.GetAsync(PlateNumberKey);
    }

    public async Task SetTelematicsPlateNumber(string plateNumber)
    {
        await SecureStorage.Default.SetAsync(TelematicsPlateNumberKey, plateNumber);
    }

    public async Task<string> GetTelematicsPlateNumber()
    {
        var plate = await SecureStorage.Default.GetAsync(TelematicsPlateNumberKey);
        return plate;
    }

    /// <summary>
    /// The date is written with DateTime.ToString and read with DateTime.Parse, and both use the
    /// current culture. The round trip therefore depends on the culture being the same at both
    /// times. The default format also drops fractions of a second and the DateTimeKind.
    /// </summary>
    public async Task SetMaintenanceSyncDate(DateTime date)
    {
        await SecureStorage.Default.SetAsync(MaintenanceSyncDate, date.ToString());
    }

    public async Task<DateTime?> GetMaintenaceSyncDate()
    {
        var maintenanceSyncDate = await SecureStorage.Default.GetAsync(MaintenanceSyncDate);
        // No saved date gives null; saved text that does not parse throws FormatException.
        return !string.IsNullOrEmpty(maintenanceSyncDate) ? DateTime.Parse(maintenanceSyncDate) : null;
    }

    /// <summary>
    /// The guest token has its own entry, apart from TokenKey, so setting one never overwrites the
    /// other.
    /// </summary>
    public async Task SetGuestSessionAuthToken(string guestSessionToken)
    {
        await SecureStorage.Default.SetAsync(GuestSessionTokenKey, guestSessionToken);
    }

    public async Task<string> GetGuestSessionAuthToken()
    {
        var guestSessionToken = await SecureStorage.Default.GetAsync(GuestSessionTokenKey);
        return guestSessionToken;
    }

    public async Task SetGuestSessionHash(string guestSessionHash)
    {
        await SecureStorage.Default.SetAsync(GuestSessionHashKey, guestSessionHash);
    }

    public async Task<string> GetGuestSessionHash()
    {
        var guestSessionHash = await SecureStorage.Default.GetAsync(GuestSessionHashKey);
        return guestSessionHash;
    }

    public async Task SetIsGuestSessionUserAcceptedTermsOfUse(bool isGuestSessionUserAcceptedTermsOfUse)
    {
        // Saved as "True" or "False"; the getter reads a missing entry as false.
        await SecureStorage.Default.SetAsync(IsGuestSessionUserAcceptedTermsOfUseKey, isGuestSessionUserAcceptedTermsOfUse.ToString());
    }

    public async Task<bool> GetIsGuestSessionUserAcceptedTermsOfUse()
    {
        var isGuestSessionUserAcceptedTermsOfUse = await SecureStorage.Default.GetAsync(IsGuestSessionUserAcceptedTermsOfUseKey);
        return !string.IsNullOrEmpty(isGuestSessionUserAcceptedTermsOfUse) ? bool.Parse(isGuestSessionUserAcceptedTermsOfUse) : false;
    }

    /// <summary>
    /// The headline text is stored exactly as given, under a key whose value starts with "Get".
    /// </summary>
    public async Task SetGuestSessionHeadline(string headlineDate)
    {
        await SecureStorage.Default.SetAsync(GuestSessionHeadlineKey, headlineDate);
    }

    public async Task<string> GetGuestSessionHeadline()
    {
        var headlineDate = await SecureStorage.Default.GetAsync(GuestSessionHeadlineKey);
        return headlineDate;
    }

    /// <summary>
    /// Like the other flags, a missing entry reads as false in the getter, so a fresh install
    /// reports that the settings screen was never launched.
    /// </summary>
    public async Task SetIsIOSLocationSettingsLaunched(bool isIOSLocationSettingsLaunched)
    {
        await SecureStorage.Default.SetAsync(IsIOSLocationSettingsLaunchedKey, isIOSLocationSettingsLaunched.ToString());
    }

    public async Task<bool> GetIsIOSLocationSettingsLaunched()
    {
        var isIOSLocationSettingsLaunched = await SecureStorage.Default.GetAsync(IsIOSLocationSettingsLaunchedKey);
        return !string.IsNullOrEmpty(isIOSLocationSettingsLaunched) ? bool.Parse(isIOSLocationSettingsLaunched) : false;
    }

    /// <summary>
    /// A missing entry reads as false, the same value that an explicit
    /// SetIsIOSFirstPermissionRequest(false) produces, so the getter cannot tell the two apart.
    /// </summary>
    public async Task SetIsIOSFirstPermissionRequest(bool isIOSFirstPermissionRequest)
    {
        await SecureStorage.Default.SetAsync(IsIOSFirstPermissionRequestKey, isIOSFirstPermissionRequest.ToString());
    }

    public async Task<bool> GetIsIOSFirstPermissionRequest()
    {
        var isIOSFirstPermissionRequest = await SecureStorage.Default.GetAsync(IsIOSFirstPermissionRequestKey);
        return !string.IsNullOrEmpty(isIOSFirstPermissionRequest) ? bool.Parse(isIOSFirstPermissionRequest) : false;
    }

    /// <summary>
    /// This flag is saved separately from the GPS flag, and its getter throws on unparseable text
    /// instead of treating it as true.
    /// </summary>
    public async Task SetTelematicsForOrderDetailsAllowed(bool isAllowed)
    {
        await SecureStorage.Default.SetAsync(TelematicsForOrderDetailsKey, isAllowed.ToString());
    }

    public async Task<bool> GetTelematicsForOrderDetailsAllowed()
    {
        var isAllowed = await SecureStorage.Default.GetAsync(TelematicsForOrderDetailsKey);
        return !string.IsNullOrEmpty(isAllowed) ? bool.Parse(isAllowed) : false;
    }

    /// <summary>
    /// The list is serialized as a JSON array. An empty list is saved as "[]" and reads back as an
    /// empty list.
    /// </summary>
    public async Task SetTransportsLicencePlateList(List<string> transportsLicencePlateList)
    {
        var transportsLicencePlateListTxt = System.Text.Json.JsonSerializer.Serialize(transportsLicencePlateList);
        await SecureStorage.Default.SetAsync(TransportsLicencePlateListKey, transportsLicencePlateListTxt);
    }

    public async Task<List<string>> GetTransportsLicencePlateList()
    {
        var transportsLicencePlateListTxt = await SecureStorage.Default.GetAsync(TransportsLicencePlateListKey);
        // Nothing stored reads as an empty list, as a stored empty array does.
        if (string.IsNullOrEmpty(transportsLicencePlateListTxt))
            return new List<string>();

        // A list saved as null is written as the text null, which is not empty and deserializes
        // back to null here, not to an empty list.
        var transportsLicencePlateList = System.Text.Json.JsonSerializer.Deserialize<List<string>>(transportsLicencePlateListTxt);
        return transportsLicencePlateList;
    }

    /// <summary>
    /// Stored the same way as the licence plate list, under its own key, and nothing ties the two
    /// lists to equal length or order.
    /// </summary>
    public async Task SetTransportsServiceIdList(List<string> transportsServiceIdList)
    {
        var transportsServiceIdListTxt = System.Text.Json.JsonSerializer.Serialize(transportsServiceIdList);
        await SecureStorage.Default.SetAsync(TransportsServiceIdListKey, transportsServiceIdListTxt);
    }

    /// <summary>
    /// Nothing saved gives a new empty list, so callers can enumerate it without a null check.
    /// </summary>
    public async Task<List<string>> GetTransportsServiceIdList()
    {
        var transportsServiceIdListTxt = await SecureStorage.Default.GetAsync(TransportsServiceIdListKey);
        if (string.IsNullOrEmpty(transportsServiceIdListTxt))
            return new List<string>();

        var transportsServiceIdList = System.Text.Json.JsonSerializer.Deserialize<List<string>>(transportsServiceIdListTxt);
        return transportsServiceIdList;
    }

    /// <summary>
    /// The guest plate has its own entry, apart from the plate kept under PlateNumberKey.
    /// </summary>
    public async Task SetGuestLicencePlate(string guestLicencePlate)
    {
        await SecureStorage.Default.SetAsync(GuestLicencePlateKey, guestLicencePlate);
    }

    public async Task<string> GetGuestLicencePlate()
    {
        var guestLicencePlate = await SecureStorage.Default.GetAsync(GuestLicencePlateKey);
        return guestLicencePlate;
    }

    /// <summary>
    /// The id is stored as plain text exactly as given, and the getter returns null when none was
    /// saved.
    /// </summary>
    public async Task SetGuestServiceId(string guestServiceId)
    {
        await SecureStorage.Default.SetAsync(GuestServiceIdKey, guestServiceId);
    }

    public async Task<string> GetGuestServiceId()
    {
        var guestServiceId = await SecureStorage.Default.GetAsync(GuestServiceIdKey);
        return guestServiceId;
    }

    /// <summary>
    /// Each key and its flag are serialized together as a single JSON object, which replaces the
    /// whole previous dictionary on every call.
    /// </summary>
    public async Task SetPoisCategories(Dictionary<string, bool> categories)
    {
        var poisCategoriesTxt = System.Text.Json.JsonSerializer.Serialize(categories);
        await SecureStorage.Default.SetAsync(PoisCategoriesIdKey, poisCategoriesTxt);
    }

    public async Task<Dictionary<string, bool>> GetPoisCategories()
    {
        var poisCategoriesTxt = await SecureStorage.Default.GetAsync(PoisCategoriesIdKey);
        // Unlike the transport lists, nothing saved gives null instead of an empty dictionary.
        if (string.IsNullOrEmpty(poisCategoriesTxt))
            return default;

        var poisCategories = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, bool>>(poisCategoriesTxt);
        return poisCategories;
    }
}
