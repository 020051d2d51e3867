/*
 * Refit client for sign-in. Refit generates the implementation, which POSTs each request object as
 * the body to its attribute path and deserializes the declared type. Logout also returns a
 * LoginResponse, guest login goes to the GuestAuthentication controller, and SupportTool may yield
 * null.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Transports.Guest;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IAuthenticationRemote
{
    [Post("/Authentication/Login")]
    Task<LoginResponse> Login(LoginRequest request);

    [Post("/Authentication/Logout")]
    Task<LoginResponse> Logout(AuthRequest request);

    [Post("/Authentication/FindUsers")]
    Task<User[]> FindUsers(UsersRequest request);

    [Post("/Authentication/SupportTool")]
    Task<bool?> SupportTool(SupportRequest request);

    [Post("/GuestAuthentication/Login")]
    Task<GuestLoginResponse> GuestLogin(GuestLoginRequest request);
}
