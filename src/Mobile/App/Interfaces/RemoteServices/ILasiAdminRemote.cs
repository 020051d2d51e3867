/*
 * Refit client for Lasi files: one call lists the file details for a language code as an array,
 * and the other fetches a single file with a LasiAdminFileRequest.
 */
using GalroVex.Shared.Models.LasiAdmin;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ILasiAdminRemote
{
    [Post("/LasiAdmin/GetLasiFilesByLanguageCode")]
    Task<LasiAdminFileDetailsResponse[]> GetLasiFilesByLanguageCode(LasiAdminFileDetailsRequest request);
        
    [Post("/LasiAdmin/GetLasiFile")]
    Task<LasiAdminFileResponse> GetLasiFile(LasiAdminFileRequest request);
}
