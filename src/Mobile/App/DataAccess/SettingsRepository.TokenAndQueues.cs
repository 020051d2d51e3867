/*
 * Stores per-user settings, the auth token, the current user, string lists and two work queues in
 * Akavache's UserAccount cache. Getters return the stored value, or a default from a factory (an
 * empty list, false, a new User, an empty string) when the key is absent. Each queue is saved as a
 * whole Queue object under one key. Every enqueue or dequeue loads the queue, changes it in memory
 * and writes the whole queue back.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Zalnorio;

namespace GalroVex.Mobile.App.DataAccess;

public partial class SettingsRepository : ISettingsRepository
{
    /// <summary>
    /// Returns an empty list when nothing is stored under the key. The other getters follow the
    /// same pattern with their own defaults.
    /// </summary>
    public async Task<List<string>> GetTransportsServiceIdList()
    {
        return await BlobCache.UserAccount
            .GetOrCreateObject(TransportsServiceIdListKey, () => new List<string>());
    }
    
    
    public async Task<List<string>> GetTransportsLicencePlateList()
    {
        return await BlobCache.UserAccount
            .GetOrCreateObject(TransportsLicencePlateListKey, () => new List<string>());
    }
    
    public async Task<bool> GetWarningPopupShown()
    {
        return await BlobCache.UserAccount
            .GetOrCreateObject(WarningPopupShownKey, () => false);
    }

    public async Task<User> GetUser()
    {
        return await BlobCache.UserAccount
            .GetOrCreateObject(UserKey, () => new User());
    }

    public async Task<string> GetToken()
    {
        return await BlobCache.UserAccount
            .GetOrCreateObject(TokenKey, () => string.Empty);
    }
    
    
    /// <summary>
    /// A missing queue is read as null, so the null-conditional Count and its fallback give 0
    /// instead of throwing.
    /// </summary>
    public async Task<int> GetActivityQueueCount()
    {
        return (await BlobCache.UserAccount
            .GetOrCreateObject<Queue<ZalnorioActivityRequest>?>(TruckerBonusActivityQueueKey, () => null))?.Count ?? 0;
    }

    public async Task<ZalnorioActivityRequest?> DequeueFromActivityQueue()
    {
        var queue = await BlobCache.UserAccount
            .GetOrCreateObject<Queue<ZalnorioActivityRequest>?>(TruckerBonusActivityQueueKey, () => null);
        
        if (queue == null || queue.Count == 0)
            return null;
        // Both a missing key and an empty stored queue return null.
        var item = queue.Dequeue();
        // The queue is only changed in memory, so writing it back is what removes the item from
        // storage. Without this step the next call would return the same request again.
        await BlobCache.UserAccount.InsertObject(TruckerBonusActivityQueueKey, queue);
        return item;
    }

    public async Task SetAppSurveyRejectedUrlList(List<string> appSurveyRejectedUrlList)
    {
        await BlobCache.UserAccount.Invalidate(AppSurveyRejectedUrlListKey);
        await BlobCache.UserAccount.InsertObject(AppSurveyRejectedUrlListKey, appSurveyRejectedUrlList);
    }

    public async Task SetToken(string token)
    {
        await BlobCache.UserAccount.InsertObject(TokenKey, token);
    }

    public async Task SetWarningPopupShownAsync()
    {
        await BlobCache.UserAccount.InsertObject(WarningPopupShownKey, true);
    }

    public async Task SyncLanguage(bool lng)
    {
        await BlobCache.UserAccount.InsertObject(SyncLanguageKey, lng);
    }

    public async Task CountriesAsync(GalroVex.Shared.Models.Data.Country[] countries, string lng)
    {
        // The countries and the language they were fetched in get the same 24-hour expiry, so both
        // lapse together.
        await BlobCache.UserAccount.InsertObject(CountriesKey, countries,TimeSpan.FromHours(24));
        await BlobCache.UserAccount.InsertObject(CountriesLanguageKey, lng, TimeSpan.FromHours(24));
    }

    public async Task EnqueueToDocumentUploadQueue(Helpers.DocumentUpload document)
    {
        var queue = await BlobCache.UserAccount
            .GetOrCreateObject<Queue<Helpers.DocumentUpload>?>(DocumentUploadQueueKey, () => null);
        
        // A missing key gives null, so the first enqueue starts a new queue that holds only this
        // document.
        queue ??= new Queue<Helpers.DocumentUpload>();
        queue.Enqueue(document);
        await BlobCache.UserAccount.InsertObject(DocumentUploadQueueKey, queue);
    }
}
