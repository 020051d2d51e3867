/*
 * Reply carrying a single ZalnorioTruckerId string.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioTruckerIdResponse
    {
        public string ZalnorioTruckerId { get; set; }
    }
}
