/*
 * Sends a help and support request to the remote endpoint after adding the current auth token and
 * language code from settings.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.HelpSupport;
using Refit;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.Services
{
    public class HelpSupportService : IHelpSupportService
    {
        private readonly IHelpSupportRemote _helpSupport;
        private readonly ISettingsRepository _settingsRepository;

        public HelpSupportService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
        {
            _settingsRepository = settingsRepository;
            _helpSupport = RestService
                .For<IHelpSupportRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        }

        public async Task SubmitHelpSupportRequest(HelpSupportRequest request)
        {
            // The caller's object is changed in place, so any AuthToken or Language it already
            // held is overwritten before sending, and the caller sees the new values afterwards.
            request.AuthToken = await _settingsRepository.GetAuthToken();
            request.Language = await _settingsRepository.GetLanguageCode();
            await _helpSupport.SubmitHelpSupportRequest(request);
        }
    }
}
