/*
 * Provides the country list with per-language caching, a short history of recently used countries,
 * lookups and flag icon names, backed by a Refit countries client and the settings repository.
 * GetAllCountries is the source every lookup reads from, so GetCountry, GetFlagIcon,
 * GetLastUsedCountries and SetLastUsedCountry can each trigger a remote fetch on a cache miss. A
 * fixed table rewrites nine country codes one way (CountryIsoCodeFix) and back
 * (ReverseCountryIsoCodeFix), and it also rewrites the keys of the AllCountries name map.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Data;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class CountryService : ICountryService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ILanguageService _languageService;
    private readonly ICountriesRemote _countriesRemote;
    /// <summary>
    /// Values are all lowercase and keys all uppercase, and each value appears once. Because of
    /// this, no rewritten key collides when AllCountries is built, and each value maps back to
    /// exactly one key.
    /// </summary>
    private readonly Dictionary<string, string> _countryIsoCodesFixer = new()
    {
        { "GB", "en" },
        { "CZ", "cs" },
        { "DK", "da" },
        { "EE", "et" },
        { "GR", "el" },
        { "RS", "sr" },
        { "SE", "sv" },
        { "SI", "sl" },
        { "UA", "uk" }
    };

    /// <summary>
    /// Keyed by uppercase two-letter code; AllCountries is derived from it with the rewritten keys
    /// substituted.
    /// </summary>
    private readonly Dictionary<string, string> _allCountries = new()
    {
        { "AD", "andorra" },
        { "AL", "albanien" },
        { "AM", "armenien" },
        { "AT", "oesterreich" },
        { "AZ", "aserbaidschan" },
        { "BA", "bosnien_herzegowina" },
        { "BE", "belgien" },
        { "BG", "bulgarien" },
        { "BY", "weissrussland" },
        { "CH", "schweiz" },
        { "CZ", "tschechien" },
        { "DE", "deutschland" },
        { "DK", "daenemark" },
        { "EE", "estland" },
        { "ES", "spanien" },
        { "FI", "finnland" },
        { "FR", "frankreich" },
        { "GB", "grossbritanien" },
        { "GE", "georgien" },
        { "GR", "griechenland" },
        { "HR", "kroatien" },
        { "HU", "ungarn" },
        { "IE", "irland" },
        { "IQ", "irak" },
        { "IR", "iran" },
        { "IT", "italien" },
        { "JO", "jordanien" },
        { "KG", "kirgistan" },
        { "KZ", "kasachstan" },
        { "LI", "lichtenstein" },
        { "LT", "litauen" },
        { "LU", "luxenburg" },
        { "LV", "lettland" },
        { "MA", "marokko" },
        { "MD", "moldawien" },
        { "ME", "montenegro" },
        { "MK", "mazedonien" },
        { "NL", "niederlande" },
        { "NO", "norgewen" },
        { "PL", "polen" },
        { "PT", "portugal" },
        { "RO", "rumaenien" },
        { "RS", "serbien" },
        { "RU", "russland" },
        { "SE", "schweden" },
        { "SI", "slowenien" },
        { "SK", "slowakei" },
        { "SY", "syrien" },
        { "TJ", "tadschikistan" },
        { "TM", "turkmenistan" },
        { "TN", "tunesien" },
        { "TR", "tuerkei" },
        { "UA", "ukraine" },
        { "UZ", "usbekistan" }
    };

    public CountryService(IHttpClientService httpClientService, ITranslationService translationService,
        ISettingsRepository settingsRepository, ILanguageService languageService)
    {
        _settingsRepository = settingsRepository;
        _languageService = languageService;
        _countriesRemote = RestService.For<ICountriesRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        // For example, the "GB" entry is stored under "en" and "DE" stays "DE". ToDictionary would
        // throw on a duplicate key, which the distinct table values prevent.
        AllCountries = _allCountries.ToDictionary(
            country => _countryIsoCodesFixer.ContainsKey(country.Key) ? _countryIsoCodesFixer[country.Key] : country.Key,
            country => country.Value);
    }

    public async Task SetLastUsedCountry(Country lkwCountry)
    {
        var lastUsedCountries = await GetLastUsedCountries();
        // Duplicates are detected by ISO code, while GetLastUsedCountries rebuilds the entries by
        // LKW code.
        if (lastUsedCountries.All(p => p.CountryIsoCode != lkwCountry.CountryIsoCode))
        {
            lastUsedCountries.Enqueue(lkwCountry);
            await _settingsRepository.SetLastUsedCountries(lastUsedCountries);
        }

        // Caps the history at five. With five stored, adding a sixth enqueues and saves, then
        // dequeues the oldest and saves again; only one item is removed per call.
        if (lastUsedCountries.Count > 5)
        {
            lastUsedCountries.Dequeue();
            await _settingsRepository.SetLastUsedCountries(lastUsedCountries);
        }
    }

    /// <summary>
    /// Cached per selected language. An empty or missing cached list (null for another language)
    /// counts as a miss and triggers a fetch, so an empty server result is fetched again on every call.
    /// </summary>
    public async Task<Country[]> GetAllCountries()
    {
        var currentCountries = await _settingsRepository.GetCountries(await _languageService.GetCurrentSelectedLanguage());
        if (currentCountries?.Any() == true)
        {
            return currentCountries;
        }
        
        var request = new AuthRequest
        {
            Language = await _settingsRepository.GetLanguageCode(),
            AuthToken = await _settingsRepository.GetAuthToken()
        };
        var countries = await _countriesRemote.GetCountries(request);
        await _settingsRepository.SetCountries(countries, await _languageService.GetCurrentSelectedLanguage());
        return countries;
    }

    /// <summary>
    /// Stored entries are replaced by the current full country objects, keeping the stored order
    /// of use. Entries whose LKW code is no longer in the full list are dropped.
    /// </summary>
    public async Task<Queue<Country>> GetLastUsedCountries()
    {
        // A missing stored history is treated as an empty queue rather than null.
        var result = await _settingsRepository.GetLastUsedCountries() ?? new Queue<Country>();
        var allCountries = await GetAllCountries();
        return new Queue<Country>(result.Select(y => allCountries.FirstOrDefault(x => x.CountryLkwCode == y.CountryLkwCode)).Where(x => x != null));
    }

    public string ReverseCountryIsoCodeFix(string countryCode)
    {
        if (_countryIsoCodesFixer.ContainsValue(countryCode))
        {
            // Because the table's values are distinct, at most one key matches; for example "sv"
            // returns "SE". A code that is not among the values, such as "DE", is returned as
            // given.
            countryCode = _countryIsoCodesFixer.FirstOrDefault(p => p.Value == countryCode).Key;
        }

        return countryCode;
    }

    public async Task<Country> GetCountry(string countryCode)
    {
        // Return null if no country was found.
        var countries = await GetAllCountries();
        if (countries == null)
            return null;

        // Return null if no country was found.
        if (!countries.Any())
            return null;

        // Find country by LKW code.
        var country = countries.FirstOrDefault(p => p.CountryLkwCode.ToUpper() == countryCode.ToUpper());
        // Both sides go through ToUpper, so matching ignores case; an LKW code match wins over an
        // ISO code match.
        if (country != null)
            return country;

        // Find country by country code.
        country = countries.FirstOrDefault(p => p.CountryIsoCode.ToUpper() == countryCode.ToUpper());
        return country;
    }

    public Country[] SearchCountries(string criteria, Country[] countries)
    {
        // A country matches when its native name contains the criteria, ignoring case, or its ISO
        // code equals the criteria, ignoring case. For "de", the country with ISO code "DE"
        // matches, and so does any country whose native name contains "de".
        return countries.Where(x => x.NativeName.ToLowerInvariant().Contains(criteria.ToLowerInvariant()) ||
                                    x.CountryIsoCode.Equals(criteria, StringComparison.OrdinalIgnoreCase)).ToArray();
    }
    
    public string CountryIsoCodeFix(string countryCode)
    {
        // Null yields an empty string. Otherwise the code is looked up in the fixed table with
        // itself as the fallback, so "GB" becomes "en" and "DE" stays "DE".
        return countryCode != null ? _countryIsoCodesFixer.GetValueWithDefault(countryCode, countryCode) : "";
    }

    public async Task<string> GetFlagIcon(string countryCode, bool rectangular = false)
    {
        // Returning early on blank input also keeps GetCountry from calling ToUpper on a null
        // code.
        if (string.IsNullOrWhiteSpace(countryCode))
            return string.Empty;

        var country = await GetCountry(countryCode);

        if (country != null)
        {
            // Rectangular flags use a prefixed and suffixed name: a FlagIconName of "at" gives
            // "rectat1".
            return rectangular ? "rect" + country.FlagIconName + "1" : country.FlagIconName;
        }

        return string.Empty;
    }

    /// <summary>
    /// Country names keyed by the rewritten codes, built once in the constructor and not modified
    /// by this class afterwards.
    /// </summary>
    public Dictionary<string, string> AllCountries { get; }
}
