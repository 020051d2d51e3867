/*
 * Latitude and longitude as doubles, which read 0 when unset.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class CoordsPoint
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
