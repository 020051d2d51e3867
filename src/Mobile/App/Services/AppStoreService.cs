/*
 * Fetches a share link for the app from a remote REST endpoint. The constructor builds a Refit
 * client over the shared HTTP client and its settings. The one method reads the auth token and
 * language code from the settings repository, sends them, and returns only the link field of the
 * response.
 */
using Refit;
using GalroVex.Shared.Models;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.DataAccess;


namespace GalroVex.Mobile.App.Services
{
    public class AppStoreService : IAppStoreService
    {
        private readonly ISettingsRepository _settingsRepository;
        private IAppStoreRemote _appStoreService;

        public AppStoreService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
        {
            _appStoreService = RestService.For<IAppStoreRemote>(httpClientService.HttpClient,
                httpClientService.RefitSettings);

            _settingsRepository = settingsRepository;
        }

        public async Task<string> GetZalnorioAppShare()
        {
            var request = new AuthRequest
            {
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode()
            };
            // The response is read directly, with no check for an empty link, so whatever the
            // server sends in ZalnorioAppLink is passed straight to the caller.
            var response = await _appStoreService.GetZalnorioAppShare(request);

            return response.ZalnorioAppLink;
        }
    }
}
