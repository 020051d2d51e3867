// Stand-in for the CommunityToolkit.Maui library: an Expander that shows its Header always and
// its Content only while expanded; tapping the header toggles IsExpanded.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Views;

[ContentProperty(nameof(Content))]
public class Expander : VerticalStackLayout
{
    public static readonly BindableProperty HeaderProperty = BindableProperty.Create(
        nameof(Header), typeof(View), typeof(Expander), null,
        propertyChanged: (b, o, n) => ((Expander)b).OnHeaderChanged((View)o, (View)n));

    public static readonly BindableProperty ContentProperty = BindableProperty.Create(
        nameof(Content), typeof(View), typeof(Expander), null,
        propertyChanged: (b, o, n) => ((Expander)b).OnContentChanged((View)o));

    public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
        nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((Expander)b).OnIsExpandedChanged());

    private readonly TapGestureRecognizer _headerTap;

    public Expander()
    {
        Spacing = 0;
        // A header tap here only flips IsExpanded; the toolkit's Expander also runs its Command on
        // a tap and has a Direction that can put the header below the content, neither of which
        // this stub has.
        _headerTap = new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) };
    }

    public event EventHandler<ExpandedChangedEventArgs> ExpandedChanged;

    public View Header
    {
        get => (View)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public View Content
    {
        get => (View)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    private void OnHeaderChanged(View oldHeader, View newHeader)
    {
        if (oldHeader != null)
        {
            oldHeader.GestureRecognizers.Remove(_headerTap);
            Remove(oldHeader);
        }

        if (newHeader != null)
        {
            newHeader.GestureRecognizers.Add(_headerTap);
            Insert(0, newHeader);
        }
    }

    private void OnContentChanged(View oldContent)
    {
        if (oldContent != null)
        {
            Remove(oldContent);
        }

        UpdateContent();
    }

    private void OnIsExpandedChanged()
    {
        UpdateContent();
        ExpandedChanged?.Invoke(this, new ExpandedChangedEventArgs(IsExpanded));
    }

    // The content is part of the layout only while expanded, so a collapsed expander shows just its header.
    private void UpdateContent()
    {
        var content = Content;
        if (content == null)
        {
            return;
        }

        var shown = Contains(content);
        if (IsExpanded && !shown)
        {
            Add(content);
        }
        else if (!IsExpanded && shown)
        {
            Remove(content);
        }
    }
}
