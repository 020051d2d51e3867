/*
 * Six milestone kinds in camelCase; terminalArrival is the zero default.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum FirebaseMilestoneType
{
    terminalArrival,
    terminalDeparture,
    loadingPoint,
    unloadingPoint,
    depot,
    checkpoint
}
