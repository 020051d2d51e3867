/*
 * Loads and caches the transport overview in the transports overview repository. The cache holds
 * the transports in a window from 30 days back to 14 days ahead, the services missing a time
 * range, and the mandatory actions per transport. The Refresh methods call the remote API when the
 * repository reports it is not populated, and otherwise return the cached arrays.
 * RefreshTransportsOverview has to run before RefreshMandatoryActionsOverview, because the actions
 * request is built from the cached transport list. InvalidateTransportsMemory empties the cache.
 */
using System.Linq;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Transports.Guest;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class TransportsOverviewService : ITransportsOverviewService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ITransportsOverviewRemote _transportsOverviewRemote;
    private readonly ITransportsOverviewRepository _transportsOverviewRepository;

    /// <summary>
    /// Both bounds are recomputed from the clock on every read, so the window moves with time; a
    /// search run on day 100 covers days 70 to 114.
    /// </summary>
    private DateTime _fromDate => DateTime.Now.AddDays(-30);
    private DateTime _toDate => DateTime.Now.AddDays(14);

    public bool IsPopulated => _transportsOverviewRepository.IsPopulated;

    public TransportsOverviewService(
        IHttpClientService httpClientService,
        ISettingsRepository settingsRepository,
        ITransportsOverviewRepository transportsOverviewRepository)
    {
        _transportsOverviewRemote = RestService.For<ITransportsOverviewRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        _settingsRepository = settingsRepository;
        _transportsOverviewRepository = transportsOverviewRepository;
    }

    /// <summary>
    /// On a cold cache it loads transports and missing-time-range services, marks the actions stale
    /// and returns the fresh transports. On a warm cache it returns the stored array after
    /// Fleet.SetListsForTransportsPushGps has run.
    /// </summary>
    public async Task<Leistungen[]> RefreshTransportsOverview()
    {
        if (!_transportsOverviewRepository.IsPopulated)
        {
            LeistungenSearchResponse transportAuftraegeResponse = await Search();
            // The returned array is ignored here; the call fills the repository's
            // NamServicesOverview.
            await SearchMissingTimerange();

            // Actions loaded earlier belong to the previous transport list, so the next
            // RefreshMandatoryActionsOverview is made to fetch them again.
            _transportsOverviewRepository.IsPopulatedMandatoryActions = false;

            return transportAuftraegeResponse.Leistungen;
        }

        Leistungen[] allTransports = _transportsOverviewRepository.TransportsOverview;
        // Only the cached path reaches this call, because the fresh-load path returns earlier.
        await Fleet.SetListsForTransportsPushGps();
        return allTransports;
    }

    public async Task<NamServiceResponse[]> RefreshNamServicesOverview()
    {
        if (!_transportsOverviewRepository.IsPopulated)
        {
            return await SearchMissingTimerange();
        }

        return _transportsOverviewRepository.NamServicesOverview;
    }

    /// <summary>
    /// Every passed transport is marked to show its actions status. Count, icon and response are
    /// then set only on transports that have a matching actions entry; the others keep their
    /// previous values. The array is finally stored as the cached transport list, replacing
    /// whatever was cached before.
    /// </summary>
    public async Task RefreshMandatoryActionsOverview(Leistungen[] transports)
    {
        if (!_transportsOverviewRepository.IsPopulated || !_transportsOverviewRepository.IsPopulatedMandatoryActions)
        {
            // The ids come from the repository's transport list, not from the transports argument,
            // so actions are fetched for the cached list even when a different array is passed in.
            await GetLeistungenActions();
            _transportsOverviewRepository.IsPopulatedMandatoryActions = true;
        }

        Leistungen[] transportOverviews = transports;

        MandatoryActionsResponse[] mandatoryActionsOverview = _transportsOverviewRepository.MandatoryActionsOverview;

        foreach (Leistungen overview in transportOverviews)
        {
            overview.IsVisbleMandatoryActionsStatus = true;
        }

        string[] mandatoryActionsSet1 =
        {
            MandatoryActionsType.TRAILERCHECK.ToString(),
            MandatoryActionsType.LOAD_SECURITY.ToString(),
            MandatoryActionsType.ARRIVAL_DEPARTURE.ToString(),
            MandatoryActionsType.FREIGHT_DOCUMENT_OPEN.ToString(),
            MandatoryActionsType.FREIGHT_DOCUMENT_REJECTED.ToString()
        };

        string[] mandatoryActionsSet2 =
        {
            MandatoryActionsType.FREIGHT_DOCUMENT_IN_PROGRESS.ToString()
        };

        // Matching uses FirstOrDefault on LeistungsId, so if the array holds the same id twice,
        // only the first of them is updated.
        foreach (MandatoryActionsResponse mandatoryActionsResponse in mandatoryActionsOverview)
        {
            Leistungen overview = transportOverviews.FirstOrDefault(x =>
                x.LeistungsId == mandatoryActionsResponse.LeistungsId);

            if (overview != null)
            {
                // Only actions in the first set are counted, duplicates included; TRAILERCHECK,
                // LOAD_SECURITY and FREIGHT_DOCUMENT_IN_PROGRESS give a count of 2 and the icon
                // status_not_done.
                overview.NumberOfMandatoryActions =
                    mandatoryActionsResponse.MandatoryActions
                        .Where(a => mandatoryActionsSet1.Contains(a))
                        .Count();


                // With no open actions, an in-progress freight document gives status_in_progress
                // and anything else gives status_done; actions outside both sets never affect the
                // icon.
                if (overview.NumberOfMandatoryActions == 0)
                {
                    bool containsFreightDocumentInProgress = mandatoryActionsResponse.MandatoryActions
                        .Any(a => mandatoryActionsSet2.Contains(a));

                    overview.IconMandatoryActionsStatus = containsFreightDocumentInProgress
                        ? "status_in_progress"
                        : "status_done";
                }
                else
                {
                    overview.IconMandatoryActionsStatus = "status_not_done";
                }

                overview.IsVisbleNumberOfMandatoryActions = overview.NumberOfMandatoryActions > 0;
                overview.MandatoryActionsResponse = mandatoryActionsResponse;
            }
        }

        _transportsOverviewRepository.TransportsOverview = transportOverviews;
    }
    /// <summary>
    /// Uses the guest token when a guest session is active and the regular token otherwise.
    /// </summary>
    public async Task<LeistungsNoticeResponse> GetWrittenNotice(string leistungsId)
    {
        string authToken = App.IsGuestLoginSession
            ? await _settingsRepository.GetGuestSessionAuthToken()
            : await _settingsRepository.GetAuthToken();

        LeistungsNoticeRequest request = new()
        {
            LeistungsId = leistungsId,
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };

        LeistungsNoticeResponse response = await _transportsOverviewRemote.GetWrittenNotice(request);

        return response;
    }

    /// <summary>
    /// Sends the notice hash together with the transport id, with the same token choice as
    /// GetWrittenNotice.
    /// </summary>
    public async Task SetWrittenNoticeRead(string leistungsId, string noticeHash)
    {
        string authToken = App.IsGuestLoginSession
            ? await _settingsRepository.GetGuestSessionAuthToken()
            : await _settingsRepository.GetAuthToken();

        LeistungsNoticeRequest request = new()
        {
            LeistungsId = leistungsId,
            NoticeHash = noticeHash,
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };

        await _transportsOverviewRemote.SetWrittenNoticeRead(request);
    }

    /// <summary>
    /// Always uses the guest-session token, whatever the value of App.IsGuestLoginSession.
    /// </summary>
    public async Task<GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse> GetGuestLeistung()
    {
        string authToken = await _settingsRepository.GetGuestSessionAuthToken();

        GalroVex.Shared.Transports.Guest.GuestAccountRequest request = new()
        {
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };
        GuestAccountResponse response = await _transportsOverviewRemote.GetGuestLeistung(request);

        return response;
    }

    /// <summary>
    /// Uses the regular token only, and stores the response's transports in the repository before
    /// returning them.
    /// </summary>
    private async Task<LeistungenSearchResponse> Search()
    {
        string authToken = await _settingsRepository.GetAuthToken();
        LeistungenSearchRequest request = new()
        {
            VonDatum = _fromDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
            BisDatum = _toDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };
        LeistungenSearchResponse response = await _transportsOverviewRemote.Search(request);
        foreach (Leistungen leistung in response.Leistungen)
        {
            // Counts 2 and 1 give the suffix " +3"; when neither count is above zero, the suffix
            // is empty.
            leistung.AdditionalCountFormatted = leistung.VonTransportMeilenstein?.AdditionalCount > 0 ||
                                                leistung.NachTransportMeilenstein?.AdditionalCount > 0
                ? $" +{leistung.VonTransportMeilenstein?.AdditionalCount + leistung.NachTransportMeilenstein?.AdditionalCount}"
                : "";
        }
        _transportsOverviewRepository.TransportsOverview = response.Leistungen;
        return response;
    }

    /// <summary>
    /// Picks the guest or regular token as the other public calls do, and caches the result in the
    /// repository.
    /// </summary>
    private async Task<NamServiceResponse[]> SearchMissingTimerange()
    {
        string authToken = App.IsGuestLoginSession
            ? await _settingsRepository.GetGuestSessionAuthToken()
            : await _settingsRepository.GetAuthToken();

        AuthRequest request = new()
        {
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };
        NamServiceResponse[] response = await _transportsOverviewRemote.SearchMissingTimerange(request);
        _transportsOverviewRepository.NamServicesOverview = response;
        return response;
    }

    /// <summary>
    /// Requests actions only for cached transports that are not future transports. If none remain,
    /// an empty result is stored instead of calling the remote, so the cache still ends up as a
    /// non-null array.
    /// </summary>
    private async Task<LeistungenActionsResponse> GetLeistungenActions()
    {
        string authToken = await _settingsRepository.GetAuthToken();
        LeistungenActionsRequest request = new()
        {
            LeistungsIds = _transportsOverviewRepository.TransportsOverview.Where(x => !x.IsFutureTransport)
                .Select(x => x.LeistungsId).ToArray(),
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };
        LeistungenActionsResponse response;

        if (request.LeistungsIds.Any())
        {
            response = await _transportsOverviewRemote.GetLeistungenActions(request);
        }
        else
        {
            response = new LeistungenActionsResponse()
            {
                MandatoryActionsResponses = Enumerable.Empty<MandatoryActionsResponse>().ToArray()
            };
        }

        _transportsOverviewRepository.MandatoryActionsOverview = response.MandatoryActionsResponses;
        return response;
    }

    /// <summary>
    /// Clears the cached arrays and the population time, and resets the actions flag; the reset
    /// forces the next RefreshMandatoryActionsOverview to fetch again.
    /// </summary>
    public void InvalidateTransportsMemory()
    {
        _transportsOverviewRepository.TransportsOverview = null;
        _transportsOverviewRepository.NamServicesOverview = null;
        _transportsOverviewRepository.MandatoryActionsOverview = null;
        _transportsOverviewRepository.PopulatedAt = null;
        _transportsOverviewRepository.IsPopulatedMandatoryActions = false;
    }
}
