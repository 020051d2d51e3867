/*
 * Asks the remote GPS push service whether telematics are being sent in a guest session. The
 * request carries the guest-session token instead of the regular auth token, plus the stored
 * language code. The nullable result is returned unchanged from the Refit proxy, so null reaches
 * the caller as is.
 */
using System;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using Refit;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.Services;

public class GpsPushService : IGpsPushService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly IGpsPushRemote _gpsPushRemote;
    public GpsPushService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
    {
        _settingsRepository = settingsRepository;
        _gpsPushRemote = RestService
            .For<IGpsPushRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }

    public async Task<bool?> GetGuestSendTelematicsStatus()
    {
        var authRequest = new AuthRequest()
        {
            AuthToken = await _settingsRepository.GetGuestSessionAuthToken(),
            Language = await _settingsRepository.GetLanguageCode()
        };

        return await _gpsPushRemote.GetGuestSendTelematicsStatus(authRequest);
    }
}
