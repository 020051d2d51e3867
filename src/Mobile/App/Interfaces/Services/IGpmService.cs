/*
 * Declares GPM operations: document upload with progress, success and failure callbacks, reads and
 * writes of user documents and details, and the password and email change calls. The callbacks are
 * settable Action properties, so a caller assigns them to observe uploads.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IGpmService
{
    Action<object, EventArgsDocumentUpload> ProgressChagedGpmDocuments { get; set; }
    Action<object, EventArgsDocumentUpload> UploadSuccededGpmDocuments { get; set; }
    /// <summary>
    /// Unlike the progress and success callbacks, the failure callback also receives the Exception.
    /// </summary>
    Action<object, EventArgsDocumentUpload, Exception> UploadFailedGpmDocuments { get; set; }
    Task UploadDataGpmDocuments(string json, string url, DocumentUpload documentUpload);
    Task<GpmUserDocumentsResponse> GetGpmUserDocuments();
    Task PostGpmDocument(GpmUserDocumentsPostRequest request);
    Task<GpmUserDetailsResponse> GetGpmUserDetails();
    Task PutGpmUserDetails(GpmPersonPut person);
    Task ChangePassword(string password, string newPassword);
    Task ChangeEmail(string password, string newEmail);
    Task ChangeEmailResend();
    Task<GpmChangeEmailGetNewEmailResponse> ChangeEmailGetNewEmail();
    Task<GpmChangeEmailSuccessResponse> ChangeEmailSuccess(string hash);
}
