// Stand-in for the Sharpnado.Tabs library: the tab item classes (TabItem, TabTextItem,
// UnderlinedTabItemBase, UnderlinedTabItem, MaterialUnderlinedTabItem) and IconOptions.
// A selected tab shows its label in SelectedTabColor with an underline of UnderlineHeight.
using System.Runtime.CompilerServices;

namespace Sharpnado.Tabs;

/// <summary>
/// This stub's IconOptions has only TextOnly, while Sharpnado's enum also offers icon layouts such
/// as IconOnly, TopIcon and LeadingIcon.
/// </summary>
public enum IconOptions
{
    TextOnly,
}

public abstract class TabItem : ContentView
{
    public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
        nameof(IsSelected), typeof(bool), typeof(TabItem), false);

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }
}

public abstract class TabTextItem : TabItem
{
    public static readonly BindableProperty LabelProperty = BindableProperty.Create(
        nameof(Label), typeof(string), typeof(TabTextItem), string.Empty);

    public static readonly BindableProperty LabelSizeProperty = BindableProperty.Create(
        nameof(LabelSize), typeof(double), typeof(TabTextItem), 14d);

    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
        nameof(FontFamily), typeof(string), typeof(TabTextItem));

    public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(
        nameof(SelectedTabColor), typeof(Color), typeof(TabTextItem), Colors.Black);

    public static readonly BindableProperty UnselectedLabelColorProperty = BindableProperty.Create(
        nameof(UnselectedLabelColor), typeof(Color), typeof(TabTextItem), Colors.Gray);

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public double LabelSize
    {
        get => (double)GetValue(LabelSizeProperty);
        set => SetValue(LabelSizeProperty, value);
    }

    public string FontFamily
    {
        get => (string)GetValue(FontFamilyProperty);
        set => SetValue(FontFamilyProperty, value);
    }

    public Color SelectedTabColor
    {
        get => (Color)GetValue(SelectedTabColorProperty);
        set => SetValue(SelectedTabColorProperty, value);
    }

    public Color UnselectedLabelColor
    {
        get => (Color)GetValue(UnselectedLabelColorProperty);
        set => SetValue(UnselectedLabelColorProperty, value);
    }
}

public abstract class UnderlinedTabItemBase : TabTextItem
{
    public static readonly BindableProperty UnderlineHeightProperty = BindableProperty.Create(
        nameof(UnderlineHeight), typeof(double), typeof(UnderlinedTabItemBase), 2d);

    public double UnderlineHeight
    {
        get => (double)GetValue(UnderlineHeightProperty);
        set => SetValue(UnderlineHeightProperty, value);
    }

    protected abstract Grid GridImpl { get; }

    protected abstract BoxView UnderlineImpl { get; }

    protected abstract Label InnerLabelImpl { get; }

    protected abstract View ContentImpl { get; }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == nameof(IsSelected)
            || propertyName == nameof(SelectedTabColor)
            || propertyName == nameof(UnselectedLabelColor)
            || propertyName == nameof(UnderlineHeight))
        {
            UpdateSelectionLook();
        }
    }

    // The Impl views are null until a subclass has built them, so each is checked.
    protected void UpdateSelectionLook()
    {
        var label = InnerLabelImpl;
        if (label != null)
        {
            label.TextColor = IsSelected ? SelectedTabColor : UnselectedLabelColor;
        }

        var underline = UnderlineImpl;
        if (underline != null)
        {
            underline.Color = SelectedTabColor;
            underline.HeightRequest = IsSelected ? UnderlineHeight : 0;
        }
    }
}

public class UnderlinedTabItem : UnderlinedTabItemBase
{
    private readonly Grid _grid;
    private readonly BoxView _underline;
    private readonly Label _label;

    public UnderlinedTabItem()
    {
        _label = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
        };
        _label.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Binding(nameof(Label), source: this));
        _label.SetBinding(Microsoft.Maui.Controls.Label.FontSizeProperty, new Binding(nameof(LabelSize), source: this));
        _label.SetBinding(Microsoft.Maui.Controls.Label.FontFamilyProperty, new Binding(nameof(FontFamily), source: this));
        _underline = new BoxView { VerticalOptions = LayoutOptions.End, HeightRequest = 0 };
        _grid = new Grid { RowSpacing = 0, Children = { _label, _underline } };
        Content = _grid;
        UpdateSelectionLook();
    }

    protected override Grid GridImpl => _grid;

    protected override BoxView UnderlineImpl => _underline;

    protected override Label InnerLabelImpl => _label;

    protected override View ContentImpl => _label;
}

/// <summary>
/// The body is empty in this stub, so the class has none of the icon properties (such as
/// IconImageSource and IconOptions) that Sharpnado's MaterialUnderlinedTabItem adds, and it behaves
/// exactly like UnderlinedTabItem.
/// </summary>
public class MaterialUnderlinedTabItem : UnderlinedTabItem
{
}
