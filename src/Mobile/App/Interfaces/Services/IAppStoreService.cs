/*
 * Parameterless service call returning the app share as a string.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IAppStoreService
{
    Task<string> GetZalnorioAppShare();
}
