/*
 * Refit client for Seltarel transport orders: GetTransportOrder and GetFreightDocumentStatus share
 * TransportOrderRequest, while the milestone action and meta updates read no body back. The same
 * request types reappear on the Transports overview client.
 */
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Seltarel;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ISeltarelRemote
{
    [Post("/Seltarel/GetTransportOrder")]
    Task<LeistungStorylineResponse> GetTransportOrder(TransportOrderRequest request);
        
    [Post("/Seltarel/GetFreightDocumentStatus")]
    Task<FreightDocumentStatusResponse> GetFreightDocumentStatus(TransportOrderRequest request);

    [Post("/Seltarel/PostMilestoneAction")]
    Task PostMilestoneAction(ActionArtRequest request);

    [Post("/Seltarel/PutMilestoneMeta")]
    Task PutMilestoneMeta(MilestoneMetaRequest request);
}
