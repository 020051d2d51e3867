/*
 * Declares fetching partners and AGB page content, plus an async InvalidateLoadsMemory call.
 */
using GalroVex.Shared.Models.Loads.Details;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ILoadsOverviewService
{
    Task<Partner[]> GetPartners();

    Task<string> GetAgbPageContent();

    Task InvalidateLoadsMemory();
}
