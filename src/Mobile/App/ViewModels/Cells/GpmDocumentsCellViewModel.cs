/*
 * Holds the display state of one document row: the type and its color, a number, issue and expiry
 * texts, a visibility flag for each of those three detail lines, an icon and an upload-pending
 * flag. Every setter compares against the stored value and raises a property change only on a real
 * change, so reassigning the same values produces no notifications. The only derived value is
 * Margin, which the IsLastInSequence setter recomputes. Nothing here formats dates or numbers;
 * callers assign ready-made strings.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System;
using System.Windows.Input;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class GpmDocumentsCellViewModel : BaseViewModel, ICellViewModel
{
    private ICommand _itemCommand = null;
    private string _data;
    private bool _selected;
    /// <summary>
    /// Stays at the zero default until IsLastInSequence first changes. The flag starts false, so
    /// assigning false never runs the setter and never applies the (0,1,0,0) margin.
    /// </summary>
    private Thickness _margin;
    private string _primaryIcon;
    /// <summary>
    /// These three flags are independent of the texts: assigning an empty or null DocumentNumber,
    /// IssuedOn or ValidUntil does not hide its line.
    /// </summary>
    private bool _isVisibleDocumentNumber;
    private bool _isVisibleIssuedOn;
    private bool _isVisibleValidUntil;
    private bool _isLastInSequence;
    private string _documentType;
    private Color _documentTypeColor;
    private string _documentNumber;
    private string _issuedOn;
    private string _validUntil;
    /// <summary>
    /// Backing field of IsUploadPending.
    /// </summary>
    private bool _isUploading;

    /// <summary>
    /// Fixed tag that identifies this view model's cell kind through ICellViewModel.
    /// </summary>
    public CellType CellType => CellType.GpmDocumentCellViewModel;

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

    public Thickness Margin
    {
        get => _margin;
        set
        {
            // Thickness is compared by value, so assigning an equal margin raises nothing.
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

    public bool IsVisibleDocumentNumber
    {
        get => _isVisibleDocumentNumber;
        set
        {
            if (_isVisibleDocumentNumber == value)
            {
                return;
            }

            _isVisibleDocumentNumber = value;
            OnPropertyChanged();
        }
    }

    public bool IsVisibleIssuedOn
    {
        get => _isVisibleIssuedOn;
        set
        {
            if (_isVisibleIssuedOn == value)
            {
                return;
            }

            _isVisibleIssuedOn = value;
            OnPropertyChanged();
        }
    }

    public bool IsVisibleValidUntil
    {
        get => _isVisibleValidUntil;
        set
        {
            if (_isVisibleValidUntil == value)
            {
                return;
            }

            _isVisibleValidUntil = value;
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
            // Margin is recomputed and notified before the IsLastInSequence notification itself.
            OnIsLastInSequenceChanged();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Arguments are left, top, right, bottom. Every row gets 1 unit on top, and the last row also
    /// gets 1 unit below, for example (0,1,0,1) when true and (0,1,0,0) when false.
    /// </summary>
    private void OnIsLastInSequenceChanged()
    {
        Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
    }

    public string DocumentType
    {
        get => _documentType;
        set
        {
            if (string.Equals(_documentType, value, StringComparison.Ordinal))
            {
                return;
            }

            _documentType = value;
            OnPropertyChanged();
        }
    }

    public Color DocumentTypeColor
    {
        get => _documentTypeColor;
        set
        {
            if (object.Equals(_documentTypeColor, value))
            {
                return;
            }

            _documentTypeColor = value;
            OnPropertyChanged();
        }
    }

    public string DocumentNumber
    {
        get => _documentNumber;
        set
        {
            if (string.Equals(_documentNumber, value, StringComparison.Ordinal))
            {
                return;
            }

            _documentNumber = value;
            OnPropertyChanged();
        }
    }

    public string IssuedOn
    {
        get => _issuedOn;
        set
        {
            if (string.Equals(_issuedOn, value, StringComparison.Ordinal))
            {
                return;
            }

            _issuedOn = value;
            OnPropertyChanged();
        }
    }

    public string ValidUntil
    {
        get => _validUntil;
        set
        {
            if (string.Equals(_validUntil, value, StringComparison.Ordinal))
            {
                return;
            }

            _validUntil = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Exposed under a different name from its backing field _isUploading; it is a plain flag with
    /// no side effects.
    /// </summary>
    public bool IsUploadPending
    {
        get => _isUploading;
        set
        {
            if (_isUploading == value)
            {
                return;
            }

            _isUploading = value;
            OnPropertyChanged();
        }
    }
}
