/*
 * Loading point that inherits country, zip and city, and adds an optional sequence and a type.
 */
namespace GalroVex.Shared.Models.Search.Details
{
    public class LoadingPointDetails : LoadingPointOverview
    {
        public long? Sequence { get; set; }
        public LoadingPointType LoadingPointType { get; set; }
    }
}
