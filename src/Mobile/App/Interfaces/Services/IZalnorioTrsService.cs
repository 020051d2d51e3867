using GalroVex.Shared.Models.Zalnorio;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IZalnorioTrsService
{
	/// <summary>
	/// Registers the app user in the Zalnorio database.
	/// </summary>
	Task InsertLtAppUserToZalnorioDatabase(LtAppUserRequest request);
	Task<ZalnorioTruckerIdResponse> GetZalnorioTruckerId(ZalnorioTruckerIdRequest request);
}
