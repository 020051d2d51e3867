/*
 * Passes app-user inserts and trucker-id lookups to a Refit client built once over the shared HTTP
 * client and its settings. The request objects go out as received, with no token or language code
 * added here.
 */
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Zalnorio;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class ZalnorioTrsService : IZalnorioTrsService
{
    private readonly IZalnorioTrsRemote _zalnorioService;

    public ZalnorioTrsService(
        IHttpClientService httpClientService)
    {
        _zalnorioService = RestService.For<IZalnorioTrsRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }

    public async Task InsertLtAppUserToZalnorioDatabase(LtAppUserRequest request)
    {
        await _zalnorioService.InsertLtAppUserToZalnorioDatabase(request);
    }

    public async Task<ZalnorioTruckerIdResponse> GetZalnorioTruckerId(ZalnorioTruckerIdRequest request)
    {
        return await _zalnorioService.GetZalnorioTruckerId(request);	
    }
}
