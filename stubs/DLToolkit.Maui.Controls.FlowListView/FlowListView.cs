// Stand-in for the DLToolkit FlowListView library: a ListView that shows FlowItemsSource in rows of
// FlowColumnCount items, each item built from FlowColumnTemplate. Tapping an item sets
// FlowLastTappedItem and executes FlowItemTappedCommand with the item.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;

namespace DLToolkit.Maui.Controls.FlowListView;

/// <summary>
/// The library's enum has further modes for filling a short last row; this stub defines only None,
/// and nothing here reads FlowColumnExpand, so a short last row keeps empty columns.
/// </summary>
public enum FlowColumnExpand
{
    None,
}

public class FlowListView : ListView
{
    public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(
        nameof(FlowItemsSource), typeof(IEnumerable), typeof(FlowListView), null,
        propertyChanged: (b, o, n) => ((FlowListView)b).OnFlowItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

    public static readonly BindableProperty FlowLastTappedItemProperty = BindableProperty.Create(
        nameof(FlowLastTappedItem), typeof(object), typeof(FlowListView), null, BindingMode.TwoWay);

    public static readonly BindableProperty FlowItemTappedCommandProperty = BindableProperty.Create(
        nameof(FlowItemTappedCommand), typeof(ICommand), typeof(FlowListView));

    public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(
        nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
        propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

    public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create(
        nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null,
        propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

    public FlowListView()
    {
        ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
    }

    public IEnumerable FlowItemsSource
    {
        get => (IEnumerable)GetValue(FlowItemsSourceProperty);
        set => SetValue(FlowItemsSourceProperty, value);
    }

    public object FlowLastTappedItem
    {
        get => GetValue(FlowLastTappedItemProperty);
        set => SetValue(FlowLastTappedItemProperty, value);
    }

    public ICommand FlowItemTappedCommand
    {
        get => (ICommand)GetValue(FlowItemTappedCommandProperty);
        set => SetValue(FlowItemTappedCommandProperty, value);
    }

    public int FlowColumnCount
    {
        get => (int)GetValue(FlowColumnCountProperty);
        set => SetValue(FlowColumnCountProperty, value);
    }

    public DataTemplate FlowColumnTemplate
    {
        get => (DataTemplate)GetValue(FlowColumnTemplateProperty);
        set => SetValue(FlowColumnTemplateProperty, value);
    }

    // Columns always share the row width equally (the only mode the app uses).
    public FlowColumnExpand FlowColumnExpand { get; set; }

    /// <summary>
    /// The library also raises a FlowItemTapped event on a tap; this stub has no such event and
    /// only sets FlowLastTappedItem and runs FlowItemTappedCommand.
    /// </summary>
    internal void OnFlowItemTapped(object item)
    {
        FlowLastTappedItem = item;
        var command = FlowItemTappedCommand;
        if (command != null && command.CanExecute(item))
        {
            command.Execute(item);
        }
    }

    private void OnFlowItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
    {
        if (oldSource is INotifyCollectionChanged oldObservable)
        {
            oldObservable.CollectionChanged -= OnFlowItemsCollectionChanged;
        }

        if (newSource is INotifyCollectionChanged newObservable)
        {
            newObservable.CollectionChanged += OnFlowItemsCollectionChanged;
        }

        BuildRows();
    }

    private void OnFlowItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        BuildRows();
    }

    // Regroups the items into rows; each row is the list of items it shows.
    private void BuildRows()
    {
        var source = FlowItemsSource;
        if (source == null)
        {
            ItemsSource = null;
            return;
        }

        var columns = Math.Max(1, FlowColumnCount);
        ItemsSource = source.Cast<object>().Chunk(columns).Select(row => (IList<object>)row).ToList();
    }
}

internal sealed class FlowRowCell : ViewCell
{
    private readonly FlowListView _list;

    public FlowRowCell(FlowListView list)
    {
        _list = list;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        var grid = new Grid { ColumnSpacing = 0 };
        var columns = Math.Max(1, _list.FlowColumnCount);
        for (var i = 0; i < columns; i++)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        }

        if (BindingContext is IList<object> row && _list.FlowColumnTemplate != null)
        {
            for (var i = 0; i < row.Count; i++)
            {
                var item = row[i];
                if (_list.FlowColumnTemplate.CreateContent() is not View view)
                {
                    continue;
                }

                view.BindingContext = item;
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _list.OnFlowItemTapped(item)) });
                grid.Add(view, i, 0);
            }
        }

        View = grid;
    }
}
