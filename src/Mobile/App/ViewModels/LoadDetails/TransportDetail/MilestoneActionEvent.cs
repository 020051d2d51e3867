/*
 * Six milestone actions named in snake_case, so ToString() gives the lower-case text of each name.
 */
namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail
{
    public enum MilestoneActionEvent
    {
        record_arrival,
        confirm_trailer_delivery,
        confirm_loading,
        confirm_unloading,
        record_departure,
        confirm_trailer_pickup
    }
}
