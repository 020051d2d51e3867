/*
 * View model for a tappable list cell with an icon, a title and a font style, whose Selected flag
 * is flipped by ItemCommand on each tap. Its margin always has a 1-unit gap on top and adds a
 * 1-unit gap at the bottom only for the last cell. That margin is recomputed whenever
 * IsLastInSequence changes, and the constructor wires the command and sets the starting margin.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class SelectableCellViewModel : BaseViewModel, ICellViewModel
{
	#region -- Fields --
	private ICommand _command;
	private string _data;
	private bool _selected;
	private string _primaryIcon;
	private bool _isLastInSequence;
	private Thickness _margin;
	private string _title;
	private FontAttributes _fontAttributes;
	#endregion
	#region ICellViewModel implementation

	public CellType CellType => CellType.Selectable;

	public ICommand ItemCommand
	{
		get => _command;
		set
		{
			if (Equals(_command, value))
				return;

			_command = value;
			OnPropertyChanged();
		}
	}

	public string Data
	{
		get => _data;
		set
		{
			if (string.Equals(_data, value, StringComparison.Ordinal))
				return;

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
				return;

			_selected = value;
			OnPropertyChanged();
		}
	}
    #endregion
    #region -- Public properties --
    public string PrimaryIcon
    {
        get { return _primaryIcon; }
        set
        {
            if (string.Equals(_primaryIcon, value, StringComparison.Ordinal)) return;
            _primaryIcon = value;
            OnPropertyChanged();
        }
    }

    public bool IsLastInSequence
    {
        get => _isLastInSequence;
        set
        {
            if (_isLastInSequence == value)
                return;

            _isLastInSequence = value;
            // Margin is updated before IsLastInSequence is announced, so the Margin notification
            // fires first.
            OnIsLastInSequenceChanged();
            OnPropertyChanged();
        }
    }
    private void OnIsLastInSequenceChanged()
    {
        // For example, a cell that is not last gets Thickness(0, 1, 0, 0), and the last cell gets
        // Thickness(0, 1, 0, 1), adding 1 at the bottom.
        Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
    }

    public Thickness Margin
    {
        get { return _margin; }
        set
        {
            if (_margin == value) return;
            _margin = value;
            OnPropertyChanged();
        }
    }
    public string Title
    {
        get { return _title; }
        set
        {
            if (string.Equals(_title, value, StringComparison.Ordinal)) return;
            _title = value;
            OnPropertyChanged();
        }
    }
    public FontAttributes FontAttributes
    {
        get { return _fontAttributes; }
        set
        {
            // Starts at the enum default, FontAttributes.None, until a caller sets another value.
            if (_fontAttributes == value) return;
            _fontAttributes = value;
            OnPropertyChanged();
        }
    }
    #endregion

	#region -- Private helpers --

	private void SelectableCellTapped()
	{
		Selected = !Selected;

	}
	#endregion
	public SelectableCellViewModel()
	{
		ItemCommand = new Command(SelectableCellTapped);
		// Needed because IsLastInSequence starts false and its setter would skip assigning false.
		// This call gives the cell Thickness(0, 1, 0, 0) from the start instead of zero.
		OnIsLastInSequenceChanged();
	}
}
