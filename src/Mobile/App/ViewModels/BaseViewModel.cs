using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GalroVex.Mobile.App.ViewModels;

/// <summary>
/// Observable object.
/// </summary>
public class ObservableObject : INotifyPropertyChanged
{
    /// <inheritdoc/>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Sets the property.
    /// </summary>
    /// <param name="backingStore">Backing store.</param>
    /// <param name="value">Value.</param>
    /// <param name="propertyName">Property name.</param>
    /// <param name="onChanged">On changed.</param>
    /// <param name="validateValue">Validate value.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    protected virtual bool SetProperty<T>(ref T backingStore, T value,
        [CallerMemberName] string propertyName = "",
        Action onChanged = null,
        Func<T, T, bool> validateValue = null)
    {
        // If the value is unchanged, this returns false before validation runs and raises no
        // notification.
        if (EqualityComparer<T>.Default.Equals(backingStore, value))
            return false;

        // validateValue gets (old, new). Returning false rejects the value: the store keeps its
        // old value and no event is raised.
        if (validateValue != null && !validateValue(backingStore, value))
            return false;

        backingStore = value;
        // onChanged runs after the store is updated but before PropertyChanged, so both see the
        // new value.
        onChanged?.Invoke();
        OnPropertyChanged(propertyName);
        return true;
    }

    /// <summary>
    /// Raises the property changed event.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

/// <summary>
/// Base viewmodel.
/// </summary>
public class BaseViewModel : ObservableObject
{
    /// <summary>
    /// Whether the viewmodel is busy or not.
    /// </summary>
    private bool isBusy;

    /// <summary>
    /// The title.
    /// </summary>
    public string Title
    {
        get => title;
        set
        {
            // Ordinal comparison, so values that differ only in case still count as a change.
            if (string.Equals(title, value, StringComparison.Ordinal))
                return;

            SetProperty(ref title, value);
        }
    }

    /// <summary>
    /// The subtitle.
    /// </summary>
    public string Subtitle
    {
        get => subtitle;
        set
        {
            if (string.Equals(subtitle, value, StringComparison.Ordinal))
                return;

            SetProperty(ref subtitle, value);
        }
    }

    /// <summary>
    /// The icon.
    /// </summary>
    public string Icon
    {
        get => icon;
        set
        {
            if (string.Equals(icon, value, StringComparison.Ordinal))
                return;

            SetProperty(ref icon, value);
        }
    }

    /// <summary>
    /// Whether the viewmodel is busy.
    /// </summary>
    public bool IsBusy
    {
        get => isBusy;
        set
        {
            if (isBusy == value)
                return;

            // IsBusy and IsNotBusy set each other. For example, IsBusy = true sets IsNotBusy =
            // false, which sets IsBusy = true again. That call stops at the equality check above,
            // so each property raises PropertyChanged once.
            if (SetProperty(ref isBusy, value))
                IsNotBusy = !isBusy;
        }
    }

    /// <summary>
    /// Whether the viewmodel is not busy.
    /// </summary>
    public bool IsNotBusy
    {
        get => isNotBusy;
        set
        {
            if (isNotBusy == value)
                return;

            if (SetProperty(ref isNotBusy, value))
                IsBusy = !isNotBusy;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether we can load more.
    /// </summary>
    /// <value>The value.</value>
    public bool CanLoadMore
    {
        get => canLoadMore;
        set
        {
            if (canLoadMore == value)
                return;

            SetProperty(ref canLoadMore, value);
        }
    }

    /// <summary>
    /// The header.
    /// </summary>
    public string Header
    {
        get => header;
        set
        {
            if (string.Equals(header, value, StringComparison.Ordinal))
                return;

            SetProperty(ref header, value);
        }
    }

    /// <summary>
    /// The footer.
    /// </summary>
    public string Footer
    {
        get => footer;
        set
        {
            if (string.Equals(footer, value, StringComparison.Ordinal))
                return;

            SetProperty(ref footer, value);
        }
    }

    private string title = string.Empty, subtitle = string.Empty, icon = string.Empty;
    /// <summary>
    /// isNotBusy starts true so it matches isBusy's default of false. The two fields must stay
    /// inverse.
    /// </summary>
    private bool isNotBusy = true;

    private bool canLoadMore = true;
    private string header = string.Empty;
    private string footer = string.Empty;
}
