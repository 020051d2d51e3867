/*
 * Wraps a refreshable transport list as a reusable view: three bindable properties take values
 * from the page's bindings and forward them to inner controls defined in XAML. Each property's
 * change callback casts the bindable back to this view and copies the new value onto either
 * collectionViewTransports or refreshViewTransports. The inner controls change only through these
 * callbacks.
 */
using System.Collections;
using System.Windows.Input;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Views.Transports;

public partial class TransportsCollectionView : ContentView
{
    // Property für die Property Bindung zu den Transports
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource),
        typeof(IEnumerable),
        typeof(ListView),
        null,
        BindingMode.TwoWay,
        null,
        ItemsChanged);

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set
        {
            // Returns early on an equal value, so no write happens and no change notification is
            // raised.
            if (Equals(ItemsSource, value)) return;
            SetValue(ItemsSourceProperty, value);
            OnPropertyChanged();
        } 
    }

    // Property für Refresh Command
    public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(
        nameof(RefreshCommand),
        typeof(ICommand),
        typeof(RefreshView),
        null,
        BindingMode.TwoWay,
        null,
        RefreshCommandChanged);

    public ICommand RefreshCommand
    {
        get => (ICommand)GetValue(RefreshCommandProperty);
        set
        {
            if (Equals(RefreshCommand, value)) return;
            SetValue(RefreshCommandProperty, value);
            OnPropertyChanged();
        } 
    }

    // Property für IsRefreshing
    public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(
        nameof(IsRefreshing),
        typeof(bool),
        typeof(RefreshView),
        null,
        BindingMode.TwoWay,
        null,
        IsRefreshingChanged);

    public bool IsRefreshing
    {
        get => (bool)GetValue(IsRefreshingProperty);
        set
        {
            if (IsRefreshing == value) return;
            SetValue(IsRefreshingProperty, value);
            OnPropertyChanged();
        }
    }

    public TransportsCollectionView()
    {
        // Creates the named inner controls from the XAML that the change callbacks write to.
        InitializeComponent();
    }

    // CollectionView Items Source wird binding zuordnung gesetzt
    private static void ItemsChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var mycontrol = (TransportsCollectionView)bindable;
        // A null value is not forwarded, so clearing the binding leaves the collection view
        // showing its previous items.
        if (newvalue != null) mycontrol.collectionViewTransports.ItemsSource = (IEnumerable)newvalue;
    }

    private static void RefreshCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var mycontrol = (TransportsCollectionView)bindable;
        // Same null rule as for items: a null command keeps the refresh view's previous command in
        // place.
        if (newvalue != null) mycontrol.refreshViewTransports.Command = (ICommand)newvalue;
    }

    private static void IsRefreshingChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var mycontrol = (TransportsCollectionView)bindable;
        // Unboxes the object value to bool before setting the refresh view's spinner state.
        if (newvalue != null) mycontrol.refreshViewTransports.IsRefreshing = (bool)newvalue;
    }
}
