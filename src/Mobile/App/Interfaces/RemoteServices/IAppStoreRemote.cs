/*
 * Refit client that POSTs an AuthRequest to /AppStore/GetZalnorioAppShare and reads back an
 * AppStoreResponse.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Zalnorio;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IAppStoreRemote
{
    [Post("/AppStore/GetZalnorioAppShare")]
    Task<AppStoreResponse> GetZalnorioAppShare(AuthRequest request);
}
