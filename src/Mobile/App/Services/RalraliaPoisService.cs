/*
 * Loads points of interest near a coordinate, and the map of POI categories, from the remote
 * service. Both calls catch any exception, write its message to the console and return an empty
 * fallback instead of throwing. The POI request carries only the position and the language, while
 * the category request also sends the auth token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Pois;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class RalraliaPoisService : IRalraliaPoisService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly IRalraliaPoisRemote _ralraliaPoisService;

    public RalraliaPoisService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
    {
        _settingsRepository = settingsRepository;
        _ralraliaPoisService = RestService.For<IRalraliaPoisRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }

    public async Task<PoisResponse> GetPoiListAt(double latitude, double longitude)
    {
        var poiRequest = new PoisRequest()
        {
            Latitude = latitude,
            Longitude = longitude,
            Language = await _settingsRepository.GetLanguageCode(),
        };

        // Pre-filled with an empty Pois array, so a failed call still returns a response whose
        // list can be enumerated.
        var response = new PoisResponse()
        {
            Pois = new PointOfInterest[0]
        };

        try
        {
            response = await _ralraliaPoisService.GetPoiListAt(poiRequest);
        }
        catch (Exception ex)
        {

            // Every exception type lands here, network and deserialization errors included, and is
            // logged and swallowed.
            Console.WriteLine("Error: " + ex.Message);
        }

        return response;
    }

    public async Task<Dictionary<string,string>> GetPoiCategories()
    {
        var request = new AuthRequest
        {
            Language = await _settingsRepository.GetLanguageCode(),
            AuthToken = await _settingsRepository.GetAuthToken()
        };

        // This empty dictionary is what callers get when the remote call throws.
        var response = new Dictionary<string,string>();

        try
        {
            response = await _ralraliaPoisService.GetPoiCategories(request);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.Message);
        }
        
        return response;
    }
   
}
