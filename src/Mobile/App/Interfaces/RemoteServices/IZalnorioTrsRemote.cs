/*
 * Refit client that inserts an app user through InsertLtAppUserToZalnorioDatabase, reading no body
 * back, and requests the trucker id as a ZalnorioTruckerIdResponse.
 */
using GalroVex.Shared.Models.Zalnorio;

using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IZalnorioTrsRemote
{
    [Post("/ZalnorioTrs/InsertLtAppUserToZalnorioDatabase")]
    Task InsertLtAppUserToZalnorioDatabase(LtAppUserRequest request);

    [Post("/ZalnorioTrs/GetZalnorioTruckerId")]
    Task<ZalnorioTruckerIdResponse> GetZalnorioTruckerId(ZalnorioTruckerIdRequest request);
}
