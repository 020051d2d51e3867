// Stand-in for the Microsoft.Maui.Controls.Maps library: a Map view that keeps its ItemsSource,
// moves its VisibleRegion with MoveToRegion and raises MapClicked. There is no map tile renderer
// here; the host reports taps on the map through SendMapClicked.
using System.Collections;
using Microsoft.Maui.Maps;

namespace Microsoft.Maui.Controls.Maps;

public class Map : View
{
    public static readonly BindableProperty IsShowingUserProperty = BindableProperty.Create(
        nameof(IsShowingUser), typeof(bool), typeof(Map), false);

    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource), typeof(IEnumerable), typeof(Map));

    private MapSpan _visibleRegion;

    public event EventHandler<MapClickedEventArgs> MapClicked;

    public bool IsShowingUser
    {
        get => (bool)GetValue(IsShowingUserProperty);
        set => SetValue(IsShowingUserProperty, value);
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public MapSpan VisibleRegion
    {
        get => _visibleRegion;
        private set
        {
            _visibleRegion = value;
            OnPropertyChanged();
        }
    }

    public void MoveToRegion(MapSpan mapSpan)
    {
        VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
    }

    public void SendMapClicked(Location location)
    {
        MapClicked?.Invoke(this, new MapClickedEventArgs(location));
    }
}
