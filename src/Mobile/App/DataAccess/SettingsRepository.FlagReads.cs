/*
 * Reads per-user settings and flags from Akavache's UserAccount cache. Each read goes through
 * GetOrCreateObject with a default factory, so an absent key is created with that default and the
 * default is returned. The document upload read first awaits DeleteDocumentsFromUpload, then
 * filters the stored queue.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace GalroVex.Mobile.App.DataAccess
{
    public partial class SettingsRepository : ISettingsRepository
    {
        public async Task<List<DocumentUpload>> GetDocumentsFromUpload()
        {
            // This call finishes before the queue is read, so the read sees whatever state that
            // call leaves in the cache.
            await DeleteDocumentsFromUpload();
            // The factory yields null, so when no queue is stored this gives null, and the next
            // line turns that into an empty list.
            var queue = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null!);
            // Only IDdocuments entries are kept, in the queue's dequeue order.
            return queue?.Where(x => x.DocumentUploadType == DocumentUploadType.IDdocuments).ToList() ?? new();
        }

        /// <summary>
        /// This flag and the other acceptance and launch flags default to false when absent.
        /// </summary>
        public async Task<bool> IsAllowedGoogleComplianceLocation() => await BlobCache.UserAccount.GetOrCreateObject(IsAllowedGoogleComplianceLocationKey, () => false);
        /// <summary>
        /// First-request flags default to true, so they read true until other code stores false
        /// under the key.
        /// </summary>
        public async Task<bool> IsCameraFirstPermissionRequest() => await BlobCache.UserAccount.GetOrCreateObject(IsCameraFirstPermissionRequestKey, () => true);
        public async Task<bool> IsGaleryFirstPermissionRequest() => await BlobCache.UserAccount.GetOrCreateObject(IsGaleryFirstPermissionRequestKey, () => true);
        public async Task<bool> IsGuestSessionUserAcceptedTermsOfUse() => await BlobCache.UserAccount.GetOrCreateObject(IsGuestSessionUserAcceptedTermsOfUseKey, () => false);
        public async Task<bool> IsIOSFirstPermissionRequest() => await BlobCache.UserAccount.GetOrCreateObject(IsIOSFirstPermissionRequestKey, () => true);
        public async Task<bool> IsIOSLocationSettingsLaunched() => await BlobCache.UserAccount.GetOrCreateObject(IsIOSLocationSettingsLaunchedKey, () => false);
        public async Task<bool> IsMauiAppFirstRun() => await BlobCache.UserAccount.GetOrCreateObject(IsMauiAppFirstRunKey, () => true);
        public async Task<bool> IsPrivacyPolicyAccepted() => await BlobCache.UserAccount.GetOrCreateObject(IsPrivacyPolicyAcceptedKey, () => false);
        public async Task<bool> IsSupportUser() => await BlobCache.UserAccount.GetOrCreateObject(IsSupportUserKey, () => false);
        /// <summary>
        /// An absent language code reads as an empty string.
        /// </summary>
        public async Task<string> LanguageCode() => await BlobCache.UserAccount.GetOrCreateObject(LanguageCodeKey, () => string.Empty);
        /// <summary>
        /// The default for DateTime? is null, so an absent timestamp reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public async Task<DateTime?> LastDateWhenInteretConnectionConnected() => await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastDateWhenInteretConnectionConnectedKey, () => default);
        public async Task<DateTime?> LastDateWhenInteretConnectionDisconnected() => await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastDateWhenInteretConnectionDisconnectedKey, () => default);
        public async Task<DateTime?> LastPushGpsPositionDate() => await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastPushGpsPositionDateKey, () => default);
    }
}
