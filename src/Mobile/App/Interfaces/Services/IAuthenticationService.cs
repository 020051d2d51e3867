/*
 * Declares the authentication contract: credential and guest logins both return a LoginResult,
 * plus logout, a login check, user search and SupportTool.
 */
using GalroVex.Mobile.App.Models;
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IAuthenticationService
{
    Task<LoginResult> Login(string username, string password);
    Task<bool> Logout();
    Task<bool> IsLogedIn();
    Task<User[]> FindUsers(string searchText);
    Task SupportTool(long userId, UserRights userRights, User user);
    Task<LoginResult> GuestLogin();
}
