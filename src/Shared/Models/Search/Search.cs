// ReSharper disable once CheckNamespace
namespace GalroVex.Shared.Models.Search
{
    /// <summary>
    /// Criteria for a search: one origin given by country, zip code and city, optionally widened to
    /// neighbouring countries, plus any number of destination country codes and a sort order.
    /// </summary>
    public class Search
    {
        public string SessionId { get; set; }
        public string CountryCodeFrom { get; set; }
        public string ZipCodeFrom { get; set; }
        public string CityFrom { get; set; }
        public bool NeighboringCountriesFrom { get; set; }
        public string[] CountryCodesTo { get; set; }
        public SearchSort Sort { get; set; }
    }
}
