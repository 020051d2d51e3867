/*
 * Creates an activity through a Refit client, choosing between a direct endpoint and a background
 * endpoint by the request's retry number.
 */
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Zalnorio;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class ZalnorioTbsService : IZalnorioTbsService
{
    private readonly IZalnorioTbsRemote _zalnorioService;

    public ZalnorioTbsService(
        IHttpClientService httpClientService)
    {
        _zalnorioService = RestService.For<IZalnorioTbsRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }

    public async Task<ZalnorioActivityResponse> CreateActivity(ZalnorioActivityRequest request)
    {
        int retryNumber = request.RetryNumber;
        ZalnorioActivityResponse response = null;
        // Zero calls the direct endpoint and a positive number calls the background endpoint with
        // that count. A negative number sends nothing and returns null.
        if (retryNumber == 0)
        {
            response = await _zalnorioService.CreateActivity(request);
        }
        else if (retryNumber > 0)
        {
            response = await _zalnorioService.CreateActivityInBackground(request, retryNumber);
        }

        return response;
    }
}
