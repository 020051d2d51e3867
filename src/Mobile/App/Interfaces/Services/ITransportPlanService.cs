/*
 * Declares fetching terminal milestones for one transport id and one milestone id.
 */
using GalroVex.Shared.Models.TransportPlan;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ITransportPlanService
{
    Task<TerminalMilestoneResponse> GetTerminalMilestones(string transportId, string transportMilestoneId);
}
