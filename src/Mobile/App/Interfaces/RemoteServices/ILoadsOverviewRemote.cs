/*
 * Refit client returning the Partner array for an AuthRequest from /Loads/GetPartners.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Loads.Details;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ILoadsOverviewRemote
{
    [Post("/Loads/GetPartners")]
    Task<Partner[]> GetPartners(AuthRequest request);
}
