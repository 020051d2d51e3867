/*
 * Declares a loading time lookup by point id; the point type defaults to "BENT".
 */
using GalroVex.Shared.Models.LoadingTimes;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ILoadingTimesService
{
    Task<LoadingTimeResponse> GetLoadingTimes(string loadingPointId, string loadingPointType = "BENT");
}
