/*
 * Refit client for POIs: GetPoiListAt posts a PoisRequest and gets a PoisResponse, while
 * GetPoiCategories returns a string-keyed dictionary for a BaseRequest.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Pois;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IRalraliaPoisRemote
{
    [Post("/RalraliaPois/GetPoiListAt")]
    Task<PoisResponse> GetPoiListAt(PoisRequest request);
        
    [Post("/RalraliaPois/GetPoiCategories")]
    Task<Dictionary<string, string>> GetPoiCategories(BaseRequest request);
}
