// Stand-in for the Sharpnado.Tabs library: ViewSwitcher holds one view per tab and shows only the
// view at SelectedIndex (the others stay out of the visual tree but keep the binding context).
using System.Collections.ObjectModel;

namespace Sharpnado.Tabs;

[ContentProperty(nameof(Views))]
public class ViewSwitcher : ContentView
{
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
        nameof(SelectedIndex), typeof(int), typeof(ViewSwitcher), 0,
        propertyChanged: (b, o, n) => ((ViewSwitcher)b).ShowSelected());

    public static readonly BindableProperty AnimateProperty = BindableProperty.Create(
        nameof(Animate), typeof(bool), typeof(ViewSwitcher), false);

    public ViewSwitcher()
    {
        Views.CollectionChanged += (s, e) => ShowSelected();
    }

    public ObservableCollection<View> Views { get; } = new ObservableCollection<View>();

    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    // There is no animation on this host; the flag is kept as set.
    public bool Animate
    {
        get => (bool)GetValue(AnimateProperty);
        set => SetValue(AnimateProperty, value);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        foreach (var view in Views)
        {
            if (view != Content)
            {
                SetInheritedBindingContext(view, BindingContext);
            }
        }
    }

    private void ShowSelected()
    {
        var index = SelectedIndex;
        var selected = index >= 0 && index < Views.Count ? Views[index] : null;
        if (Content != selected)
        {
            Content = selected;
        }

        foreach (var view in Views)
        {
            if (view != selected)
            {
                SetInheritedBindingContext(view, BindingContext);
            }
        }
    }
}
