/*
 * View model for a section title cell whose top or bottom margin depends on its position in a
 * sequence. Setting IsFirstInSequence or IsLastInSequence recomputes Margin before that flag's own
 * change is announced. ItemCommand, wired in the constructor, toggles Selected on each tap.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.ViewModels.Cells;
public class SectionTitleCellViewModel : BaseViewModel, ICellViewModel
{
	#region -- Fields --
	private ICommand _command;
	private string _data;
	private bool _selected;
	private Thickness _margin;
	private string _primaryIcon;
	private string _title;
	private bool _isLastInSequence;
	private bool _isFirstInSequence;
	#endregion
	#region ICellViewModel implementation

	public CellType CellType => CellType.SectionTitle;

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

	public Thickness Margin
	{
		get => _margin;
		set
		{
			// Thickness compares by value, so recomputing an identical margin raises no
			// PropertyChanged.
			if (_margin == value)
				return;

			_margin = value;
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

	public bool IsLastInSequence
	{
		get => _isLastInSequence;
		set
		{
			if (_isLastInSequence == value)
				return;

			_isLastInSequence = value;
			OnIsLastInSequenceChanged();
			OnPropertyChanged();
		}
	}
	private void OnIsLastInSequenceChanged()
	{
		// First takes priority over last. A first cell gets 10 on top, a cell that is only last
		// gets 10 at the bottom, and any other cell gets zero. For example, with both flags true
		// the result is Thickness(0, 10, 0, 0), with 0 at the bottom.
		Margin = IsFirstInSequence ? new Thickness(0, 10, 0, 0) : (IsLastInSequence ? new Thickness(0, 0, 0, 10) : new Thickness(0));
	}

	public bool IsFirstInSequence
	{
		get => _isFirstInSequence;
		set
		{
			if (_isFirstInSequence == value)
				return;

			_isFirstInSequence = value;
			OnIsFirstInSequenceChanged();
			OnPropertyChanged();
		}
	}
	private void OnIsFirstInSequenceChanged()
	{
		// This uses the same rule as OnIsLastInSequenceChanged, so the flags can be set in either
		// order and the final Margin depends only on their two values.
		Margin = IsFirstInSequence ? new Thickness(0, 10, 0, 0) : (IsLastInSequence ? new Thickness(0, 0, 0, 10) : new Thickness(0));
	}
	#endregion
	public SectionTitleCellViewModel()
	{
		ItemCommand = new Command(SelectableCellTapped);
		// With both flags false this gives Thickness(0). That equals the default, so the Margin
		// setter returns without raising a notification.
		OnIsLastInSequenceChanged();
	}

	#region -- Private helpers --

	private void SelectableCellTapped()
	{
		Selected = !Selected;

	}

	#endregion
}
