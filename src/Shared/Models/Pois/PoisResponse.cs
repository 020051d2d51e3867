/*
 * Response with a radius, a clustering radius and the points of interest.
 */
namespace GalroVex.Shared.Models.Pois
{
    public class PoisResponse
    {
        public int Radius { get; set; }
        public int PoisClusteringRadius { get; set; }
        public PointOfInterest[] Pois { get; set; }
    }
}
