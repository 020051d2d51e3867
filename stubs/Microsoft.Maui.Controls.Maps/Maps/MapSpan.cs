// Stand-in for the Microsoft.Maui.Maps library: a map region (centre and extent in degrees) and a
// distance; FromCenterAndRadius and Radius convert between kilometres and degrees on a spherical earth.
namespace Microsoft.Maui.Maps;

public class MapSpan
{
    // Kilometres per degree of latitude (mean earth radius 6371 km).
    private const double KilometersPerDegree = 2 * Math.PI * 6371.0 / 360.0;

    public MapSpan(Location center, double latitudeDegrees, double longitudeDegrees)
    {
        Center = center ?? throw new ArgumentNullException(nameof(center));
        LatitudeDegrees = Math.Min(Math.Abs(latitudeDegrees), 180);
        LongitudeDegrees = Math.Min(Math.Abs(longitudeDegrees), 360);
    }

    public Location Center { get; }

    public double LatitudeDegrees { get; }

    public double LongitudeDegrees { get; }

    // Half the smaller extent of the region.
    public Distance Radius
    {
        get
        {
            var latitudeKm = LatitudeDegrees * KilometersPerDegree;
            var longitudeKm = LongitudeDegrees * KilometersPerDegree * Math.Cos(Center.Latitude * Math.PI / 180);
            return Distance.FromKilometers(Math.Min(latitudeKm, longitudeKm) / 2);
        }
    }

    public static MapSpan FromCenterAndRadius(Location center, Distance radius)
    {
        ArgumentNullException.ThrowIfNull(center);
        var latitudeDegrees = 2 * radius.Kilometers / KilometersPerDegree;
        var cosine = Math.Max(Math.Cos(center.Latitude * Math.PI / 180), 1e-9);
        return new MapSpan(center, latitudeDegrees, latitudeDegrees / cosine);
    }
}

public readonly struct Distance
{
    private Distance(double meters)
    {
        Meters = meters;
    }

    public double Meters { get; }

    public double Kilometers => Meters / 1000;

    public static Distance FromKilometers(double kilometers)
    {
        return new Distance(kilometers * 1000);
    }
}
