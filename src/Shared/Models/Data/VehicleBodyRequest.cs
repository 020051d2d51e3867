using GalroVex.Shared.Models.Data;

namespace GalroVex.Shared.Models.Data
{
    public class VehicleBodyRequest : AuthRequest
    {
        /// <summary>
        /// Vehicle bodies are requested for one vehicle type key.
        /// </summary>
        public string VehicleType { get; set; }
    }
}
