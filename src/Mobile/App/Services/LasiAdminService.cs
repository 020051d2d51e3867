/*
 * Fetches Lasi file details for a set of ids, and single Lasi files by id, from the remote admin
 * service. Both calls choose the token by session type: guest sessions send the guest-session
 * token, and other sessions send the regular auth token. Both calls also add the stored language
 * code.
 */
using System;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.LasiAdmin;
using Refit;

namespace GalroVex.Mobile.App.Services
{
    public class LasiAdminService : ILasiAdminService
    {
        private readonly ILasiAdminRemote _lasiAdminService;
        private readonly ISettingsRepository _settingsRepository;

        public LasiAdminService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
        {
            _lasiAdminService = RestService
                .For<ILasiAdminRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
            _settingsRepository = settingsRepository;
        }

        public async Task<LasiAdminFileDetailsResponse[]> GetLasiFilesByLanguageCode(string[] ids)
        {
            // App.IsGuestLoginSession is read on each call, so a change of session type affects
            // the very next request.
            var authToken = App.IsGuestLoginSession
                ? await _settingsRepository.GetGuestSessionAuthToken()
                : await _settingsRepository.GetAuthToken();
            var lasiAdminFileDetailsRequest = new LasiAdminFileDetailsRequest
            {
                LasiMerkmalIds = ids, AuthToken = authToken,
                Language = await _settingsRepository.GetLanguageCode(),
            };
            // The ids are sent unchanged as LasiMerkmalIds, and whatever the proxy returns or
            // throws reaches the caller directly.
            return await _lasiAdminService.GetLasiFilesByLanguageCode(lasiAdminFileDetailsRequest);
        }

        public async Task<LasiAdminFileResponse> GetLasiFile(Guid id)
        {
            // Same token choice as above, repeated here so this call works for both guest and
            // regular sessions.
            var authToken = App.IsGuestLoginSession
               ? await _settingsRepository.GetGuestSessionAuthToken()
               : await _settingsRepository.GetAuthToken();
            var lasiAdminFileRequest = new LasiAdminFileRequest
            {
                Id = id,
                AuthToken = authToken, 
                Language = await _settingsRepository.GetLanguageCode(),
            };
            return await _lasiAdminService.GetLasiFile(lasiAdminFileRequest);
        }
    }
}
