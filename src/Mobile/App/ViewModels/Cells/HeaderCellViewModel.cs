/*
 * Holds the bindable state of a header row in a cell list, tagged CellType.Header. Each setter
 * compares against the stored value and raises a property change only when the value differs.
 * Strings are compared ordinally, the command by object equality and Thickness by value. No
 * property depends on another: unlike the document and menu cells, setting IsLastInSequence leaves
 * Margin alone, and callers assign Margin directly.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;
using System;
using System.Windows.Input;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class HeaderCellViewModel : BaseViewModel, ICellViewModel
{
    /// <summary>
    /// Starts null and is never assigned here, so the row has no command until a caller provides
    /// one.
    /// </summary>
    private ICommand _itemCommand = null;
    private string _data;
    private bool _selected;
    private bool _isLastInSequence;
    private Thickness _margin;
    private string _primaryIcon;
    private string _title;

    /// <summary>
    /// Fixed tag that identifies this view model's cell kind through ICellViewModel.
    /// </summary>
    public CellType CellType => CellType.Header;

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

    /// <summary>
    /// Only stored and notified; it has no effect on Margin here.
    /// </summary>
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
    /// Defaults to zero on every side until assigned; equal Thickness values raise no notification.
    /// </summary>
    public Thickness Margin
    {
        get => _margin;
        set
        {
            if (_margin == value)
            {
                return;
            }

            _margin = value;
            OnPropertyChanged();
        }
    }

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

    public string Title
    {
        get => _title;
        set
        {
            if (string.Equals(_title, value, StringComparison.Ordinal))
            {
                return;
            }

            _title = value;
            OnPropertyChanged();
        }
    }
}
