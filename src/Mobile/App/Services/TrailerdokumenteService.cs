/*
 * Fetches trailer document lists for a licence plate and single document files by ID. Both methods
 * pick the auth token by session type: guest sessions use the guest session token and other
 * sessions the regular token. The token is sent together with the stored language code through a
 * Refit client built on the shared HTTP client.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Transports;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class TrailerdokumenteService : ITrailerdokumenteService
{
	private readonly ISettingsRepository _settingsRepository;
	private readonly ITrailerdokumenteRemote _trailerdokumenteRemote;
	public TrailerdokumenteService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
	{
		_settingsRepository = settingsRepository;
		_trailerdokumenteRemote = RestService.For<ITrailerdokumenteRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
	}

	public async Task<TrailerDokumentInfoResponse[]> GetTrailerDokumenteInfos(string trailerLicencePlate)
	{
        string authToken;
        // The same token choice is repeated in GetTrailerDokumentFile, so any change to the token
        // rules must be made in both places.
        if(App.IsGuestLoginSession == true)
        {
		    authToken = await _settingsRepository.GetGuestSessionAuthToken();
        }
        else
        {
            authToken = await _settingsRepository.GetAuthToken();
        }

        var request = new TrailerDokumentInfoRequest
		{
			TrailerLicencePlate = trailerLicencePlate,
			Language = await _settingsRepository.GetLanguageCode(),
            AuthToken = authToken
        };
		// The array from the remote is returned unchanged, and exceptions from the Refit call
		// reach the caller.
		return await _trailerdokumenteRemote.GetTrailerDokumenteInfos(request);
	}

	public async Task<TrailerDokumentFileResponse> GetTrailerDokumentFile(long documentId)
	{

        string authToken;
        if(App.IsGuestLoginSession == true)
        {
		    authToken = await _settingsRepository.GetGuestSessionAuthToken();
        }
        else
        {
            authToken = await _settingsRepository.GetAuthToken();
        }

        // The document is identified only by its numeric ID; the licence plate is not sent with
        // this request.
        var request = new TrailerDokumentFileRequest
		{
			DocumentId = documentId,
			Language = await _settingsRepository.GetLanguageCode(),
            AuthToken = authToken
        };
		return await _trailerdokumenteRemote.GetTrailerDokumentFile(request);
	}
}
