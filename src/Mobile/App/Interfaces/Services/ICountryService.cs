/*
 * Declares country helpers. ISO code conversion in both directions and search over a passed-in
 * array are synchronous. Flag icon lookup, the last-used country queue and country fetches are
 * async.
 */
using GalroVex.Shared.Models.Data;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ICountryService
{
    string ReverseCountryIsoCodeFix(string countryCode);
    string CountryIsoCodeFix(string countryCode);
    Task<string> GetFlagIcon(string countryCode, bool rectangular = false);
    Task<Queue<Country>> GetLastUsedCountries();
    Task SetLastUsedCountry(Country lastUsedCountry);
    Task<Country[]> GetAllCountries();
    Task<Country> GetCountry(string countryCode);
    Country[] SearchCountries(string criteria, Country[] countries);
}
