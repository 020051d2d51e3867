/*
 * Request for points of interest around a latitude and longitude, with a radius that may be null.
 */
namespace GalroVex.Shared.Models.Pois
{
    public class PoisRequest : BaseRequest
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int? Radius { get; set; }
    }
}
