/*
 * Refit client that POSTs an AuthRequest and receives the country list as an array.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Data;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ICountriesRemote
{
    [Post("/Data/GetCountries")]
    Task<Country[]> GetCountries(AuthRequest request);
}
