/*
 * Pair of coordinates for the load point and the unload point.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class Coordinates
    {
        public CoordsPoint LoadPoint { get; set; }
        public CoordsPoint UnLoadPoint { get; set; }
    }
}
