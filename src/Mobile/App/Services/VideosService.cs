/*
 * Fetches tutorial videos, training documents and the app survey through a Refit client, sending
 * only the stored language code and no auth token. GetAppSurvey publishes the survey in
 * App.AppSurveyResponse. It marks the survey valid only when it is in its active date range and
 * its URL is not in the stored rejected list.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Videos;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class VideosService : IVideosService
{
    private readonly IVideosRemote _videosService;
    private readonly ISettingsRepository _settingsRepository;

    public VideosService(
        IHttpClientService httpClientService,
        ISettingsRepository settingsRepository)
    {
        _settingsRepository = settingsRepository;
        _videosService = RestService.For<IVideosRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }

    public async Task<VideosResponse> GetVideoTutorials()
    {
        BaseRequest request = new()
        {
            Language = await _settingsRepository.GetLanguageCode()
        };

        return await _videosService.GetVideoTutorials(request);
    }

    public async Task<TrainingDocumentsResponse> GetTrainingDocuments()
    {
        BaseRequest request = new()
        {
            Language = await _settingsRepository.GetLanguageCode()
        };
        return await _videosService.GetTrainingDocuments(request);
    }

    public async Task GetAppSurvey()
    {
        BaseRequest request = new()
        {
            Language = await _settingsRepository.GetLanguageCode()
        };

        AppSurveyResponse response = null;

        // A failed request is written to the console and not rethrown, so App.AppSurveyResponse
        // becomes null and no survey is shown.
        try
        {
            response = await _videosService.GetAppSurvey(request);
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + e.Message);
        }

        // The assignment comes before the checks, so an inactive survey is still published, with
        // IsValid left unchanged.
        App.AppSurveyResponse = response;

        if (response == null) return;

        if (!response.IsActiveDateRange) return;

        var rejectedUrlList = await _settingsRepository.GetAppSurveyRejectedUrlList();

        // An empty rejected list means no survey has been declined, so the survey is valid.
        if (rejectedUrlList.Count == 0)
        {
            App.AppSurveyResponse.IsValid = true;

            return;
        }

        // The == comparison is exact and case-sensitive; a rejected URL that differs only by a
        // trailing slash does not block the survey.
        foreach (string rejectedUrl in rejectedUrlList)
        {
            if (response.Url == rejectedUrl)
            {
                App.AppSurveyResponse.IsValid = false;

                return;
            }
        }

        App.AppSurveyResponse.IsValid = true;
    }
}
