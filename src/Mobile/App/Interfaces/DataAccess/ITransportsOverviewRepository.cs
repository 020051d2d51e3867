/*
 * Holds the transports, mandatory actions and NamServices arrays together with a read-only
 * IsPopulated flag, a PopulatedAt timestamp and a settable mandatory-actions flag.
 */
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Interfaces.DataAccess;

public interface ITransportsOverviewRepository
{
    Leistungen[] TransportsOverview { get; set; }
    MandatoryActionsResponse[] MandatoryActionsOverview { get; set; }
    NamServiceResponse[] NamServicesOverview { get; set; }
    bool IsPopulated { get; }
    DateTimeOffset? PopulatedAt { get; set; }
    bool IsPopulatedMandatoryActions { get; set; }
}
