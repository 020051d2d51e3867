/*
 * Declares one initial search that returns an array of TruckingOrderResponse items.
 */
using GalroVex.Shared.Models.Search;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ITruckingOverviewService
{
    Task<TruckingOrderResponse[]> SearchInitial();
}
