/*
 * Two transport-detail endpoints: submitting a milestone action or milestone meta.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum TransportDetailEndpoint
    {
        SubmitMilestoneAction,
        SubmitMilestoneMeta
    }
}
