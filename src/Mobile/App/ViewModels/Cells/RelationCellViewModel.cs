/*
 * View model for one list cell showing a relation from a source country to a destination country.
 * Each side has a bold native country name, an optional postal code in parentheses and a flag
 * icon. The constructor gets the country service from the app's service provider and wires
 * ItemCommand to toggle Selected. Callers fill the display by awaiting SetData, which looks up
 * each country and then its flag through that service, one call after another, and replaces the
 * four FormattedString properties. Every setter ignores an equal value and otherwise raises
 * PropertyChanged for bindings.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Services;
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using System.Windows;
using GalroVex.Mobile.App.Interfaces.Services;

namespace GalroVex.Mobile.App.ViewModels.Cells;
public class RelationCellViewModel : BaseViewModel, ICellViewModel
{
    #region -- Fields --
    /// <summary>
    /// Backing store for the private _countriesService property, and SetData makes every service
    /// call through that property.
    /// </summary>
    private ICountryService _countryService;
    private ICommand _command;
    private string _data;
    private bool _selected;
    private bool _isLastInSequence;
    private string _primaryIcon;
    private string _title;
    private FormattedString _source;
    private FormattedString _destination;
    private FormattedString _sourceZip;
    private FormattedString _destinationZip;
    private string _sourceFlag;
    private string _destinationFlag;
    #endregion
    #region -- Overrider methods --
    public RelationCellViewModel()
    {
        // This is resolved once per instance, and SetData calls methods on it without a null
        // check, so the service must be registered before any cell is created.
        _countriesService = App.ServiceProvider.GetService(typeof(ICountryService)) as CountryService;

        // A tap flips Selected through SelectableCellTapped, and because ItemCommand has a public
        // setter a caller can still replace it.
        ItemCommand = new Command(SelectableCellTapped);
    }
    #endregion
    #region -- Services  --

    private ICountryService _countriesService
    {
        get => _countryService;
        set
        {
            if (Equals(_countryService, value))
                return;

            _countryService = value;
            OnPropertyChanged();
        }
    }
    #endregion
    #region -- ICellViewModel implementation --

    public CellType CellType => CellType.Relation;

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
    /// It is read-only and never assigned, so it keeps its default of zero on every side.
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
    public FormattedString Source
    {
        get { return _source; }
        set
        {
            if (Equals(_source, value)) return;
            _source = value;
            OnPropertyChanged();
        }
    }

    public FormattedString Destination
    {
        get { return _destination; }
        set
        {
            if (Equals(_destination, value)) return;
            _destination = value;
            OnPropertyChanged();
        }
    }

    public FormattedString SourceZip
    {
        get { return _sourceZip; }
        set
        {
            if (Equals(_sourceZip, value)) return;
            _sourceZip = value;
            OnPropertyChanged();
        }
    }

    public FormattedString DestinationZip
    {
        get { return _destinationZip; }
        set
        {
            if (Equals(_destinationZip, value)) return;
            _destinationZip = value;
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
    #endregion
    #region -- Public methods --
    /// <summary>
    /// Rebuilds all display properties for one relation. Callers must await it because the four
    /// service lookups run in order and the properties are complete only after the last one. For
    /// example, sourceZip "10115" and an empty destiantionZip give SourceZip " (10115)" and a
    /// DestinationZip with no spans.
    /// </summary>
    public async Task SetData(string sourceCountryCode, string sourceZip, string destinationCountryCode, string destiantionZip)
    {
        //Source Country
        //---
        Source = new FormattedString();
        // New empty instances are assigned before any await, so during the lookups a bound view
        // shows blanks rather than the previous relation.
        SourceZip = new FormattedString();
        // If no country comes back for the code, the null-conditional leaves the span text null,
        // so the name shows empty instead of throwing.
        Source.Spans.Add(new Span { Text = (await _countriesService.GetCountry(sourceCountryCode))?.NativeName, FontAttributes = FontAttributes.Bold, FontSize = 15, FontFamily = "Roboto"});
		// A null, empty or whitespace-only postal code adds no span and leaves SourceZip empty.
		// Any other code is wrapped with a leading space, so "10115" becomes " (10115)".
		if(!string.IsNullOrWhiteSpace(sourceZip))
            SourceZip.Spans.Add(new Span { Text = $" ({sourceZip})", FontSize = 15, FontFamily = "Roboto" });

        // The flag is requested only after the name lookup has finished, so the two calls never
        // overlap.
        SourceFlag = await _countriesService.GetFlagIcon(sourceCountryCode, true);

        //Destination Country
        //---
        Destination = new FormattedString();
        // The destination side repeats the source steps and starts only after the source flag has
        // been fetched.
        DestinationZip = new FormattedString();
        Destination.Spans.Add(new Span { Text = (await _countriesService.GetCountry(destinationCountryCode))?.NativeName, FontAttributes = FontAttributes.Bold, FontSize = 15, FontFamily = "Roboto" });
        if (!string.IsNullOrWhiteSpace(destiantionZip))
            DestinationZip.Spans.Add(new Span { Text = $" ({destiantionZip})", FontSize = 15, FontFamily = "Roboto" });

        DestinationFlag = await _countriesService.GetFlagIcon(destinationCountryCode, true);
    }
    #endregion
    #region -- Private helpers --
    /// <summary>
    /// ItemCommand runs this on each tap. The value always changes, so every tap raises
    /// PropertyChanged for Selected.
    /// </summary>
    private void SelectableCellTapped()
    {
        Selected = !Selected;
    }
    #endregion
}
