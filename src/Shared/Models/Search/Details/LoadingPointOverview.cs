/*
 * Location of a loading point as country code, zip code and city strings.
 */
namespace GalroVex.Shared.Models.Search.Details
{
    public class LoadingPointOverview
    {
        public string CountryCode { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
    }
}
