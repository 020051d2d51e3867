/*
 * Backs one text-entry cell in a cell list and filters what the user types into Title. Every
 * setter raises a property change only when the value really differs. Each Title assignment runs
 * OnTitleChanged, which does three things: it reverts input containing anything other than ASCII
 * letters, digits and hyphens to the last accepted value, cuts it to 10 characters, and then
 * raises EnteredTextChanged and clears ValidationFailed. ValidationFailed in turn drives TextColor
 * and PlaceholderColor.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class EntryCellViewModel : BaseViewModel, ICellViewModel
{
    private ICommand _itemCommand = null;
    /// <summary>
    /// Last accepted title, which OnTitleChanged restores when new input fails the character check.
    /// It is separate from _enteredTitle, the backing field of Title, which holds whatever was most
    /// recently assigned.
    /// </summary>
    private string _title;
    private bool _enabled = true;
    private string _data;
    private bool _selected;
    private bool _isLastInSequence;
    private string _primaryIcon;
    private string _placeholder;
    private string _enteredTitle;
    private EventHandler _enteredTextChanged;
    private Color _textColor;
    private Color _placeholderColor;
    private bool _validationFailed;

    public bool Enabled
    {
        get => _enabled;
        set
        {
            if (_enabled == value)
            {
                return;
            }

            _enabled = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Fixed tag that identifies this view model's cell kind through ICellViewModel.
    /// </summary>
    public CellType CellType => CellType.EntryCellViewModel;

    public ICommand ItemCommand
    {
        get => _itemCommand;
        set
        {
            if (object.Equals(_itemCommand, value))
            {
                return;
            }

            _itemCommand = value;
            OnPropertyChanged();
        }
    }

    public string Data
    {
        get => _data;
        set
        {
            if (string.Equals(_data, value, StringComparison.Ordinal))
            {
                return;
            }

            _data = value;
            OnPropertyChanged();
        }
    }

    public bool Selected
    {
        get => _selected;
        set
        {
            if (_selected == value)
            {
                return;
            }

            _selected = value;
            OnPropertyChanged();
        }
    }

    public bool IsLastInSequence
    {
        get => _isLastInSequence;
        set
        {
            if (_isLastInSequence == value)
            {
                return;
            }

            _isLastInSequence = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Has no setter and is never assigned, so it stays zero on every side.
    /// </summary>
    public Thickness Margin { get; }

    public string PrimaryIcon
    {
        get => _primaryIcon;
        set
        {
            if (string.Equals(_primaryIcon, value, StringComparison.Ordinal))
            {
                return;
            }

            _primaryIcon = value;
            OnPropertyChanged();
        }
    }

    public string Placeholder
    {
        get => _placeholder;
        set
        {
            if (string.Equals(_placeholder, value, StringComparison.Ordinal))
            {
                return;
            }

            _placeholder = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Always the text keyboard; it does not vary with the content.
    /// </summary>
    public Keyboard Keyboard => Keyboard.Text;

    /// <summary>
    /// Backed by _enteredTitle, not _title. OnTitleChanged runs before the notification, so any
    /// correction it makes re-enters this setter and notifies for the corrected value first.
    /// </summary>
    public string Title
    {
        get => _enteredTitle;
        set
        {
            if (string.Equals(_enteredTitle, value, StringComparison.Ordinal))
            {
                return;
            }

            _enteredTitle = value;
            OnTitleChanged();
            OnPropertyChanged();
        }
    }

    public EventHandler EnteredTextChanged
    {
        get => _enteredTextChanged;
        set
        {
            if (object.Equals(_enteredTextChanged, value))
            {
                return;
            }

            _enteredTextChanged = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// With _title "abc", the input "abc!" fails the pattern, so Title is set back to "abc". That
    /// re-enters this method, which records "abc" as accepted. Likewise, "abcdefghijkl" is cut to
    /// "abcdefghij" and recorded in the nested pass. Each pass reaches the event call, so a
    /// corrected input raises EnteredTextChanged twice. Null or whitespace-only text skips both
    /// checks and leaves _title unchanged.
    /// </summary>
    public void OnTitleChanged()
    {
        if (string.IsNullOrWhiteSpace(Title) == false)
        {
            if (Regex.IsMatch(Title, "^[a-zA-Z0-9-]*$") == false)
            {
                Title = _title;
            }

            if (Title?.Length > 10)
            {
                var shortTitle = Title.Substring(0, 10);
                Title = shortTitle;
            }
            else
            {
                _title = Title;
            }
        }

        // Sender and event arguments are both null, so handlers get no information from them.
        EnteredTextChanged?.Invoke(null, null);
        // Any edit, accepted or corrected, clears a previous validation error.
        ValidationFailed = false;
    }

    public Color TextColor
    {
        get => _textColor;
        set
        {
            if (object.Equals(_textColor, value))
            {
                return;
            }

            _textColor = value;
            OnPropertyChanged();
        }
    }

    public Color PlaceholderColor
    {
        get => _placeholderColor;
        set
        {
            if (object.Equals(_placeholderColor, value))
            {
                return;
            }

            _placeholderColor = value;
            OnPropertyChanged();
        }
    }

    public bool ValidationFailed
    {
        get => _validationFailed;
        set
        {
            if (_validationFailed == value)
            {
                return;
            }

            _validationFailed = value;
            OnValidationFailedChanged();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Maps the flag to colors: ErrorStrong for both text and placeholder on failure, otherwise
    /// TextPrimary and PlaceholderText.
    /// </summary>
    private void OnValidationFailedChanged()
    {
        TextColor = ValidationFailed ? Colors.ErrorStrong : Colors.TextPrimary;
        PlaceholderColor = ValidationFailed ? Colors.ErrorStrong : Colors.PlaceholderText;
    }

    /// <summary>
    /// _validationFailed starts false, so its setter would never run for the initial state. Calling
    /// the color mapping here gives TextColor and PlaceholderColor their normal values from the
    /// start.
    /// </summary>
    public EntryCellViewModel()
        : base()
    {
        OnValidationFailedChanged();
    }

    /// <summary>
    /// Setting Title to null still goes through OnTitleChanged and raises EnteredTextChanged, but
    /// _title keeps the last accepted value.
    /// </summary>
    public void Clear()
    {
        Title = null;
        ValidationFailed = false;
    }
}
