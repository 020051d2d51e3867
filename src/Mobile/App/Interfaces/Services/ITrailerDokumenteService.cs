/*
 * Declares listing trailer document infos by licence plate, and fetching one document file by its
 * long id.
 */
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ITrailerdokumenteService
{
    Task<TrailerDokumentInfoResponse[]> GetTrailerDokumenteInfos(string trailerLicencePlate);
    Task<TrailerDokumentFileResponse> GetTrailerDokumentFile(long documentId);
}
