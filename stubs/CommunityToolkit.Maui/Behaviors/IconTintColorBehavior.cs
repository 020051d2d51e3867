// Stand-in for the CommunityToolkit.Maui library: IconTintColorBehavior keeps the bindable TintColor
// of an image; there is no platform image to tint here, so the colour is only recorded.
namespace CommunityToolkit.Maui.Behaviors;

public class IconTintColorBehavior : Behavior<View>
{
    public static readonly BindableProperty TintColorProperty = BindableProperty.Create(
        nameof(TintColor), typeof(Color), typeof(IconTintColorBehavior));

    private readonly BindingContextFollower _follower;

    public IconTintColorBehavior()
    {
        _follower = new BindingContextFollower(this);
    }

    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);
        _follower.Attach(bindable);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        _follower.Detach(bindable);
        base.OnDetachingFrom(bindable);
    }
}
