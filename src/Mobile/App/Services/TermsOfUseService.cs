/*
 * Reads and records the user's acceptance of the terms of use and fetches the legal texts. Every
 * request carries the stored language code, and the acceptance calls also carry the stored auth
 * token. All remote calls go through one Refit client built on the shared HTTP client. The privacy
 * notice link is built locally without a network call.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.TermsOfUse;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class TermsOfUseService : ITermsOfUseService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ITermsOfUseRemote _termsOfUseRemote;

    public TermsOfUseService(ISettingsRepository settingsRepository, IHttpClientService httpClientService)
    {
        _settingsRepository = settingsRepository;
        _termsOfUseRemote = RestService.For<ITermsOfUseRemote>(httpClientService.HttpClient,
            httpClientService.RefitSettings);
    }

    /// <summary>
    /// Only Accepted = true is ever sent from this service.
    /// </summary>
    public async Task AcceptTermsOfUse()
    {
        var request = new TermsOfUseStatusRequest {
            Language = await _settingsRepository.GetLanguageCode(),
            Accepted = true,
            AuthToken = await _settingsRepository.GetAuthToken()
        };

        await _termsOfUseRemote.SetTermsOfUseStatus(request);
    }

    public async Task<bool> CheckUserAcceptedTerms()
    {
        var requet = new AuthRequest
        {
            Language = await _settingsRepository.GetLanguageCode(),
            AuthToken = await _settingsRepository.GetAuthToken()
        };
        var response = await _termsOfUseRemote.GetTermsOfUseStatus(requet);
        // Only the Accepted flag of the response is passed on. Exceptions from the Refit call
        // reach the caller.
        return response.Accepted;
    }

    public async Task<TermsOfUseContentResponse> GetTermsOfUseText()
    {
        var request = new BaseRequest
        {
            Language = await _settingsRepository.GetLanguageCode()
        };

        var result = await _termsOfUseRemote.GetTermsOfUseMessage(request);
        return result;
    }
    
    public async Task<PrivacyPolicyResponse> GetPrivacyPolicyText()
    {
        var request = new BaseRequest
        {
            Language = await _settingsRepository.GetLanguageCode()
        };

        var result = await _termsOfUseRemote.GetPrivacyPolicyMessage(request);
        return result;
    }

    public async Task<string> GetDataPrivacyNoticeLink()
    {
        var languageCode = await _settingsRepository.GetLanguageCode();

        var url = "https://secure.portal.example/{language}/public/termsofuse#5";
        // The language placeholder is replaced with the stored code. For example, code "de" puts
        // "de" as the first path segment.
        return url.Replace("{language}", languageCode);
    }
}
