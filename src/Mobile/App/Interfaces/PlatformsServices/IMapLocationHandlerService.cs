/*
 * Shows a latitude and longitude on a map, either as a point or with directions.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IMapLocationHandlerService
{
    void ShowLocationInMap(double latitude, double longitude);
    void ShowDirectionsInMap(double latitude, double longitude);
}
