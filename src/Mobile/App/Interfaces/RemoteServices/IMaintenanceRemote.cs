/*
 * Refit client whose GetMaintenanceStatus posts to /Maintenance/GetState and returns the
 * MaintenanceResponse type that the settings repository stores.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Maintenance;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IMaintenanceRemote
{
    [Post("/Maintenance/GetState")]
    Task<MaintenanceResponse> GetMaintenanceStatus(BaseRequest request);
}
