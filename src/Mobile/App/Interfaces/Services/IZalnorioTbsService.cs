/*
 * Declares creating one activity from a request and returning its response.
 */
using GalroVex.Shared.Models.Zalnorio;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IZalnorioTbsService
{
    Task<ZalnorioActivityResponse> CreateActivity(ZalnorioActivityRequest request);
}
