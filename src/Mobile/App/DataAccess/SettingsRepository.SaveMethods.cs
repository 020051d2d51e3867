/*
 * Persists user settings, connection and GPS push timestamps, and maintenance data into Akavache's
 * per-user BlobCache.UserAccount store, each under its own key. Each method makes one awaited
 * write to the cache, so it completes only once that write's observable finishes. Some savers
 * first invalidate the key and then insert, with the two steps run strictly in order. The others
 * call InsertObject alone, which replaces any value already stored under that key.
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

namespace GalroVex.Mobile.App.DataAccess
{
    public partial class SettingsRepository : ISettingsRepository
    {
        #region settings

        /// <summary>
        /// Writes the code with a single insert and no invalidate step beforehand, the same pattern
        /// as the other plain savers further down.
        /// </summary>
        public async Task ChangeLanguage(string languageCode) =>
            await BlobCache.UserAccount.InsertObject(LanguageCodeKey, languageCode);

        public async Task SaveLastDateWhenInternetConnectionConnected(DateTime dateTime)
        {
            // The invalidate is awaited before the insert, so the old entry is removed first; if
            // the insert then fails, the key is left with no stored value rather than the previous
            // date.
            await BlobCache.UserAccount.Invalidate(LastDateWhenInteretConnectionConnectedKey);
            await BlobCache.UserAccount.InsertObject(LastDateWhenInteretConnectionConnectedKey, dateTime);
        }

        public async Task SaveLastDateWhenInternetConnectionDisconnected(DateTime dateTime)
        {
            await BlobCache.UserAccount.Invalidate(LastDateWhenInteretConnectionDisconnectedKey);
            await BlobCache.UserAccount.InsertObject(LastDateWhenInteretConnectionDisconnectedKey, dateTime);
        }

        public async Task SaveLastPushGpsPositionDate(DateTime dateTime)
        {
            await BlobCache.UserAccount.Invalidate(LastPushGpsPositionDateKey);
            await BlobCache.UserAccount.InsertObject(LastPushGpsPositionDateKey, dateTime);
        }

        /// <summary>
        /// The whole GpsRequest object is stored as one cache entry, replacing the previous request
        /// held under the same key.
        /// </summary>
        public async Task SaveLastPushGpsPositionRequest(GpsRequest gpsRequest)
        {
            await BlobCache.UserAccount.Invalidate(LastPushGpsPositionRequestKey);
            await BlobCache.UserAccount.InsertObject(LastPushGpsPositionRequestKey, gpsRequest);
        }

        public async Task SaveLastPushGpsPositionRewardedDate(DateTime dateTime)
        {
            await BlobCache.UserAccount.Invalidate(LastPushGpsPositionRewardedDateKey);
            await BlobCache.UserAccount.InsertObject(LastPushGpsPositionRewardedDateKey, dateTime);
        }

        /// <summary>
        /// The queue is written as given, with no invalidate step; the insert alone overwrites the
        /// previously stored collection.
        /// </summary>
        public async Task SaveLastUsedCountries(Queue<Country> countries)
        {
            await BlobCache.UserAccount.InsertObject(LastUsedCountriesKey, countries);
        }

        public async Task SaveMaintenanceInfo(MaintenanceResponse maintenanceInfo)
        {
            await BlobCache.UserAccount.InsertObject(MaintenanceInfo, maintenanceInfo);
        }

        public async Task SaveMaintenanceSyncDate(DateTime date)
        {
            await BlobCache.UserAccount.InsertObject(MaintenanceSyncDate, date);
        }

        public async Task SavePartnerCountryCode(string countryCode)
        {
            await BlobCache.UserAccount.InsertObject(PartnerCountryCodeKey, countryCode);
        }

        public async Task SavePartnerNumber(long? partnerNumber)
        {
            await BlobCache.UserAccount.InsertObject(PartnerNumberKey, partnerNumber);
        }

        public async Task SavePlateNumber(string plateNumber)
        {
            await BlobCache.UserAccount.InsertObject(PlateNumberKey, plateNumber);
        }

        /// <summary>
        /// The map from category id to selected flag is stored whole, so saving three categories
        /// with one set to true replaces the earlier map instead of merging into it.
        /// </summary>
        public async Task SaveSelectedPois(Dictionary<string, bool> categories)
        {
            await BlobCache.UserAccount.Invalidate(PoisCategoriesIdKey);
            await BlobCache.UserAccount.InsertObject(PoisCategoriesIdKey, categories);
        }

        public async Task TestingGromotoxEnabled(bool isAllowed)
        {
        }

        #endregion
    }
}
