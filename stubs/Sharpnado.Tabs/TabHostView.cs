// Stand-in for the Sharpnado.Tabs library: TabHostView lays its Tabs out side by side; tapping a
// tab (or setting SelectedIndex) selects it, updates IsSelected on every tab and raises
// SelectedTabIndexChanged.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Sharpnado.Tabs;

public class TabHostView : ContentView
{
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
        nameof(SelectedIndex), typeof(int), typeof(TabHostView), 0, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((TabHostView)b).OnSelectedIndexChanged((int)n));

    public static readonly BindableProperty UseMauiTapGestureProperty = BindableProperty.Create(
        nameof(UseMauiTapGesture), typeof(bool), typeof(TabHostView), true);

    /// <summary>
    /// Tabs always share the width equally here. The library can also make them scrollable through
    /// its TabType.
    /// </summary>
    private readonly Grid _grid = new Grid { ColumnSpacing = 0 };

    public TabHostView()
    {
        Tabs.CollectionChanged += OnTabsChanged;
        Content = _grid;
    }

    public event EventHandler<SelectedPositionChangedEventArgs> SelectedTabIndexChanged;

    public ObservableCollection<TabItem> Tabs { get; } = new ObservableCollection<TabItem>();

    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    // Tabs are always tapped through a MAUI TapGestureRecognizer here; the flag is kept as set.
    public bool UseMauiTapGesture
    {
        get => (bool)GetValue(UseMauiTapGestureProperty);
        set => SetValue(UseMauiTapGestureProperty, value);
    }

    private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var tab in _grid.Children.OfType<TabItem>())
        {
            tab.GestureRecognizers.Clear();
        }

        _grid.Clear();
        _grid.ColumnDefinitions.Clear();
        for (var i = 0; i < Tabs.Count; i++)
        {
            var tab = Tabs[i];
            var index = i;
            tab.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedIndex = index) });
            _grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            _grid.Add(tab, i, 0);
        }

        UpdateTabs();
    }

    private void OnSelectedIndexChanged(int index)
    {
        UpdateTabs();
        SelectedTabIndexChanged?.Invoke(this, new SelectedPositionChangedEventArgs(index));
    }

    private void UpdateTabs()
    {
        for (var i = 0; i < Tabs.Count; i++)
        {
            Tabs[i].IsSelected = i == SelectedIndex;
        }
    }
}
