/*
 * Refit client for trucking orders: Search posts to SearchWithUser and GetTruckingDetails posts to
 * SearchDetails, and each returns an array.
 */
using GalroVex.Shared.Models.Search;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ITruckingOverviewRemote
{
    [Post("/TruckingOrders/SearchDetails")]
    Task<TruckingOrderDetailsResponse[]> GetTruckingDetails(TruckingOrderDetailsRequest request);
    [Post("/TruckingOrders/SearchWithUser")]
    Task<TruckingOrderResponse[]> Search(TruckingOrderRequest request);
}
