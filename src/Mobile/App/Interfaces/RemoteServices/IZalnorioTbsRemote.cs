/*
 * Refit client with two methods on the same CreateActivity endpoint. The background variant also
 * sends retryNumber as a header, so a retryNumber of 2 goes out as X-Retry-Number: 2.
 */
using GalroVex.Shared.Models.Zalnorio;

using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IZalnorioTbsRemote
{
    [Post("/ZalnorioTbs/CreateActivity")]
    Task<ZalnorioActivityResponse> CreateActivity(ZalnorioActivityRequest request);
        
    [Post("/ZalnorioTbs/CreateActivity")]
    Task<ZalnorioActivityResponse> CreateActivityInBackground(ZalnorioActivityRequest request, 
        [Header("X-Retry-Number")] int retryNumber);
}
