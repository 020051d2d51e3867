/*
 * Sends a star rating and comment to the feedback endpoint through a Refit client. Device model,
 * platform and OS version come from MAUI's DeviceInfo, and the auth token, language code and
 * partner number come from the settings repository.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Form;
using Microsoft.Maui.Devices;
using Refit;
namespace GalroVex.Mobile.App.Services;

public class FeedbackService : IFeedbackService
{
    private readonly ISettingsRepository _settingsRepository;
    private IFeedbackRemote _feedbackRemote;

    public FeedbackService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
    {
        _settingsRepository = settingsRepository;
        _feedbackRemote = RestService.For<IFeedbackRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }
    public async Task SendFeedbackListener(int rate, string comment)
    {
        var deviceModel = DeviceInfo.Model;
        var deviceVersion = DeviceInfo.VersionString;

        // The int rate is cast directly to Stars, so callers must pass the numeric value of the
        // intended Stars member. A partner number must be stored, because reading Value on an
        // empty nullable throws InvalidOperationException while the request is being built, before
        // anything is sent.
        await _feedbackRemote.SendFeedback(new FeedbackRequest
                                               {
                                                   AuthToken = await _settingsRepository.GetAuthToken(),
                                                   Comment = comment,
                                                   DeviceId = "",
                                                   DeviceType = deviceModel,
                                                   Language = await _settingsRepository.GetLanguageCode(),
                                                   OperatingSystem = DeviceInfo.Platform.ToString(),
                                                   OsVersion = deviceVersion,
                                                   Score = (Stars)rate,
                                                   PartnerNumber = (await _settingsRepository.GetPartnerNumber()).Value
                                               });
    }
}
