// Stand-in for the Microsoft.Maui.Controls.Maps library: a map pin at a Location.
namespace Microsoft.Maui.Controls.Maps;

public class Pin : Element
{
    public static readonly BindableProperty LocationProperty = BindableProperty.Create(
        nameof(Location), typeof(Location), typeof(Pin));

    public Location Location
    {
        get => (Location)GetValue(LocationProperty);
        set => SetValue(LocationProperty, value);
    }
}
