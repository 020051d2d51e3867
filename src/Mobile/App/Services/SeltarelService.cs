/*
 * Wraps the app's transport-order calls: reading an order's storyline and freight document status,
 * posting milestone actions and meta edits through a Refit client, and preparing document uploads.
 * The read and milestone requests carry an auth token, picked by whether the app is in a guest
 * session, and all requests carry the stored language code. Most upload methods serialize a
 * request to JSON, add it to the queue kept by Upload, then start a background upload.
 * UploadTransportsDocuments performs the actual POST of one JSON body and reports the outcome
 * through the two callback properties.
 */
using System.Linq;
using Refit;
using Newtonsoft.Json;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Shared.Models.Seltarel;
using Microsoft.Maui.Devices.Sensors;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Services;

/// <summary>
/// The remote client, the HTTP client service and the settings repository are set once in the
/// constructor and shared by all methods.
/// </summary>
public class SeltarelService : ISeltarelService
{
    readonly IHttpClientService _httpClientService;
    readonly ISettingsRepository _settingsRepository;
    readonly ITransportsOverviewRemote _transportsOverviewRemote;

    /// <summary>
    /// Called after a POST that returned a success status, with this service, the uploaded document
    /// and the server response.
    /// </summary>
    public Action<object, EventArgsDocumentUpload, HttpResponseMessage> UploadSuccededTransportsDocuments { get; set; }

    /// <summary>
    /// Called when an upload fails: the exception argument is null when the server answered with a
    /// non-success status, and holds the thrown exception when the POST itself threw.
    /// </summary>
    public Action<object, EventArgsDocumentUpload, Exception> UploadFailedTransportsDocuments { get; set; }


    public SeltarelService(IHttpClientService httpClientService, ISettingsRepository settingsRepository, ILanguageService languageService)
    {
        // The Refit interface is built on the client service's HttpClient and RefitSettings, so
        // its calls go out through that same client.
        _transportsOverviewRemote = RestService.For<ITransportsOverviewRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        _httpClientService = httpClientService;
        _settingsRepository = settingsRepository;
    }


    /// <summary>
    /// The writer buffers its output, so Flush is needed before the stream holds the text, and
    /// Position is reset to 0 so the reader starts at the beginning; the writer is not disposed
    /// because that would also close the stream being returned.
    /// </summary>
    static Stream GenerateStreamFromString(string s)
    {
        var stream = new MemoryStream();
        var writer = new StreamWriter(stream);
        writer.Write(s);
        writer.Flush();
        stream.Position = 0;
        return stream;
    }


    public async Task<LeistungStorylineResponse> GetStoryline(string leistungId)
    {
        // Guest sessions use a separate stored token; all the other authenticated calls here
        // choose their token the same way.
        string authToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();

        // The order id, token and language travel in the request body, not as separate parameters.
        TransportOrderRequest request = new TransportOrderRequest { OrderId = leistungId, AuthToken = authToken, Language = await _settingsRepository.GetLanguageCode() };

        return await _transportsOverviewRemote.GetStoryline(request);
    }


    public async Task<FreightDocumentStatusResponse> GetFreightDocumentStatus(string leistungId)
    {
        string authToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        TransportOrderRequest request = new TransportOrderRequest { OrderId = leistungId, AuthToken = authToken, Language = await _settingsRepository.GetLanguageCode() };
        return await _transportsOverviewRemote.GetFreightDocumentStatus(request);
    }


    public async Task PostMilestoneAction(string leistungId, string milestoneId, string actionArt, string localDateTime)
    {
        string authToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();


        ActionArtRequest request = new ActionArtRequest
        {
            OrderId = leistungId,
            MilestoneId = milestoneId,
            ActionArt = actionArt,
            LocalDateTime = localDateTime,
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };

        // AddEreignis records the chosen action for the milestone at the device's local time
        // string.
        await _transportsOverviewRemote.AddEreignis(request);
    }


    public async Task PutMilestoneMeta(string leistungId, string milestoneId, string localDateTime)
    {
        string authToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();

        MilestoneMetaRequest request = new MilestoneMetaRequest
        {
            OrderId = leistungId,
            MilestoneId = milestoneId,
            LocalDateTime = localDateTime,
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };

        // EditMeta sends only the new local time for the milestone, without an action type.
        await _transportsOverviewRemote.EditMeta(request);
    }


    public async Task UploadTransportsDocuments(string json, string url, DocumentUpload documentUpload)
    {
        // Retrieve HttpClient
        var httpClient = _httpClientService.HttpClient;

        // Json Part
        using var httpContent = GenerateStreamFromString(json);
        // The JSON string is sent as a stream body read in 4096-byte chunks.
        StreamContent streamContent = new StreamContent(httpContent, 4096);
        // Marks the body as JSON so the server parses it as such.
        streamContent.Headers.Add("Content-Type", "Application/JSON");

        // Network and HTTP errors are caught and passed to the failure callback, so a caller
        // awaiting this task does not see them as exceptions.
        try
        {
            var response = await httpClient.PostAsync(url, streamContent);
            if (response.IsSuccessStatusCode)
            {
                UploadSuccededTransportsDocuments?.Invoke(this, new EventArgsDocumentUpload(documentUpload), response);
            }
            else
            {
                UploadFailedTransportsDocuments?.Invoke(this, new EventArgsDocumentUpload(documentUpload), null);
            }
        }
        catch (Exception ex)
        {
            UploadFailedTransportsDocuments?.Invoke(this, new EventArgsDocumentUpload(documentUpload), ex);
        }
    }


    public async Task UploadTransportsFreightDocuments(string[] base64Images, string leistungId, LeistungStorylineResponse transportFullInfo)
    {
        // Json
        string authToken = App.IsGuestLoginSession ? await _settingsRepository.GetGuestSessionAuthToken() : await _settingsRepository.GetAuthToken();
        // ToArray copies the caller's array, so later changes to it do not alter the queued
        // request.
        FrachtdokumenteRequest seltarelRequest = new FrachtdokumenteRequest
        {
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode(),
            FreightDocuments = base64Images.ToArray(),
            OrderId = leistungId
        };

        // The request is turned into JSON here so the queue stores plain text, ready to post
        // later.
        var json = JsonConvert.SerializeObject(seltarelRequest);
        // Simple Order
        await Upload.InsertIntoDocumentsQueue(DocumentUploadType.TransportsFreightDocuments, json, leistungId, transportFullInfo);

        // Inserting only queues the document; this call starts sending queued items in the
        // background.
        await Upload.UploadInBackground();
    }


    public async Task UploadTransportsTrailerCheck(bool damage, string remarks, object report, string leistungId, LeistungStorylineResponse transportFullInfo)
    {
        // Stays null when the last known location is missing or the lookup throws.
        Location userLocation = null; // Make nullable if some scenarios may have no location data.

        try
        {
            // Uses the cached position only, so no new GPS fix is requested; it can return null.
            userLocation = await Geolocation.GetLastKnownLocationAsync();
        }
        catch (Exception ex)
        {
            // Handle any exceptions, e.g., log them, and continue.
            Console.WriteLine($"Error: {ex.Message}");
        }

        SeltarelTrailerCheckResult seltarelTrailerCheckResult = new SeltarelTrailerCheckResult
        {
            Remarks = remarks
        };
        if (damage)
        {
            // With the as cast, a report of another type gives null here instead of throwing.
            var data = report as SeltarelTrailerCheckDamageReport;
            seltarelTrailerCheckResult.DamageReport = data;
            seltarelTrailerCheckResult.Type = SeltarelCheckType.Damage;
        }
        else
        {
            var data = report as SeltarelTrailerCheckOkReport;
            seltarelTrailerCheckResult.OkReport = data;
            seltarelTrailerCheckResult.Type = SeltarelCheckType.Ok;
        }


        SeltarelTrailerCheckDataRequest seltarelRequest = new SeltarelTrailerCheckDataRequest
        {
            Language = await _settingsRepository.GetLanguageCode(),
            OrderId = leistungId,
            SeltarelTrailerCheckResult = seltarelTrailerCheckResult,
            SeltarelTrailerCheckGpsPosition = new SeltarelTrailerCheckGpsPosition
            {
                Latitude = userLocation?.Latitude ?? 0, // Use userLocation if not null, else default to 0.
                Longitude = userLocation?.Longitude ?? 0 // Use userLocation if not null, else default to 0.
            },
            // Extra daten (immer überschreiben, wegen "Abkoppeln", dann kommt gegebenenfalls der Trailer gar nicht mit)
            LeistungId = transportFullInfo.LeistungsId,
            TrailerLicensePlate = transportFullInfo.Trailer?.TrailerKennzeichen,
            PositionNumber = transportFullInfo.PositionsNummer,
        };
        // A check counts as standalone only when a trailer plate exists but both the order id and
        // position number are empty; for example, plate set, LeistungsId null and PositionsNummer
        // empty gives true.
        bool tempStandaloneCheck = !string.IsNullOrEmpty(seltarelRequest.TrailerLicensePlate) && string.IsNullOrEmpty(seltarelRequest.LeistungId) && string.IsNullOrEmpty(seltarelRequest.PositionNumber);
        string json = JsonConvert.SerializeObject(seltarelRequest);

        // Standalone checks are queued under the voluntary type, all others under the normal
        // trailer-check type.
        await Upload.InsertIntoDocumentsQueue(tempStandaloneCheck ? DocumentUploadType.TransportsTrailerCheckVoluntary : DocumentUploadType.TransportsTrailerCheck, json, leistungId, transportFullInfo);

        await Upload.UploadInBackground();
    }


    public async Task UploadTransportsLasi(LoadSecurityRequest request, LeistungStorylineResponse transportFullInfo)
    {
        // Sets the language on the caller's own request object before it is serialized.
        request.Language = await _settingsRepository.GetLanguageCode();
        string json = JsonConvert.SerializeObject(request);
        // No order id is given to the queue here, unlike the freight document and trailer check
        // uploads.
        await Upload.InsertIntoDocumentsQueue(DocumentUploadType.TransportsLasi, json, null, transportFullInfo);

        await Upload.UploadInBackground();
    }


    public async Task UploadTransportsWasch(LoadSecurityRequest request, LeistungStorylineResponse transportFullInfo)
    {
        request.Language = await _settingsRepository.GetLanguageCode();
        string json = JsonConvert.SerializeObject(request);
        // Same path as the load security upload, differing only in the queue type.
        await Upload.InsertIntoDocumentsQueue(DocumentUploadType.TransportsWasch, json, null, transportFullInfo);

        await Upload.UploadInBackground();
    }


    public async Task UploadTransportsOptional(SeltarelOptionalDocumentsRequest request, LeistungStorylineResponse transportFullInfo)
    {
        request.Language = await _settingsRepository.GetLanguageCode();
        string json = JsonConvert.SerializeObject(request);
        // Optional documents follow the same serialize, queue and start order as the other
        // uploads.
        await Upload.InsertIntoDocumentsQueue(DocumentUploadType.TransportsOptional, json, null, transportFullInfo);

        await Upload.UploadInBackground();
    }
}
