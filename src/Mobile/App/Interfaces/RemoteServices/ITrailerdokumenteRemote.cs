/*
 * Refit client that lists trailer document infos as an array and fetches a single file with a
 * TrailerDokumentFileRequest.
 */
using GalroVex.Shared.Models.Transports;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ITrailerdokumenteRemote
{
    [Post("/Trailerdokumente/GetTrailerDokumenteInfos")]
    Task<TrailerDokumentInfoResponse[]> GetTrailerDokumenteInfos(TrailerDokumentInfoRequest request);

    [Post("/Trailerdokumente/GetTrailerDokumentFile")]
    Task<TrailerDokumentFileResponse> GetTrailerDokumentFile(TrailerDokumentFileRequest request);
}
