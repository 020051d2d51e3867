/*
 * Reads user settings and the pending document-upload queue from Akavache's per-user blob cache,
 * each under a key constant of this repository. Most getters fall back to a fixed default (false,
 * an empty string or an empty collection) when their key holds nothing. The upload queue is stored
 * as one serialized object, so removing an item means reading the queue, dequeuing in memory and
 * writing the whole queue back.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Data;
using GalroVex.Mobile.App.Helpers;
using Akavache;
using System.Reactive;
using System.Reactive.Linq;

namespace GalroVex.Mobile.App.DataAccess
{
    public partial class SettingsRepository
        : ISettingsRepository
    {
        public async Task<List<string>> RetrieveAppSurveyRejectedUrlListAsync()
        {
            // With nothing stored, the caller gets an empty list rather than null.
            return await BlobCache.UserAccount.GetOrCreateObject(AppSurveyRejectedUrlListKey, () => new List<string>());
        }
        public async Task<string> RetrieveCandidateLookupAndScanExpiryDateAsync()
        {
            return await BlobCache.UserAccount.GetOrCreateObject(TokenKey, () => string.Empty);
        }
        public async Task<bool> RetrieveSyncLanguageAsync()
        {
            return await BlobCache.UserAccount.GetOrCreateObject(SyncLanguageKey, () => false);
        }
        public async Task<Country[]> RetrieveCountriesAsync(string lng)
        {
            // Cached countries are only valid for the language they were saved with; e.g. stored
            // "en" with lng "de" returns an empty array, so the caller must fetch afresh.
            if (await BlobCache.UserAccount.GetOrCreateObject(CountriesLanguageKey, () => string.Empty) != lng)
                return new Country[0];
            return await BlobCache.UserAccount.GetOrCreateObject(CountriesKey, () => new Country[0]);
        }
        public async Task<DocumentUpload?> DocumentUploadQueueDequeue()
        {
            // The factory yields null, so a missing key produces null instead of an empty queue,
            // hence the null check below.
            Queue<DocumentUpload> queue = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null!);
            if (queue == null)
                return null;
            if (queue.Count == 0)
                return null;
            DocumentUpload d = queue.Dequeue();
            // The dequeue only changed the in-memory copy; without writing it back, the next call
            // would return the same item again.
            await BlobCache.UserAccount.InsertObject(DocumentUploadQueueKey, queue);
            return d;
        }
        public async Task<int> DocumentUploadQueueCount()
        {
            // Reads without writing, so counting never alters the stored queue; a missing queue
            // counts as zero.
            Queue<DocumentUpload> queue = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null!);
            if (queue == null)
                return 0;
            return queue.Count;
        }
        public async Task<bool> RetrieveUseGpsAsync()
        {
            // GPS use is off until a value has been saved.
            return await BlobCache.UserAccount.GetOrCreateObject(UseGpsKey, () => false);
        }
        public async Task<string> RetrieveGuestLicencePlateAsync()
        {
            return await BlobCache.UserAccount.GetOrCreateObject(GuestLicencePlateKey, () => string.Empty);
        }
        public async Task<string> RetrieveGuestServiceIdAsync()
        {
            return await BlobCache.UserAccount.GetOrCreateObject(GuestServiceIdKey, () => string.Empty);
        }
        public async Task<string> RetrieveGuestSessionTokenAsync()
        {
            // An empty string means no guest session token has been stored.
            return await BlobCache.UserAccount.GetOrCreateObject(GuestSessionTokenKey, () => string.Empty);
        }
        public async Task<string> RetrieveGuestSessionHashAsync()
        {
            return await BlobCache.UserAccount.GetOrCreateObject(GuestSessionHashKey, () => string.Empty);
        }
        public async Task<string> RetrieveGuestSessionHeadlineAsync()
        {
            return await BlobCache.UserAccount.GetOrCreateObject(GuestSessionHeadlineKey, () => string.Empty);
        }
    }
}
