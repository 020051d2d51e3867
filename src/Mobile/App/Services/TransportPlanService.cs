/*
 * Fetches terminal milestones for one transport milestone through a Refit client built once over
 * the shared HTTP client and its settings. Each request carries the stored language code and an
 * auth token. The token comes from the guest-session store when App.IsGuestLoginSession is set,
 * and from the regular login store otherwise.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.TransportPlan;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class TransportPlanService : ITransportPlanService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ITransportPlanRemote _transportPlanRemote;

    public TransportPlanService(
        IHttpClientService httpClientService,
        ISettingsRepository settingsRepository)
    {
        _transportPlanRemote = RestService.For<ITransportPlanRemote>(httpClientService.HttpClient,
            httpClientService.RefitSettings);
        _settingsRepository = settingsRepository;
    }

    public async Task<TerminalMilestoneResponse> GetTerminalMilestones(string transportId, string transportMilestoneId)
    {
        // The flag is read on every call, so a switch between guest and regular session takes
        // effect on the next request.
        var authToken = App.IsGuestLoginSession
            ? await _settingsRepository.GetGuestSessionAuthToken()
            : await _settingsRepository.GetAuthToken();
        TerminalMilestoneRequest request = new()
        {
            TransportId = transportId,
            TransportMilestoneId = transportMilestoneId,
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };

        return await _transportPlanRemote.GetTerminalMilestones(request);
    }
}
