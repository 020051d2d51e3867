/*
 * Refit client for Gpm user documents, user details, password and email changes. Every call is a
 * POST, including PostGpmDocument and PutGpmUserDetails. The calls typed as a plain Task read no
 * body, and by Refit default they throw ApiException on an error status.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Gpm;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IGpmRemote
{
    [Post("/Gpm/GetGpmUserDocuments")]
    Task<GpmUserDocumentsResponse> GetGpmUserDocuments(GpmUserDocumentsGetRequest request);

    [Post("/Gpm/PostGpmDocument")]
    Task PostGpmDocument(GpmUserDocumentsPostRequest request);

    [Post("/Gpm/GetGpmUserDetails")]
    Task<GpmUserDetailsResponse> GetGpmUserDetails(GpmUserDetailsGetRequest request);

    [Post("/Gpm/PutGpmUserDetails")]
    Task PutGpmUserDetails(GpmUserDetailsPutRequest request);

    [Post("/Gpm/ChangePassword")]
    Task ChangePassword(GpmChangePasswordRequest request);

    /// <summary>
    /// The email change spans several endpoints: ChangeEmail takes its own request, Resend and
    /// GetNewEmail need only an AuthRequest, and ChangeEmailSuccess returns its own response.
    /// </summary>
    [Post("/Gpm/ChangeEmail")]
    Task ChangeEmail(GpmChangeEmailRequest request);

    [Post("/Gpm/ChangeEmailResend")]
    Task ChangeEmailResend(AuthRequest request);

    [Post("/Gpm/ChangeEmailGetNewEmail")]
    Task<GpmChangeEmailGetNewEmailResponse> ChangeEmailGetNewEmail(AuthRequest request);

    [Post("/Gpm/ChangeEmailSuccess")]
    Task<GpmChangeEmailSuccessResponse> ChangeEmailSuccess(GpmChangeEmailSuccessRequest request);
}
