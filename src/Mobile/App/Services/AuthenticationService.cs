/*
 * Handles user login, logout, guest sessions, user search and a support-tool call against a remote
 * authentication API built with Refit. Session state lives in the settings repository: Login and
 * GuestLogin store tokens there, IsLogedIn reads the auth token, and Logout clears it along with
 * the guest data, user, plate number, transports filter and support flag. Requests other than the
 * guest login carry the stored language code, and logout, user search and the support call also
 * carry the stored auth token. Logout also resets App.Impersonate and drops the transports cached
 * by the overview service.
 */
using Refit;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Models;
using GalroVex.Shared.Transports.Guest;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Transports;
using static GalroVex.Mobile.App.App;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces;


namespace GalroVex.Mobile.App.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IAuthenticationRemote _authenticationRemote;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ITransportsOverviewService _transportsOverviewService;

        public AuthenticationService(ISettingsRepository settingsRepository, ITransportsOverviewService transportsOverviewService, IHttpClientService httpClientService)
        {
            _authenticationRemote = RestService.For<IAuthenticationRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
            _settingsRepository = settingsRepository;
            _transportsOverviewService = transportsOverviewService;
        }

        /// <summary>
        /// An empty or missing token in the response counts as failure. The support flag from the
        /// response is reported either way, and the token, user and rights are stored or copied
        /// only on success.
        /// </summary>
        public async Task<LoginResult> Login(string username, string password)
        {
            var loginResult = new LoginResult();

            var request = new LoginRequest
            {
                Username = username,
                Password = password,
                Language = await _settingsRepository.GetLanguageCode()
            };

            LoginResponse loginResponse = await _authenticationRemote.Login(request);

            // Nothing is stored or cleared on failure, so any token already in settings stays as
            // it was.
            if(string.IsNullOrEmpty(loginResponse.AuthToken))
            {
                loginResult.IsLoginSuccessful = false;
                loginResult.IsSupportUser = loginResponse.Support;
                return loginResult;
            }

            await _settingsRepository.SetAuthToken(loginResponse.AuthToken);
            await _settingsRepository.SetUser(loginResponse.User);

            loginResult.IsLoginSuccessful = true;
            loginResult.UserRights = loginResponse.User.Rights;
            loginResult.IsSupportUser = loginResponse.Support;

            return loginResult;
        }

        public async Task<bool> Logout()
        {
            // An empty stored token means there is no session to end, so the method returns true
            // without calling the server.
            var token = await _settingsRepository.GetAuthToken();

            if(string.IsNullOrEmpty(token))
                return true;

            // The request is built before the next steps clear the stored token, because it needs
            // that token.
            var request = new AuthRequest
            {
                Language = await _settingsRepository.GetLanguageCode(),
                AuthToken = token,
            };

            await _settingsRepository.SetAuthToken(string.Empty);
            await _settingsRepository.SetGuestSessionAuthToken(string.Empty);
            await _settingsRepository.SetGuestSessionHash(string.Empty);
            await _settingsRepository.SetUser(null);
            await _settingsRepository.SetPlateNumber(string.Empty);
            // The filter is reset to a new default instance rather than to null.
            await _settingsRepository.SetTransportsFilter(new LeistungenFilter());

            App.Impersonate = false;
            await _settingsRepository.SetIsSupportUser(false);
            _transportsOverviewService.InvalidateTransportsMemory();

            // The session is ended on the server last, so a refused call (a session it has already
            // ended) leaves nothing stored.
            await _authenticationRemote.Logout(request);

            // The result of the server call is not read, so the method returns true whenever that
            // call completes without throwing.
            Firebase.LogEvent("WGS_logout");

            return true;
        }

        /// <summary>
        /// Only the regular auth token counts here; a stored guest session token does not make this
        /// true.
        /// </summary>
        public async Task<bool> IsLogedIn()
        {
            return !string.IsNullOrEmpty(await _settingsRepository.GetAuthToken());
        }

        public async Task<User[]> FindUsers(string searchText)
        {
            var request = new UsersRequest
            {
                Language = await _settingsRepository.GetLanguageCode(),
                AuthToken = await _settingsRepository.GetAuthToken(),
                SearchText = searchText,
                MaxSize = 50
            };

            // MaxSize above caps the search at 50 users per request.
            return await _authenticationRemote.FindUsers(request);
        }

        /// <summary>
        /// The returned flag may be null. Only a true result adds the SUPPORTTOOL_LT_CN_WRITE right
        /// to the passed user. That user is stored in settings in every case, so false or null
        /// still saves it with its rights unchanged.
        /// </summary>
        public async Task SupportTool(long userId, UserRights userRights, Shared.Models.Authentication.User user)
        {
            var request = new SupportRequest
            {
                Language = await _settingsRepository.GetLanguageCode(),
                AuthToken = await _settingsRepository.GetAuthToken(),
                UserId = userId
            };

            var actionResult = await _authenticationRemote.SupportTool(request);

            if (actionResult != null && (bool)actionResult)
            {
                user.Rights |= UserRights.SUPPORTTOOL_LT_CN_WRITE;
            }

            await _settingsRepository.SetUser(user);
        }
        
        /// <summary>
        /// A stored guest session is reused only if it has a token and its saved hash equals the
        /// current App.Hash. For example, a stored hash "A" and a current hash "B" lead to a new
        /// guest login request.
        /// </summary>
        public async Task<LoginResult> GuestLogin()
        {
            var guestLoginResult = new LoginResult();

            var guestSessionAuthToken = await _settingsRepository.GetGuestSessionAuthToken();
            var guestSessionHash = await _settingsRepository.GetGuestSessionHash();

            if (!string.IsNullOrEmpty(guestSessionAuthToken) && guestSessionHash == App.Hash)
            {
                guestLoginResult.IsLoginSuccessful = true;
                return guestLoginResult;
            }

            var guestLoginRequest = new GuestLoginRequest
            {
                Hash = App.Hash,
                LandingPageUrl = App.HashLinkLandingPageUrl
            };

            GuestLoginResponse response = await _authenticationRemote.GuestLogin(guestLoginRequest);

            // Success needs both a token and the Keycloak flag; if either is missing, nothing is
            // stored.
            if (string.IsNullOrEmpty(response.AuthToken) || !response.Keycloak)
            {
                guestLoginResult.IsLoginSuccessful = false;
                return guestLoginResult;
            }

            await _settingsRepository.SetGuestSessionAuthToken(response.AuthToken);
            // The hash is saved next to the token so a later call can tell whether the stored
            // session matches the current App.Hash.
            await _settingsRepository.SetGuestSessionHash(App.Hash);

            guestLoginResult.IsLoginSuccessful = true;

            return guestLoginResult;
        }
    }
}
