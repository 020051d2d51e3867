/*
 * Optional package quantity and unit of a cargo in a search result.
 */
namespace GalroVex.Shared.Models.Search.Details
{
    public class CargoOverview
    {
        public decimal? PackageQuantity { get; set; }
        public string PackageUnit { get; set; }
    }
}
