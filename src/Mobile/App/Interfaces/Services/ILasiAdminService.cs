/*
 * Declares fetching file details for an array of string ids and one file by Guid.
 */
using GalroVex.Shared.Models.LasiAdmin;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ILasiAdminService
{
    Task<LasiAdminFileDetailsResponse[]> GetLasiFilesByLanguageCode(string[] ids);
    Task<LasiAdminFileResponse> GetLasiFile(Guid id);
}
