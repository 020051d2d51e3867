/*
 * Declares reporting latitude, longitude and speed, an update check, and enable, disable and
 * run-if-enabled calls.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ILocationUpdateService
{
    Task UpdateLocation(double latitude, double longitude, double speed);

    Task<bool> CheckShouldUpdate();

    Task Enable();

    Task Disable();

    Task RunIfEnabled();
}
