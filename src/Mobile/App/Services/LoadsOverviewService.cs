/*
 * Handles the partner lookup and the retrieval of the terms page content. Partner requests go
 * through a Refit client built on the shared HTTP client and carry the stored auth token and
 * language code. The terms page uses a separate client whose base address depends on the currently
 * selected language, and that client is rebuilt on every call. A reset method clears the stored
 * partner so that loads data can start fresh.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Loads;
using GalroVex.Shared.Models.Loads.Details;
namespace GalroVex.Mobile.App.Services;

public class LoadsOverviewService : ILoadsOverviewService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ILanguageService _languageService;
    private readonly ILoadsOverviewRemote _loadsOverviewRemote;
    /// <summary>
    /// This field is not readonly because GetAgbPageContent replaces it on each call with a client
    /// for the language-specific base address.
    /// </summary>
    private ILoadTermsRemote _loadTermsRemote;

    public LoadsOverviewService(IHttpClientService httpClientService, ISettingsRepository settingsRepository, ILanguageService languageService)
    {
        _settingsRepository = settingsRepository;
        _languageService = languageService;
        _loadsOverviewRemote = Refit.RestService.For<ILoadsOverviewRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        _languageService = languageService;
    }

    public async Task<Partner[]> GetPartners()
    {
        var request = new AuthRequest
        {
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode()
        };

        return await _loadsOverviewRemote.GetPartners(request);
    }

    public async Task<string> GetAgbPageContent()
    {
        var urlHelper = new Helpers.LoadTermsUrls();
        var languageCode = await _languageService.GetCurrentSelectedLanguage();
        // This client is built from a URL alone, so it does not use the shared HttpClient or the
        // Refit settings passed to the constructor.
        _loadTermsRemote = Refit.RestService.For<ILoadTermsRemote>(urlHelper.GetTermsPageUrl(languageCode));

        // The terms page is requested with form-encoded credentials posted as the request body.
        var formData = new FormUrlEncodedContent(
            new List<KeyValuePair<string, string>>
            {
                new("username", "<username>"),
                new("password", "<password>")
            }
        );
        return await _loadTermsRemote.GetAgb(formData);
    }

    public async Task InvalidateLoadsMemory() {
        // Passing null for both partner values clears the stored partner selection.
        await _settingsRepository.SetPartner(null, null);
    }
}
