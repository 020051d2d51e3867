/*
 * Opens the device location settings screen through platform code.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface ILocationSettingsService
{
    void OpenDeviceLocationSettings();
}
