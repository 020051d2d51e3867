/*
 * Searches the trucking orders for the stored partner number with loading dates from yesterday to
 * two days ahead. It then normalises the country codes on each order's from and to addresses
 * through the country service. The Refit client is built once over the shared HTTP client, and
 * every search carries the stored auth token and language code.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Search;
using Refit;


namespace GalroVex.Mobile.App.Services;

public class TruckingOverviewService : ITruckingOverviewService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ITruckingOverviewRemote _truckingOverviewRemote;
    private readonly ICountryService _countryService;

    public TruckingOverviewService(
        IHttpClientService httpClientService,
        ISettingsRepository settingsRepository,
        ICountryService countryService)
    {
        _settingsRepository = settingsRepository;
        _countryService = countryService;
        _truckingOverviewRemote = RestService.For<ITruckingOverviewRemote>(httpClientService.HttpClient,
            httpClientService.RefitSettings);
    }

    public async Task<TruckingOrderResponse[]> SearchInitial()
    {
        // A missing partner number stops the search with an exception before any request is sent.
        long? partnerNumber = await _settingsRepository.GetPartnerNumber();
        if (partnerNumber == null)
        {
            throw new Exception("PartnerNumber is null");
        }

        TruckingOrderRequest request = new()
        {
            PartnerNumber = (long)partnerNumber,
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode(),
            LoadingDateFrom = DateTime.Today.AddDays(-1),
            LoadingDateTo = DateTime.Today.AddDays(2)
        };

        TruckingOrderResponse[] allLoads = await _truckingOverviewRemote.Search(request);
        allLoads = FixCountriesIsoCode(allLoads);
        return allLoads;
    }

    /// <summary>
    /// Changes the orders in place and returns the same array. Null orders and null countries are
    /// skipped, and each country is upper-cased before the lookup.
    /// </summary>
    private TruckingOrderResponse[] FixCountriesIsoCode(TruckingOrderResponse[] allLoads)
    {
        if (allLoads == null) return null;

        foreach (TruckingOrderResponse load in allLoads)
        {
            if (load?.AddressFrom?.Country != null)
            {
                load.AddressFrom.Country = _countryService.CountryIsoCodeFix(load.AddressFrom.Country.ToUpper());
            }

            if (load?.AddressTo?.Country != null)
            {
                load.AddressTo.Country = _countryService.CountryIsoCodeFix(load.AddressTo.Country.ToUpper());
            }
        }

        return allLoads;
    }
}
