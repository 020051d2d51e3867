// Stand-in for the Microsoft.Maui.Controls.Maps library: the event data of Map.MapClicked. It lives
// in Microsoft.Maui.Maps because the app's handler (PoisMapViewModel) names it with only that
// namespace imported.
namespace Microsoft.Maui.Maps;

public class MapClickedEventArgs : EventArgs
{
    public MapClickedEventArgs(Location location)
    {
        Location = location;
    }

    public Location Location { get; }
}
