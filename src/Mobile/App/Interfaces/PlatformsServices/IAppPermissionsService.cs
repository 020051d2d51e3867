/*
 * Opens the app settings through platform code and returns a bool.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IAppPermissionsService
{
    bool OpenAppSettings();
}
