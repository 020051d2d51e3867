/*
 * Keeps guest-session details, first-run and permission flags, and the language code in Akavache's
 * persistent UserAccount blob cache, one entry per key field. Each setter writes a single value
 * under its key, and each getter reads it back, with the Rx observable turned into a Task by
 * ToTask. Getters built on GetObject have no fallback when the key is absent. Getters built on
 * GetOrCreateObject store and return a default on their first read. Three of the setters delete
 * the old entry before writing the new one.
 */
using Akavache;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.DataAccess;

namespace GalroVex.Mobile.App.DataAccess;

public partial class SettingsRepository
    : ISettingsRepository
{
    /// <summary>
    /// InsertObject replaces whatever is stored under the key. The returned Task completes when the
    /// write observable completes and faults if the write fails, so awaiting it is the way to know
    /// the value was persisted.
    /// </summary>
    public Task SetDeviceCameraFirstRunAsync(bool isCameraFirstPermissionRequest)
    {
        return BlobCache.UserAccount.InsertObject(IsCameraFirstPermissionRequestKey, isCameraFirstPermissionRequest).ToTask();
    }

    public Task SetDeviceGaleryFirstRun(bool isGaleryFirstPermissionRequest)
    {
        return BlobCache.UserAccount.InsertObject(IsGaleryFirstPermissionRequestKey, isGaleryFirstPermissionRequest).ToTask();
    }

    public Task SetDeviceLocationFirstRunAsync(bool isLocationFirstPermissionRequested)
    {
        return BlobCache.UserAccount.InsertObject(IsLocationFirstPermissionRequestedKey, isLocationFirstPermissionRequested).ToTask();
    }

    /// <summary>
    /// GetObject raises KeyNotFoundException through the Task when the key was never written, so
    /// this never reports false for an unset flag. Callers must set the flag first or handle the
    /// faulted Task. The same holds for every GetObject-based getter here.
    /// </summary>
    public Task<bool> GetDeviceLocationFirstRun()
    {
        return BlobCache.UserAccount.GetObject<bool>(IsLocationFirstPermissionRequestedKey).ToTask();
    }

    public Task SetDeviceLocationFirstRunForNotificationsAsync(bool isDeviceLocationFirstRunForNotifications)
    {
        return BlobCache.UserAccount.InsertObject(IsDeviceLocationFirstRunForNotificationsKey, isDeviceLocationFirstRunForNotifications).ToTask();
    }

    public Task<bool> GetDeviceLocationFirstRunForNotifications()
    {
        return BlobCache.UserAccount.GetObject<bool>(IsDeviceLocationFirstRunForNotificationsKey).ToTask();
    }

    public Task SetGuestSessionHeadlineDate(string headlineDate)
    {
        return BlobCache.UserAccount.InsertObject(GuestSessionHeadlineKey, headlineDate).ToTask();
    }

    /// <summary>
    /// If no headline date is stored, the factory runs once and its result is written and returned.
    /// Later reads then return that same string until SetGuestSessionHeadlineDate overwrites it.
    /// The factory uses the local clock in dd-MM-yyyy form: two-digit day, two-digit month and
    /// four-digit year, joined by hyphens.
    /// </summary>
    public Task<string> GetGuestSessionHeadlineDate()
    {
        return BlobCache.UserAccount.GetOrCreateObject(GuestSessionHeadlineKey, () => DateTime.Now.ToString("dd-MM-yyyy"))
                                    .ToTask();
    }

    public Task SetGuestLicencePlateAsync(string guestLicencePlate)
    {
        // Invalidate removes the existing entry first. SelectMany starts the insert only after
        // that removal emits, so the write always follows the delete. If Invalidate errors, the
        // chain ends without writing and the Task faults.
        return BlobCache.UserAccount.Invalidate(GuestLicencePlateKey)
                      .SelectMany(x => BlobCache.UserAccount.InsertObject(GuestLicencePlateKey, guestLicencePlate))
                      .ToTask();
    }

    public Task<string> GetGuestLicencePlateAsync()
    {
        return BlobCache.UserAccount.GetObject<string>(GuestLicencePlateKey).ToTask();
    }

    public Task SetGuestBoarderNumberAsync(string guestBoarderNumber)
    {
        // Same delete-then-insert chain as the licence plate, applied to GuestBoarderNumberKey.
        return BlobCache.UserAccount.Invalidate(GuestBoarderNumberKey)
                      .SelectMany(x => BlobCache.UserAccount.InsertObject(GuestBoarderNumberKey, guestBoarderNumber))
                      .ToTask();
    }

    public Task<string> GetGuestBoarderNumberAsync()
    {
        return BlobCache.UserAccount.GetObject<string>(GuestBoarderNumberKey).ToTask();
    }

    public Task SetGuestServiceIdAsync(string guestServiceId)
    {
        // Same delete-then-insert chain, applied to GuestServiceIdKey.
        return BlobCache.UserAccount.Invalidate(GuestServiceIdKey)
                      .SelectMany(x => BlobCache.UserAccount.InsertObject(GuestServiceIdKey, guestServiceId))
                      .ToTask();
    }

    public Task<string> GetGuestServiceIdAsync()
    {
        return BlobCache.UserAccount.GetObject<string>(GuestServiceIdKey).ToTask();
    }

    /// <summary>
    /// Unlike the three guest setters above, this writes directly with InsertObject and has no
    /// preceding Invalidate.
    /// </summary>
    public Task SetGuestSessionHashAsync(string guestSessionHash)
    {
        return BlobCache.UserAccount.InsertObject(GuestSessionHashKey, guestSessionHash).ToTask();
    }
    
    /// <summary>
    /// Faults with KeyNotFoundException until SetGuestSessionHashAsync has stored a hash.
    /// </summary>
    public Task<string> GetGuestSessionHashAsync()
    {
        return BlobCache.UserAccount.GetObject<string>(GuestSessionHashKey).ToTask();
    }

    public Task SetGuestSessionTokenAsync(string guestSessionToken)
    {
        return BlobCache.UserAccount.InsertObject(GuestSessionTokenKey, guestSessionToken).ToTask();
    }

    /// <summary>
    /// Faults the same way until a token has been stored.
    /// </summary>
    public Task<string> GetGuestSessionTokenAsync()
    {
        return BlobCache.UserAccount.GetObject<string>(GuestSessionTokenKey).ToTask();
    }

    public Task SetGuestSessionUserAcceptedTermsOfUse(bool isGuestSessionUserAcceptedTermsOfUse)
    {
        return BlobCache.UserAccount.InsertObject(IsGuestSessionUserAcceptedTermsOfUseKey, isGuestSessionUserAcceptedTermsOfUse).ToTask();
    }

    public Task<bool> GetGuestSessionUserAcceptedTermsOfUse()
    {
        return BlobCache.UserAccount.GetObject<bool>(IsGuestSessionUserAcceptedTermsOfUseKey).ToTask();
    }

    public Task SetMauiAppFirstRun(bool isMauiAppFirstRun)
    {
        return BlobCache.UserAccount.InsertObject(IsMauiAppFirstRunKey, isMauiAppFirstRun).ToTask();
    }

    /// <summary>
    /// With no stored value this faults instead of returning true or false, so a first launch
    /// cannot be detected from a false result.
    /// </summary>
    public Task<bool> GetMauiAppFirstRun()
    {
        return BlobCache.UserAccount.GetObject<bool>(IsMauiAppFirstRunKey).ToTask();
    }

    public Task SetPrivacyPolicyAccepted(bool isPrivacyPolicyAccepted)
    {
        return BlobCache.UserAccount.InsertObject(IsPrivacyPolicyAcceptedKey, isPrivacyPolicyAccepted).ToTask();
    }

    public Task<bool> GetPrivacyPolicyAccepted()
    {
        return BlobCache.UserAccount.GetObject<bool>(IsPrivacyPolicyAcceptedKey).ToTask();
    }

    public Task SetSupportUser(bool isSupportUser)
    {
        return BlobCache.UserAccount.InsertObject(IsSupportUserKey, isSupportUser).ToTask();
    }

    public Task<bool> GetSupportUser()
    {
        return BlobCache.UserAccount.GetObject<bool>(IsSupportUserKey).ToTask();
    }

    public Task SetCultureLanguage(string languageCode)
    {
        return BlobCache.UserAccount.InsertObject(LanguageCodeKey, languageCode).ToTask();
    }

    public Task<string> GetCultureLanguage()
    {
        // When no language has been saved, "EN" is written to the cache and returned. From then on
        // it behaves exactly like a value the user set.
        return BlobCache.UserAccount.GetOrCreateObject(LanguageCodeKey, () => "EN").ToTask();
    }

    public Task<bool> GetPermissionDenied()
    {
        // The false default is created and stored on first read, so this getter never faults for a
        // missing key.
        return BlobCache.UserAccount.GetOrCreateObject(IsPermissionDeniedKey, () => false).ToTask();
    }

    public Task SetPermissionDenied(bool isPermissionDenied)
    {
        return BlobCache.UserAccount.InsertObject(IsPermissionDeniedKey, isPermissionDenied).ToTask();
    }

    public Task SetUseGps(bool isAllowed)
    {
        return BlobCache.UserAccount.InsertObject(UseGpsKey, isAllowed).ToTask();
    }

    public Task<bool> GetUseGps()
    {
        // Has no default, unlike GetPermissionDenied, so it faults if SetUseGps was never called.
        return BlobCache.UserAccount.GetObject<bool>(UseGpsKey).ToTask();
    }

    public Task SetGoogleComplianceLocationFirstRun(bool isAllowedGoogleComplianceLocation)
    {
        return BlobCache.UserAccount.InsertObject(IsAllowedGoogleComplianceLocationKey, isAllowedGoogleComplianceLocation).ToTask();
    }

    public Task<bool> GetGoogleComplianceLocationFirstRun()
    {
        // Also a plain GetObject read, so it faults when the flag is unset.
        return BlobCache.UserAccount.GetObject<bool>(IsAllowedGoogleComplianceLocationKey).ToTask();
    }

    public Task SetIOSFirstRunForLocationPermission(bool isIOSFirstPermissionRequest)
    {
        return BlobCache.UserAccount.InsertObject(IsIOSFirstPermissionRequestKey, isIOSFirstPermissionRequest).ToTask();
    }

    public Task<bool> GetIOSFirstRunForLocationPermission()
    {
        // Returns false and persists it when unset, so the first iOS permission check gets a
        // usable value.
        return BlobCache.UserAccount.GetOrCreateObject(IsIOSFirstPermissionRequestKey, () => false).ToTask();
    }

    public Task SetIOSFirstRunAppSettings(bool isIOSLocationSettingsLaunched)
    {
        return BlobCache.UserAccount.InsertObject(IsIOSLocationSettingsLaunchedKey, isIOSLocationSettingsLaunched).ToTask();
    }

    public Task<bool> GetIOSFirstRunAppSettings()
    {
        // Same default-false-on-first-read behaviour as the iOS permission flag above.
        return BlobCache.UserAccount.GetOrCreateObject(IsIOSLocationSettingsLaunchedKey, () => false).ToTask();
    }
}
