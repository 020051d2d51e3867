/*
 * Names the two POI tabs, map view and list view, as enum values.
 */
namespace GalroVex.Mobile.App.PageModels.Pois
{
    public enum PoisTabs
    {
        MapView,
        ListView
    }
}
