using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GalroVex.Mobile.App.ViewModels;

/// <summary>
/// Observable collection that adds or replaces many items with a single notification.
/// </summary>
public class ObservableRangeCollection<T> : ObservableCollection<T>
{
    public ObservableRangeCollection()
    {
    }

    public ObservableRangeCollection(IEnumerable<T> collection)
        : base(collection)
    {
    }

    /// <summary>
    /// Adds the items to the end and raises one Add (or Reset) notification.
    /// </summary>
    public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
    {
        CheckReentrancy();
        var startIndex = Count;
        var added = collection.ToList();
        foreach (var item in added)
            Items.Add(item);

        if (added.Count == 0)
            return;

        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(notificationMode == NotifyCollectionChangedAction.Add
            ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex)
            : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Clears the collection, adds the items and raises one Reset notification.
    /// </summary>
    public void ReplaceRange(IEnumerable<T> collection)
    {
        CheckReentrancy();
        var items = collection.ToList();
        Items.Clear();
        foreach (var item in items)
            Items.Add(item);

        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
