/*
 * Asks the server, through a Refit client, whether a license plate belongs to internal equipment,
 * sending the stored auth token and language code along with the plate.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Transports.PelraraFleet;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class PelraraFleetService : IPelraraFleetService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly IPelraraFleetRemote _pelraraFleetRemote;

    public PelraraFleetService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
    {
        _settingsRepository = settingsRepository;
        _pelraraFleetRemote = RestService.For<IPelraraFleetRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }
    public async Task<bool> CheckInternalEquipmentByLicensePlate(string licensePlate)
    {
        var request = new CheckInternalEquipmentRequest()
        {
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode(),
            LicensePlate = licensePlate,
        };
        // The plate is sent exactly as passed in, with no trimming or case change, and the
        // server's boolean answer is returned unchanged.
        return await _pelraraFleetRemote.CheckInternalEquipmentByLicensePlate(request);
    }
}
