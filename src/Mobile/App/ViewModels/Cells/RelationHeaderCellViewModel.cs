/*
 * View model for the header cell of a relation. It holds source and destination country codes,
 * names, postal codes and flags as plain strings, plus the commands and saved state for a contact
 * person action. Nothing here loads data: callers set each property, and each setter ignores an
 * equal value and otherwise raises PropertyChanged. IsAlreadySaved drives the derived
 * IsNotAlreadySaved flag and picks ActionImage, so the view can switch between an add icon and a
 * delete icon. The constructor runs that image choice once, so ActionImage has a value before any
 * binding reads it.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System.Windows.Input;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class RelationHeaderCellViewModel : BaseViewModel, ICellViewModel
{
    #region -- Fields --
    private ICommand _command;
    private string _data;
    private bool _selected;
    private bool _isLastInSequence;
    private string _primaryIcon;
    private string _title;
    private string _sourceFlag;
    private string _destinationFlag;
    private string _sourceCountryCode;
    private string _destinationCountryCode;
    private string _sourceZipCode;
    private string _destinationZipCode;
    private string _sourceCountryName;
    private string _destinationCountryName;
    private string _actionImage;
    /// <summary>
    /// Starts as false, which makes the first ActionImage the add icon.
    /// </summary>
    private bool _isAlreadySaved;
    private ICommand _addContactPersonCommand;
    private ICommand _deleteContactPersonCommand;
    private RelationInfo _relationInfo;
    #endregion
    #region ICellViewModel implementation

    public CellType CellType => CellType.RelationHeader;

    /// <summary>
    /// No command is assigned in this class, so ItemCommand stays null until a caller sets it.
    /// </summary>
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

    public bool IsLastInSequence
    {
        get => _isLastInSequence;
        set
        {
            if (_isLastInSequence == value)
                return;

            _isLastInSequence = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// It is read-only and never assigned, so it keeps the default zero Thickness.
    /// </summary>
    public Thickness Margin { get; }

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

    public string SourceFlag
    {
        get { return _sourceFlag; }
        set
        {
            if (string.Equals(_sourceFlag, value, StringComparison.Ordinal)) return;
            _sourceFlag = value;
            OnPropertyChanged();
        }
    }

    public string DestinationFlag
    {
        get { return _destinationFlag; }
        set
        {
            if (string.Equals(_destinationFlag, value, StringComparison.Ordinal)) return;
            _destinationFlag = value;
            OnPropertyChanged();
        }
    }

	public string SourceCountryCode
	{
		get { return _sourceCountryCode; }
		set
		{
			if (string.Equals(_sourceCountryCode, value, StringComparison.Ordinal)) return;
			_sourceCountryCode = value;
			OnPropertyChanged();
		}
	}

	public string DestinationCountryCode
	{
		get { return _destinationCountryCode; }
		set
		{
			if (string.Equals(_destinationCountryCode, value, StringComparison.Ordinal)) return;
			_destinationCountryCode = value;
			OnPropertyChanged();
		}
	}

	public string SourceZipCode
	{
		get { return _sourceZipCode; }
		set
		{
			if (string.Equals(_sourceZipCode, value, StringComparison.Ordinal)) return;
			_sourceZipCode = value;
			OnPropertyChanged();
		}
	}

	public string DestinationZipCode
	{
		get { return _destinationZipCode; }
		set
		{
			if (string.Equals(_destinationZipCode, value, StringComparison.Ordinal)) return;
			_destinationZipCode = value;
			OnPropertyChanged();
		}
	}

	public string SourceCountryName
	{
		get { return _sourceCountryName; }
		set
		{
			if (string.Equals(_sourceCountryName, value, StringComparison.Ordinal)) return;
			_sourceCountryName = value;
			OnPropertyChanged();
		}
	}

	public string DestinationCountryName
	{
		get { return _destinationCountryName; }
		set
		{
			if (string.Equals(_destinationCountryName, value, StringComparison.Ordinal)) return;
			_destinationCountryName = value;
			OnPropertyChanged();
		}
	}

    /// <summary>
    /// Computed from IsAlreadySaved with no backing field. The IsAlreadySaved setter raises its
    /// change notice, because nothing else does.
    /// </summary>
    public bool IsNotAlreadySaved => !IsAlreadySaved;

    public string ActionImage
    {
        get { return _actionImage; }
        set
        {
            if (string.Equals(_actionImage, value, StringComparison.Ordinal)) return;
            _actionImage = value;
            OnPropertyChanged();
        }
    }

    public bool IsAlreadySaved
    {
        get { return _isAlreadySaved; }
        set
        {

            // Because of this guard, setting the same value again neither refreshes ActionImage
            // nor raises any notification.
            if (_isAlreadySaved == value) return;
            _isAlreadySaved = value;
            // On a change, IsNotAlreadySaved is announced first, then ActionImage is updated and
            // announced, and IsAlreadySaved itself comes last. A handler reacting to
            // IsAlreadySaved can therefore already read the new image.
            OnPropertyChanged(nameof(IsNotAlreadySaved));
            OnIsAlreadySavedChanged();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Maps the saved state to an image name: true gives "btn_user_delete" and false gives
    /// "btn_user_add". The ActionImage setter raises PropertyChanged only when the name actually
    /// differs.
    /// </summary>
    private void OnIsAlreadySavedChanged()
    {
        ActionImage = IsAlreadySaved ? "btn_user_delete" : "btn_user_add"; ;
    }

    /// <summary>
    /// Set from outside. This class never invokes it and never changes IsAlreadySaved, so the icon
    /// switches only when a caller sets IsAlreadySaved.
    /// </summary>
    public ICommand AddContactPersonCommand
    {
        get { return _addContactPersonCommand; }
        set
        {
            if (Equals(_addContactPersonCommand, value))
                return;

            _addContactPersonCommand = value;
            OnPropertyChanged();
        }
    }

    public ICommand DeleteContactPersonCommand
    {
        get { return _deleteContactPersonCommand; }
        set
        {
            if (Equals(_deleteContactPersonCommand, value))
                return;

            _deleteContactPersonCommand = value;
            OnPropertyChanged();
        }
    }

    public RelationInfo RelationInfo
    {
        get { return _relationInfo; }
        set
        {
            if (Equals(_relationInfo, value))
                return;

            _relationInfo = value;
            OnPropertyChanged();
        }
    }
    #endregion

    /// <summary>
    /// This call is needed because _isAlreadySaved starts false and the setter's guard would skip
    /// assigning false. Without it ActionImage would stay null.
    /// </summary>
    public RelationHeaderCellViewModel()
    {
        OnIsAlreadySavedChanged();
    }
}
