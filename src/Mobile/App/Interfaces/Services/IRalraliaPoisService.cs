/*
 * Declares a POI lookup at a coordinate pair and fetching POI categories as a string-to-string
 * dictionary.
 */
using GalroVex.Shared.Models.Pois;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IRalraliaPoisService
{
    Task<PoisResponse> GetPoiListAt(double latitude, double longitude);
    Task<Dictionary<string, string>> GetPoiCategories();
}
