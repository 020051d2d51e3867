/*
 * Holds the bindable state of a language header row, tagged CellType.LanguageHeader, with a title,
 * a description and the shared cell properties. Setters raise a property change only when the new
 * value differs from the stored one, comparing strings ordinally. No property derives another.
 * Margin has no setter and is never assigned, so it stays zero on every side.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;
using System;
using System.Windows.Input;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class LanguageHeaderCellViewModel : BaseViewModel, ICellViewModel
{
    /// <summary>
    /// Starts null and is never assigned here, so the row has no command until a caller provides
    /// one.
    /// </summary>
    private ICommand _itemCommand = null;
    private string _data;
    private bool _selected;
    private bool _isLastInSequence;
    private string _primaryIcon;
    private string _title;
    private string _description;

    /// <summary>
    /// Fixed tag that identifies this view model's cell kind through ICellViewModel.
    /// </summary>
    public CellType CellType => CellType.LanguageHeader;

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
    /// Only stored and notified; because Margin is fixed, this flag changes no layout value here.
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
    /// Read-only and never assigned, so it always reports zero on every side.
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

    /// <summary>
    /// Plain text shown beside Title; assigning null or an empty string is stored as given.
    /// </summary>
    public string Description
    {
        get => _description;
        set
        {
            if (string.Equals(_description, value, StringComparison.Ordinal))
            {
                return;
            }

            _description = value;
            OnPropertyChanged();
        }
    }
}
