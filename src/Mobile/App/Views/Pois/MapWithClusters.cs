/*
 * Map subclass that adds no behavior beyond the base MAUI map constructor.
 */
namespace GalroVex.Mobile.App.Views.Pois;

public class MapWithClusters : Microsoft.Maui.Controls.Maps.Map
{
    public MapWithClusters() : base()
    {

    }
}
