/*
 * Keeps per-user app state in Akavache's UserAccount cache: GPS push and reward timestamps, the
 * last GPS request, connectivity change times, consent and first-permission flags, a transports
 * filter, rejected survey URLs, and two FIFO queues of document uploads and bonus activity
 * requests. Every read goes through GetOrCreateObject with a default, so a missing key yields
 * null, false, true or an empty list rather than an error. Each queue is stored whole under one
 * key, so every change loads it, edits it in memory and writes it back with InsertObject; until
 * that write, the stored queue is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Akavache;
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Data;
using GalroVex.Shared.Models.Gps;
using GalroVex.Shared.Models.Maintenance;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Zalnorio;

namespace GalroVex.Mobile.App.DataAccess;

public partial class SettingsRepository : ISettingsRepository
{
    #region Gps Request

    // user gps date

    public async Task SetLastPushGpsPositionDate(DateTime dateTime)
    {
        // InsertObject replaces whatever was stored under the key, so only the most recent push
        // time survives.
        await BlobCache.UserAccount.InsertObject(LastPushGpsPositionDateKey, dateTime);
    }

    public async Task<DateTime?> GetLastPushGpsPositionDate()
    {
        // Nullable result: null means no push time has ever been stored for this account.
        return await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastPushGpsPositionDateKey, () => null);
    }



    // last rewarded position through user gps

    public async Task SetLastPushGpsPositionRewardedDate(DateTime dateTime)
    {
        // Kept under its own key, apart from the plain push date, so a push can be recorded
        // without being marked as rewarded.
        await BlobCache.UserAccount.InsertObject(LastPushGpsPositionRewardedDateKey, dateTime);
    }

    public async Task<DateTime?> GetLastPushGpsPositionRewardedDate()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastPushGpsPositionRewardedDateKey, () => null);
    }


    // last sent position through user gps

    public async Task SetLastPushGpsPositionRequest(GpsRequest gpsRequest)
    {
        await BlobCache.UserAccount.InsertObject(LastPushGpsPositionRequestKey, gpsRequest);
    }

    public async Task<GpsRequest> GetLastPushGpsPositionRequest()
    {
        // Returns null when no request has been stored yet, so callers must check before using it.
        return await BlobCache.UserAccount.GetOrCreateObject<GpsRequest>(LastPushGpsPositionRequestKey, () => null);
    }

    #endregion
    
    #region Internet Connection

    public async Task SetLastDateWhenInteretConnectionConnected(DateTime dateTime)
    {
        await BlobCache.UserAccount.InsertObject(LastDateWhenInteretConnectionConnectedKey, dateTime);
    }

    public async Task<DateTime?> GetLastDateWhenInteretConnectionConnected()
    {
        // Null until a connection time has been recorded.
        return await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastDateWhenInteretConnectionConnectedKey, () => null);
    }
    
    public async Task SetLastDateWhenInteretConnectionDisconnected(DateTime dateTime)
    {
        await BlobCache.UserAccount.InsertObject(LastDateWhenInteretConnectionDisconnectedKey, dateTime);
    }

    public async Task<DateTime?> GetLastDateWhenInteretConnectionDisconnected()
    {
        return await BlobCache.UserAccount.GetOrCreateObject<DateTime?>(LastDateWhenInteretConnectionDisconnectedKey, () => null);
    }


    #endregion
    
    #region id upload

    public async Task<DocumentUpload> GetDocumentForUpload()
    {
        // A queue that was never stored comes back as null and is replaced by an empty one, so
        // TryDequeue below simply fails instead of throwing.
        var documentUploads = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null) ?? new Queue<DocumentUpload>();
        // Takes the oldest queued upload off the queue (a failed upload is queued again by the
        // failure handlers); callers get null when the queue is empty or was never stored.
        if (!documentUploads.TryDequeue(out var next))
            return null;
        // Writing the shortened queue back is what removes the item; without it the next call
        // would return the same upload again.
        await BlobCache.UserAccount.InsertObject(DocumentUploadQueueKey, documentUploads);
        return next;
    }

    public async Task SetDocumentForUpload(DocumentUpload document)
    {
        // The null fallback lets the first enqueue create the queue, which the insert below then
        // stores.
        var documentUploads = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null) ?? new Queue<DocumentUpload>();
        documentUploads.Enqueue(document);
        await BlobCache.UserAccount.InsertObject(DocumentUploadQueueKey, documentUploads);
    }
    
    public async Task DeleteDocumentsFromUpload()
    {
        // Nothing is written when no queue has ever been stored, so this never creates an empty
        // entry.
        var documentUploads = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null);
        if (documentUploads != null)
        {
            // Keeps only uploads younger than 48 hours and preserves their order, since Where
            // walks the queue front to back; one dated 49.5 hours ago is dropped, one dated 47.9
            // hours ago is kept.
            var uploads = new Queue<DocumentUpload>(documentUploads.Where(x => (DateTime.Now - x.Date).TotalHours < 48));
            await BlobCache.UserAccount.InsertObject(DocumentUploadQueueKey, uploads);
        }
    }

    public async Task<int> GetDocumentsUploadCount()
    {
        // Nothing stored gives 0; otherwise the second read supplies the stored queue's count, so
        // three queued uploads give 3.
        return await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null) == null ? 0 :
            (await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null))?.Count ?? 0;
    }

    public async Task<List<DocumentUpload>> GetIdDocumentsForUpload()
    {
        var uploads = await BlobCache.UserAccount.GetOrCreateObject<Queue<DocumentUpload>>(DocumentUploadQueueKey, () => null) ?? new Queue<DocumentUpload>();
        // Filters a copy without dequeuing, so the ID documents stay in the stored queue.
        return uploads.Where(x => x.DocumentUploadType == DocumentUploadType.IDdocuments).ToList();
    }

    #endregion

    #region Settings

    public async Task SetIsAllowedGoogleComplianceLocationAsync(bool isAllowedGoogleComplianceLocation)
    {
        await BlobCache.UserAccount.InsertObject(IsAllowedGoogleComplianceLocationKey, isAllowedGoogleComplianceLocation);
    }

    public async Task<bool> GetIsAllowedGoogleComplianceLocationAsync()
    {
        // Defaults to false, so the location permission counts as not allowed until it is
        // explicitly stored as true.
        return await BlobCache.UserAccount.GetOrCreateObject(IsAllowedGoogleComplianceLocationKey, () => false);
    }

    public async Task SetIsPrivacyPolicyAccepted(bool isPrivacyPolicyAccepted)
    {
        await BlobCache.UserAccount.InsertObject(IsPrivacyPolicyAcceptedKey, isPrivacyPolicyAccepted);
    }

    public async Task<bool> GetIsPrivacyPolicyAccepted()
    {
        // Defaults to false: the policy counts as not accepted until true is stored.
        return await BlobCache.UserAccount.GetOrCreateObject(IsPrivacyPolicyAcceptedKey, () => false);
    }

    public async Task SetIsCameraFirstPermissionRequest (bool isCameraFirstPermissionRequest )
    {
        await BlobCache.UserAccount.InsertObject(IsCameraFirstPermissionRequestKey, isCameraFirstPermissionRequest );
    }

    public async Task<bool> GetIsCameraFirstPermissionRequest ()
    {
        // Defaults to true, so the first camera permission request is treated as pending until the
        // caller stores false.
        return await BlobCache.UserAccount.GetOrCreateObject(IsCameraFirstPermissionRequestKey, () => true);
    }

    public async Task SetIsGaleryFirstPermissionRequest(bool isGaleryFirstPermissionRequest)
    {
        await BlobCache.UserAccount.InsertObject(IsGaleryFirstPermissionRequestKey, isGaleryFirstPermissionRequest);
    }

    public async Task<bool> GetIsGaleryFirstPermissionRequest ()
    {
        // Same rule as the camera flag: true until false is stored.
        return await BlobCache.UserAccount.GetOrCreateObject(IsGaleryFirstPermissionRequestKey, () => true);
    }

    #endregion

    #region Bonus Activity

    public async Task SetZalnorioTruckerId(string zalnorioTruckerId)
    {
        await BlobCache.UserAccount.InsertObject(ZalnorioTruckerIdKey, zalnorioTruckerId);
    }

    public async Task<string> GetZalnorioTruckerId()
    {
        // Null when no ID has been stored for this account.
        return await BlobCache.UserAccount.GetOrCreateObject<string>(ZalnorioTruckerIdKey, () => null);
    }

    public async Task DeleteTruckerBonusActivities()
    {
        var zalnorioActivityRequests = await BlobCache.UserAccount.GetOrCreateObject<Queue<ZalnorioActivityRequest>>(TruckerBonusActivityQueueKey, () => null);
        if (zalnorioActivityRequests != null)
        {
            // Same 48-hour rule as the upload queue, but measured from each request's StartDate,
            // and nothing is written when no queue exists.
            var requests = new Queue<ZalnorioActivityRequest>(zalnorioActivityRequests.Where(x => (DateTime.Now - x.StartDate).TotalHours < 48));
            await BlobCache.UserAccount.InsertObject(TruckerBonusActivityQueueKey, requests);
        }
    }

    public async Task<int> GetTruckerBonusActivitiesCount()
    {
        // Returns 0 when no queue is stored, otherwise the number of queued requests.
        return await BlobCache.UserAccount.GetOrCreateObject<Queue<ZalnorioActivityRequest>>(TruckerBonusActivityQueueKey, () => null) == null ? 0 :
            (await BlobCache.UserAccount.GetOrCreateObject<Queue<ZalnorioActivityRequest>>(TruckerBonusActivityQueueKey, () => null))?.Count ?? 0;
    }

    public async Task SetTruckerBonusActivity(ZalnorioActivityRequest zalnorioActivityRequest)
    {
        // A missing queue starts empty, so the first stored request creates it.
        var zalnorioActivityRequests = await BlobCache.UserAccount.GetOrCreateObject<Queue<ZalnorioActivityRequest>>(TruckerBonusActivityQueueKey, () => null) ?? new Queue<ZalnorioActivityRequest>();
        // A queued request is a retry: its replay carries the X-Retry-Number header.
        zalnorioActivityRequest.RetryNumber += 1;
        zalnorioActivityRequests.Enqueue(zalnorioActivityRequest);
        await BlobCache.UserAccount.InsertObject(TruckerBonusActivityQueueKey, zalnorioActivityRequests);
    }

    public async Task<ZalnorioActivityRequest> GetTruckerBonusActivity()
    {
        var zalnorioActivityRequests = await BlobCache.UserAccount.GetOrCreateObject<Queue<ZalnorioActivityRequest>>(TruckerBonusActivityQueueKey, () => null) ?? new Queue<ZalnorioActivityRequest>();
        // Takes the oldest queued activity off the queue (a failed replay is queued again by
        // RetryTruckerBonusActivity); null when nothing is queued.
        if (!zalnorioActivityRequests.TryDequeue(out var next))
            return null;
        // The dequeue only persists once the shortened queue is written back here.
        await BlobCache.UserAccount.InsertObject(TruckerBonusActivityQueueKey, zalnorioActivityRequests);
        return next;
    }

    #endregion

    #region Transports Filter

    public async Task SetTransportsFilter(LeistungenFilter transportsFilter)
    {
        await BlobCache.UserAccount.InsertObject(TransportsFilterKey, transportsFilter);
    }

    public async Task<LeistungenFilter> GetTransportsFilter()
    {
        // Null when no filter has been saved yet.
        return await BlobCache.UserAccount.GetOrCreateObject<LeistungenFilter>(TransportsFilterKey, () => null);
    }

    #endregion

    #region App Survey Screen

    public async Task SetAppSurveyRejectedUrlList(List<string> appSurveyRejectedUrlList)
    {
        await BlobCache.UserAccount.InsertObject(AppSurveyRejectedUrlListKey, appSurveyRejectedUrlList);
    }

    public async Task<List<string>> GetAppSurveyRejectedUrlList()
    {
        // Falls back to an empty list, so callers can check membership without a null test.
        return await BlobCache.UserAccount.GetOrCreateObject<List<string>>(AppSurveyRejectedUrlListKey, () => new List<string>());
    }

    #endregion

    public async Task SetIsMauiAppFirstRun(bool isMauiAppFirstRun)
    {
        await BlobCache.UserAccount.InsertObject(IsMauiAppFirstRunKey, isMauiAppFirstRun);
    }

    public async Task<bool> GetIsMauiAppFirstRun()
    {
        // True until false is stored, so a store with no saved value reports a first run.
        return await BlobCache.UserAccount.GetOrCreateObject(
            IsMauiAppFirstRunKey,
            () => true);
    }
}
