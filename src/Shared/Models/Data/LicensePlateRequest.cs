using GalroVex.Shared.Models.Data;

namespace GalroVex.Shared.Models.Data
{
    public class LicensePlateRequest : AuthRequest
    {
        /// <summary>
        /// Plate spelled as the server field expects it.
        /// </summary>
        public string LicencePlate { get; set; }
    }
}
