/*
 * Refit client for the Transports controller, covering search, storyline, events, milestone meta,
 * freight documents, written notices and guest access, each sent as a POST with the request object
 * as its body. Several calls mirror the Seltarel client with the same request types: GetStoryline
 * matches GetTransportOrder, AddEreignis matches PostMilestoneAction, and both clients have
 * GetFreightDocumentStatus.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Transports.Guest;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ITransportsOverviewRemote
{
    [Post("/Transports/Search")]
    Task<LeistungenSearchResponse> Search(LeistungenSearchRequest request);

    [Post("/Transports/SearchMissingTimerange")]
    Task<NamServiceResponse[]> SearchMissingTimerange(AuthRequest request);

    /// <summary>
    /// SendLasiMeldung and SendWaschMeldung post the same LoadSecurityRequest type to different
    /// endpoints and read no body back.
    /// </summary>
    [Post("/Transports/SendLasiMeldung")]
    Task SendLasiMeldung(LoadSecurityRequest request);

    [Post("/Transports/SendWaschMeldung")]
    Task SendWaschMeldung(LoadSecurityRequest request);

    [Post("/Transports/SendOptionaleDokumenteMeldung")]
    Task SendOptionaleDokumenteMeldung(SeltarelOptionalDocumentsRequest request);
    
    [Post("/Transports/GetStoryline")]
    Task<LeistungStorylineResponse> GetStoryline(TransportOrderRequest request);

    [Post("/Transports/AddEreignis")]
    Task AddEreignis(ActionArtRequest request);

    /// <summary>
    /// Unlike the Seltarel client, this meta edit returns a response.
    /// </summary>
    [Post("/Transports/EditMeta")]
    Task<MilestoneMetaResponse> EditMeta(MilestoneMetaRequest request);

    [Post("/Transports/GetFreightDocumentStatus")]
    Task<FreightDocumentStatusResponse> GetFreightDocumentStatus(TransportOrderRequest request);

    /// <summary>
    /// This call returns FreightDocumentStatusResponse, the same type as GetFreightDocumentStatus,
    /// so the send itself also yields a status object.
    /// </summary>
    [Post("/Transports/SendFrachtdokumente")]
    Task<FreightDocumentStatusResponse> SendFrachtdokumente(FrachtdokumenteRequest request);

    [Post("/Transports/GetLeistungenActions")]
    Task<LeistungenActionsResponse> GetLeistungenActions(LeistungenActionsRequest request);

    [Post("/Transports/GetWrittenNotice")]
    Task<LeistungsNoticeResponse> GetWrittenNotice(LeistungsNoticeRequest request);

    [Post("/Transports/SetWrittenNoticeRead")]
    Task SetWrittenNoticeRead(LeistungsNoticeRequest request);

    /// <summary>
    /// The response type is fully qualified under Models.Transports.Guest, while
    /// GuestAccountRequest comes from the imported GalroVex.Shared.Transports.Guest namespace.
    /// </summary>
    [Post("/Transports/GetGuestLeistung")]
    Task<GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse> GetGuestLeistung(GuestAccountRequest request);
}
