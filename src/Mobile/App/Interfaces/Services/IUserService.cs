/*
 * Declares looking up one User by its long wurmId.
 */
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IUserService
{
    Task<User> GetUserByWurmId(long wurmId);
}
