/*
 * Platform location manager: enable, disable and request always-on authorization.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface ILocationManagerService
{
    public void Enable();
    public void Disable();
    public void RequestAlwaysAuthorization();
}
