/*
 * Refit client that looks up a User by WurmId through a GetUserByWurmIdRequest.
 */
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.User;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IUserRemote
{
    [Post("/User/GetUserByWurmId")]
    Task<User> GetUserByWurmId(GetUserByWurmIdRequest request);
}
