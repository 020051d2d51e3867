/*
 * Terminal milestones by mode: Train or Ferry; Train is the zero default.
 */
namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
    public enum TerminalMilestoneType
    {
        Train,
        Ferry
    }
}
