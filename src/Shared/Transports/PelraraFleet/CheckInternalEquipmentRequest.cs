/*
 * Authenticated request carrying one vehicle license plate to check.
 */
using GalroVex.Shared.Models;

namespace GalroVex.Shared.Transports.PelraraFleet
{
    public class CheckInternalEquipmentRequest : AuthRequest
    {
        public string LicensePlate { get; set; }
    }
}
