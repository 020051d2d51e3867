/*
 * Queues document uploads and sends them later, one at a time. InsertIntoDocumentsQueue stores a
 * DocumentUpload through the settings repository. UploadInBackground drains that queue, choosing a
 * sender by DocumentUploadType that fills in the request and hands the JSON to GpmService or
 * SeltarelService. Before each use, Upload rewires those services' delegates to its own handlers.
 * A failure clears IsUploading and re-queues the document; a success shows a toast page, and a GPM
 * success also sends a message that Upload receives to reload the GPM documents page.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Akavache;
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.DocumentUpload;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;

namespace GalroVex.Mobile.App.Helpers;

public static class Upload
{
    /// <summary>
    /// Resolved once in the static constructor. The as cast leaves it null unless the registered
    /// ISettingsRepository is a SettingsRepository.
    /// </summary>
    private static readonly ISettingsRepository _settingsRepository;

    /// <summary>
    /// Keeps the drain loop running: set true when draining starts and cleared by both failure
    /// handlers. One failed upload therefore ends the current run, and the remaining documents wait
    /// for the next call.
    /// </summary>
    public static bool IsUploading { get; set; } = false;

    /// <summary>
    /// Runs on first use of Upload, so App.ServiceProvider must already be built. The Upload Type
    /// object is the recipient and stays reachable, which keeps the weak registration alive for the
    /// life of the app.
    /// </summary>
    static Upload()
    {
        _settingsRepository = App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;

        WeakReferenceMessenger.Default.Register<OnUploadSuccededGpmDocumentsRefreshItem>(typeof(Upload), async (r, m) =>
        {
            await Upload.OnUploadSuccededGpmDocumentsRefresh();
        });
    }

    /// <summary>
    /// Stamps the entry with the local DateTime.Now and stores it. The request must already be JSON
    /// of the type its sender deserializes; for transport uploads, AuthToken is overwritten at send
    /// time.
    /// </summary>
    public static async Task InsertIntoDocumentsQueue(DocumentUploadType documentUploadType, string request, string? documentId = null, LeistungStorylineResponse transportFullInfo = null)
    {
        var documentUpload = new DocumentUpload()
        {
            DocumentId = documentId,
            DocumentUploadType = documentUploadType,
            Request = request,
            Date = DateTime.Now,
            TransportFullInfo = transportFullInfo
        };
        await _settingsRepository.SetDocumentForUpload(documentUpload);
    }


    /// <summary>
    /// Does nothing without internet access. Otherwise each upload is awaited before the next
    /// document is fetched, until the queue count is zero or a failure clears IsUploading.
    /// </summary>
    public static async Task UploadInBackground()
    {
        if (Microsoft.Maui.Networking.Connectivity.NetworkAccess != Microsoft.Maui.Networking.NetworkAccess.Internet)
        {
            return;
        }
        
        await _settingsRepository.DeleteDocumentsFromUpload();
        IsUploading = true;
        
        while (IsUploading)
        {
            var count = await _settingsRepository.GetDocumentsUploadCount();

            if (count == 0)
            {
                break;
            }

            var nextDocumentForUpload = await _settingsRepository.GetDocumentForUpload();

            // The document is off the queue now: types with no branch here are dropped; the loop
            // continues only while items remain or a failure stops it.
            if (nextDocumentForUpload.DocumentUploadType == DocumentUploadType.IDdocuments)
            {
                await UploadDataGpmDocuments(nextDocumentForUpload);
            }            
            else if(nextDocumentForUpload.DocumentUploadType == DocumentUploadType.TransportsFreightDocuments)
            {
                await UploadTransportsFreightDocuments(nextDocumentForUpload);
            }
            else if(nextDocumentForUpload.DocumentUploadType == DocumentUploadType.TransportsTrailerCheck || nextDocumentForUpload.DocumentUploadType == DocumentUploadType.TransportsTrailerCheckVoluntary)
            {
                await UploadTransportsTrailerCheck(nextDocumentForUpload);
            }
            else if(nextDocumentForUpload.DocumentUploadType == DocumentUploadType.TransportsLasi)
            {
                await UploadTransportsLasi(nextDocumentForUpload);
            }
            else if(nextDocumentForUpload.DocumentUploadType == DocumentUploadType.TransportsWasch)
            {
                await UploadTransportsWasch(nextDocumentForUpload);
            }
            else if(nextDocumentForUpload.DocumentUploadType == DocumentUploadType.TransportsOptional)
            {
                await UploadTransportsOptional(nextDocumentForUpload);
            }
        }
    }

    #region Document Upload Uses Case 

    /// <summary>
    /// The stored JSON is sent unchanged, with no auth token added, unlike the transport senders.
    /// After ConfigureAwait(false) the rest may continue off the main thread.
    /// </summary>
    private static async Task UploadDataGpmDocuments(DocumentUpload documentUpload)
    {
        var gpmService = GetGpmService();
        var json = documentUpload.Request;
        var url = Constants.BaseUrl + "Gpm/PostGpmDocument";
        await Task.Delay(100).ConfigureAwait(false);
        await gpmService.UploadDataGpmDocuments(json, url, documentUpload);
    }

    /// <summary>
    /// Replaces the stored AuthToken with the token held now, the guest-session one during a guest
    /// login, so a request queued earlier goes out with the current token.
    /// </summary>
    private static async Task UploadTransportsFreightDocuments(DocumentUpload documentUpload)
    {
        var seltarelService = GetTransportDetailsDocumentsService();
        var requestObj = (FrachtdokumenteRequest)JsonConvert.DeserializeObject(documentUpload.Request, typeof(FrachtdokumenteRequest));
        requestObj.AuthToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        var json = JsonConvert.SerializeObject(requestObj);
        var url = Constants.BaseUrl + Constants.TransportsFreightDocumentsUploadUrl;
        await Task.Delay(100).ConfigureAwait(false);
        await seltarelService.UploadTransportsDocuments(json, url, documentUpload);
    }

    /// <summary>
    /// Also sets TransportPartnerPnr: 0 in a guest session, otherwise the stored partner number, or
    /// 0 when none is stored.
    /// </summary>
    private static async Task UploadTransportsTrailerCheck(DocumentUpload documentUpload)
    {
        var seltarelService = GetTransportDetailsDocumentsService();
        var requestObj = (SeltarelTrailerCheckDataRequest)JsonConvert.DeserializeObject(documentUpload.Request, typeof(SeltarelTrailerCheckDataRequest));
        requestObj.AuthToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        var pnr = App.IsGuestLoginSession ? 0 : (await _settingsRepository.GetPartnerNumber()).GetValueOrDefault();
        requestObj.TransportPartnerPnr = (int)pnr;
        var json = JsonConvert.SerializeObject(requestObj);
        var url = Constants.BaseUrl + Constants.TransportsTrailerCheckUploadUrl;
        await Task.Delay(100).ConfigureAwait(false);
        await seltarelService.UploadTransportsDocuments(json, url, documentUpload);
    }
    
    private static async Task UploadTransportsLasi(DocumentUpload documentUpload)
    {
        var seltarelService = GetTransportDetailsDocumentsService();
        var requestObj = (LoadSecurityRequest)JsonConvert.DeserializeObject(documentUpload.Request, typeof(LoadSecurityRequest));
        requestObj.AuthToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        var json = JsonConvert.SerializeObject(requestObj);
        var url = Constants.BaseUrl + Constants.TransportsLasiUploadUrl;
        await Task.Delay(100).ConfigureAwait(false);
        await seltarelService.UploadTransportsDocuments(json, url, documentUpload);
    }
    
    /// <summary>
    /// Lasi and Wasch both send a LoadSecurityRequest; they differ only in the target URL.
    /// </summary>
    private static async Task UploadTransportsWasch(DocumentUpload documentUpload)
    {
        var seltarelService = GetTransportDetailsDocumentsService();
        var requestObj = (LoadSecurityRequest)JsonConvert.DeserializeObject(documentUpload.Request, typeof(LoadSecurityRequest));
        requestObj.AuthToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        var json = JsonConvert.SerializeObject(requestObj);
        var url = Constants.BaseUrl + Constants.TransportsWaschUploadUrl;
        await Task.Delay(100).ConfigureAwait(false);
        await seltarelService.UploadTransportsDocuments(json, url, documentUpload);
    }
    
    private static async Task UploadTransportsOptional(DocumentUpload documentUpload)
    {
        var seltarelService = GetTransportDetailsDocumentsService();
        var requestObj = (SeltarelOptionalDocumentsRequest)JsonConvert.DeserializeObject(documentUpload.Request, typeof(SeltarelOptionalDocumentsRequest));
        requestObj.AuthToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        var json = JsonConvert.SerializeObject(requestObj);
        var url = Constants.BaseUrl + Constants.TransportsOptionalUploadUrl;
        await Task.Delay(100).ConfigureAwait(false);
        await seltarelService.UploadTransportsDocuments(json, url, documentUpload);
    }
    #endregion

    #region GalroVexServices
    /// <summary>
    /// Shows the toast, then sends the refresh message. The static constructor's registration
    /// receives it and calls OnUploadSuccededGpmDocumentsRefresh.
    /// </summary>
    private static void OnUploadSuccededGpmDocuments(object sender, EventArgsDocumentUpload e)
    {
        var documentUpload = e.DocumentUpload;
        if (documentUpload is null) {
            return;
        }

        ShowSuccessNotification(documentUpload);

        WeakReferenceMessenger.Default.Send(new OnUploadSuccededGpmDocumentsRefreshItem("OnUploadSuccededGpmDocumentsRefresh"));
    }

    /// <summary>
    /// Ends the drain loop, then puts the document back into the queue. The write is started
    /// without awaiting, so this returns before it completes.
    /// </summary>
    private static void OnUploadFailedGpmDocuments(object sender, EventArgsDocumentUpload e, Exception ex)
    {
        Upload.IsUploading = false;

        var documentUpload = e.DocumentUpload;
        if (documentUpload is null) {
            return;
        }
            
        _settingsRepository.SetDocumentForUpload(documentUpload);
    }

    /// <summary>
    /// Transport uploads only show the toast; no page is refreshed.
    /// </summary>
    private static void OnUploadSuccededTransportsDocuments(object arg1, EventArgsDocumentUpload e, HttpResponseMessage httpResponseMessage)
    {
        var documentUpload = e.DocumentUpload;
        if (documentUpload is null) {
            return;
        }
            
        ShowSuccessNotification(documentUpload);
    }
    
    /// <summary>
    /// As for GPM documents, stops the drain loop and puts the failed document back into the queue
    /// for the next run; logs an analytics event for trailer checks that have no LeistungsId.
    /// </summary>
    private static void OnUploadFailedTransportsDocuments(object arg1, EventArgsDocumentUpload e, Exception arg3)
    {
        Upload.IsUploading = false;

        var documentUpload = e.DocumentUpload;
        if (documentUpload is null) {
            return;
        }

        _settingsRepository.SetDocumentForUpload(documentUpload);
            
        if(documentUpload.DocumentUploadType == DocumentUploadType.TransportsTrailerCheck || documentUpload.DocumentUploadType == DocumentUploadType.TransportsTrailerCheckVoluntary) 
        {
            if(string.IsNullOrEmpty(documentUpload.TransportFullInfo.LeistungsId))
                App.Firebase.LogEvent("WGS_error_message");
        }
    }
    #endregion

    #region Services
    /// <summary>
    /// Clearing both delegates before adding leaves exactly these two handlers attached, so
    /// fetching the service for each document adds no duplicates. This also drops handlers set
    /// elsewhere.
    /// </summary>
    private static ISeltarelService GetTransportDetailsDocumentsService()
    {
        var seltarelService = App.ServiceProvider.GetService(typeof(ISeltarelService)) as SeltarelService;
        seltarelService.UploadSuccededTransportsDocuments = null;
        seltarelService.UploadFailedTransportsDocuments = null;
        seltarelService.UploadSuccededTransportsDocuments += OnUploadSuccededTransportsDocuments;
        seltarelService.UploadFailedTransportsDocuments += OnUploadFailedTransportsDocuments;
        return seltarelService;
    }

    /// <summary>
    /// Same wiring as the transport service, with the GPM handlers.
    /// </summary>
    private static IGpmService GetGpmService()
    {
        var gpmService = App.ServiceProvider.GetService(typeof(IGpmService)) as GpmService;
        gpmService.UploadSuccededGpmDocuments = null;
        gpmService.UploadFailedGpmDocuments = null;
        gpmService.UploadSuccededGpmDocuments += OnUploadSuccededGpmDocuments;
        gpmService.UploadFailedGpmDocuments += OnUploadFailedGpmDocuments;
        return gpmService;
    }
    #endregion

    /// <summary>
    /// Service callbacks may arrive off the main thread, so the toast page is pushed there, with
    /// the document as its only init data.
    /// </summary>
    private static void ShowSuccessNotification(DocumentUpload documentUpload)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            var data = new object[]{documentUpload};
            await App.BasePageModel.CoreMethods.PushPageModel<DocumentUploadToastPageModel>(data, true, false);
            
        });
    }

    private static async Task OnUploadSuccededGpmDocumentsRefresh()
    {
        // Looks only at the top page of App.Navigation. If its BindingContext is a
        // GpmDocumentsPageModel, the ID documents are reloaded; otherwise nothing happens.
        var stack = App.Navigation.NavigationStack;
        var lastViewIndex = stack.Count - 1;
        var viewPage = stack[lastViewIndex];
        var pageModel = viewPage.BindingContext;

        if (pageModel is GpmDocumentsPageModel vm)
        {
            new GpmDocumentsPageModel(App.ServiceProvider.GetService(typeof(IGpmService)) as GpmService);

            // On the main thread the reload is awaited. From another thread it is queued without
            // awaiting, so this method returns before the reload finishes.
            if (MainThread.IsMainThread)
                await vm.LoadIdDocuments();
            else
                MainThread.BeginInvokeOnMainThread(async () => await vm.LoadIdDocuments());
        }
    }
}
