/*
 * Two sides, Left and Right, for placing a dashboard cell.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum DashboardCellPosition
    {
        Left,
        Right
    }
}
