/*
 * Looks up a user by WurmId through a Refit client built over the shared HTTP client. The stored
 * auth token and language code are attached to each request.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.User;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class UserService : IUserService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly IUserRemote _userRemote;

    public UserService(
        IHttpClientService httpClientService,
        ISettingsRepository settingsRepository)
    {
        _userRemote = RestService.For<IUserRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        _settingsRepository = settingsRepository;
    }

    /// <summary>
    /// Always uses the regular auth token, never the guest-session token.
    /// </summary>
    public async Task<User> GetUserByWurmId(long wurmId)
    {
        GetUserByWurmIdRequest request = new()
        {
            WurmId = wurmId,
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode()
        };

        return await _userRemote.GetUserByWurmId(request);
    }
}
