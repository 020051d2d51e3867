/*
 * Asynchronously checks whether the platform can open the given URI string.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IOpenAppService
{
    public Task<bool> CanOpenAsync(string stringUri);
}
