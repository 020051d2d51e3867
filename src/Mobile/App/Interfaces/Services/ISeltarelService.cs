/*
 * Declares transport storyline and freight document status reads, milestone action and meta
 * updates, and several document uploads. Most of the uploads take the transport's
 * LeistungStorylineResponse alongside their data. The json-and-url upload reports its result
 * through two settable callbacks.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ISeltarelService
{
    /// <summary>
    /// Unlike the GPM upload callbacks, the success callback here also receives the
    /// HttpResponseMessage.
    /// </summary>
    Action<object, EventArgsDocumentUpload, HttpResponseMessage> UploadSuccededTransportsDocuments { get; set; }
    Action<object, EventArgsDocumentUpload, Exception> UploadFailedTransportsDocuments { get; set; }
    Task<LeistungStorylineResponse> GetStoryline(string leistungId);
    Task<FreightDocumentStatusResponse> GetFreightDocumentStatus(string leistungId);
    /// <summary>
    /// Timestamps are passed as plain strings, so the caller sets their format.
    /// </summary>
    Task PostMilestoneAction(string leistungId, string milestoneId, string actionArt, string actionTimestap);
    Task PutMilestoneMeta(string leistungId, string milestoneId, string localDateTime);
    Task UploadTransportsDocuments(string json, string url, DocumentUpload documentUpload);
    /// <summary>
    /// Images arrive as base64 strings, one array element per image.
    /// </summary>
    Task UploadTransportsFreightDocuments(string[] base64Images, string leistungId, LeistungStorylineResponse transportFullInfo);
    /// <summary>
    /// report is typed object, so callers can pass any value for it.
    /// </summary>
    Task UploadTransportsTrailerCheck(bool damage, string remarks, object report, string leistungId, LeistungStorylineResponse transportFullInfo);
    Task UploadTransportsLasi(LoadSecurityRequest request, LeistungStorylineResponse transportFullInfo);
    Task UploadTransportsWasch(LoadSecurityRequest request, LeistungStorylineResponse transportFullInfo);
    Task UploadTransportsOptional(SeltarelOptionalDocumentsRequest request, LeistungStorylineResponse transportFullInfo);
}
