/*
 * Four truck parking categories; NEW is the zero default.
 */
namespace GalroVex.Shared.Models.Pois;

public enum TruckParkings
{
    NEW,
    STANDARD,
    SECURITY,
    HOTSPOT
}
