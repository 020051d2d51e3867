/*
 * Refit client returning terminal milestones for a TerminalMilestoneRequest in one
 * TerminalMilestoneResponse.
 */
using GalroVex.Shared.Models.TransportPlan;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ITransportPlanRemote
{
    [Post("/TransportPlan/GetTerminalMilestones")]
    Task<TerminalMilestoneResponse> GetTerminalMilestones(TerminalMilestoneRequest request);
}
