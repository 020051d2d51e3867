/*
 * Refit client that pushes a GpsRequest and gets a bool back, and that reads the guest telematics
 * status, which may be null.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Gps;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IGpsPushRemote
{
    [Post("/Gps/PushGpsPosition")]
    Task<bool> PushGpsPosition(GpsRequest request);

    [Post("/Gps/GetGuestSendTelematicsStatus")]
    Task<bool?> GetGuestSendTelematicsStatus(AuthRequest request);
}
