/*
 * Fetches loading times for one loading point from a remote endpoint. The constructor builds a
 * Refit client on the shared HTTP client and Refit settings, and each call adds the stored
 * language code to the request before sending it.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.LoadingTimes;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class LoadingTimesService : ILoadingTimesService
{
    private readonly ILoadingTimesRemote _loadingTimesRemote;
    private readonly ISettingsRepository _settingsRepository;

    public LoadingTimesService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
    {
        _loadingTimesRemote = RestService.For<ILoadingTimesRemote>(httpClientService.HttpClient,
            httpClientService.RefitSettings);
        _settingsRepository = settingsRepository;
        
    }


    /// <summary>
    /// When callers omit loadingPointType it defaults to "BENT". The response is returned as
    /// received, and any exception from the Refit call reaches the caller.
    /// </summary>
    public async Task<LoadingTimeResponse> GetLoadingTimes(string loadingPointId,
        string loadingPointType = "BENT")
    {
        var request = new LoadingTimeRequest
            { LoadingPointId = loadingPointId, LoadingPointType = loadingPointType, Language = await _settingsRepository.GetLanguageCode() };
        return await _loadingTimesRemote.GetLoadingTimes(request);
    }
}
