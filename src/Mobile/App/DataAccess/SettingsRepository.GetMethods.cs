/*
 * Reads per-user settings from Akavache's UserAccount blob cache, one key per getter, with a
 * fallback default (null, empty string, false, an empty queue or a new filter) when the key is
 * absent. Two getters go further: GetTranslationSet treats an empty dictionary as missing, and
 * GetTransportsFilter swaps in preset flags unless the user chose the filter.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Data;
using GalroVex.Shared.Models.Gps;
using GalroVex.Shared.Models.Maintenance;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.DataAccess;

public partial class SettingsRepository : ISettingsRepository
{
    public async Task<GpsRequest> GetLastPushGpsPositionRequest()
    {
        // On a cache miss, GetOrCreateObject stores the factory's value under the key before
        // returning it, so a first call here writes null for this key.
        return await BlobCache.UserAccount.GetOrCreateObject<GpsRequest>(LastPushGpsPositionRequestKey, () => null);
    }

    public async Task<DateTime?> GetLastPushGpsPositionRewardedDate()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastPushGpsPositionRewardedDateKey, () => null);
    }

    public async Task<Queue<Country>> GetLastUsedCountries()
    {
        // The 5 is only the queue's initial capacity and does not cap how many countries it can
        // hold; a miss stores and returns an empty queue.
        return await BlobCache.UserAccount.GetOrCreateObject(LastUsedCountriesKey, () => new Queue<Country>(5));
    }

    public async Task<DateTime?> GetMaintenanceSyncDate()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(MaintenanceSyncDate, () => null);
    }

    public async Task<MaintenanceResponse> GetMaintenanceInfo()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<MaintenanceResponse>(MaintenanceInfo, () => null);
    }

    public async Task<string> GetPartnerCountryCode()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<string>(PartnerCountryCodeKey, () => null);
    }

    public async Task<long?> GetPartnerNumber()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<long?>(PartnerNumberKey, () => null);
    }

    public async Task<string> GetPlateNumber()
    {
        // A miss yields an empty string rather than null.
        return await BlobCache.UserAccount.GetOrCreateObject(PlateNumberKey, () => string.Empty);
    }

    public async Task<Dictionary<string, bool>> GetPoisCategoriesId()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<Dictionary<string, bool>>(PoisCategoriesIdKey, () => null);
    }

    public async Task<bool> GetTelematicsForOrderDetails()
    {
        return await BlobCache.UserAccount.GetOrCreateObject(TelematicsForOrderDetailsKey, () => false);
    }

    public async Task<string> GetTelematicsPlateNumber()
    {
        return await BlobCache.UserAccount.GetOrCreateObject(TelematicsPlateNumberKey, () => string.Empty);
    }

    public async Task<Dictionary<string, string>> GetTranslationSet()
    {
        // A miss stores and returns null, as the factory gives null.
        var translationSet = await BlobCache.UserAccount.GetOrCreateObject<Dictionary<string, string>>(TranslationSetKey, () => null);
        // A stored but empty set is reported as null too, so callers need only a null check.
        if (translationSet != null && translationSet.Count == 0)
        {
            return null;
        }
        return translationSet;
    }

    public async Task<LeistungenFilter> GetTransportsFilter()
    {
        var filter = new LeistungenFilter();
        // On a miss the default filter built above is stored and returned.
        var storedFilter = await BlobCache.UserAccount.GetOrCreateObject(TransportsFilterKey, () => filter);
        // A filter the user never set is replaced by one with these four include flags true; the
        // replacement is not written back, so the cache still holds the earlier filter.
        if (!storedFilter.IsSetByUser)
        {
            storedFilter = new LeistungenFilter
            {
                IncludeTransportsRoadLoadingOnly = true,
                IncludeTransportsRoadUnLoadingOnly = true,
                IncludeTransportsTruckingLoadingOnly = true,
                IncludeTransportsTruckingUnLoadingOnly = true
            };
        }
        return storedFilter;
    }
}
