/*
 * Two synchronous checks of whether geolocation is available and enabled.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IGpsProviderService
{
    bool IsGeolocationAvailable();
    bool IsGeolocationEnabled();
}
