/*
 * Refit client posting a LoadingTimeRequest and reading back one LoadingTimeResponse.
 */
using GalroVex.Shared.Models.LoadingTimes;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ILoadingTimesRemote
{
    [Post("/LoadingTimes/GetLoadingTimes")]
    Task<LoadingTimeResponse> GetLoadingTimes(LoadingTimeRequest request);
}
