/*
 * View model for an empty spacer cell in a list of cells, whose only setting of its own is Height.
 * It fills the common cell interface with plain properties that ignore an equal value and
 * otherwise raise PropertyChanged. It assigns no command and no margin of its own.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using System.Windows.Input;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class SpacingCellViewModel : BaseViewModel, ICellViewModel
{
        private double _height;
        private ICommand _command;
        private string _data;
        private bool _selected;
        private bool _isLastInSequence;
        private string _primaryIcon;
        private string _title;

        /// <summary>
        /// Compared with == on double, so only an exactly equal value is skipped. Any other value,
        /// however close, raises PropertyChanged.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                if (_height == value)
                    return;

                _height = value;
                OnPropertyChanged();
            }
        }
        #region ICellViewModel implementation

        /// <summary>
        /// Identifies this cell kind through the shared CellType enum, in the same way as the other
        /// cell view models.
        /// </summary>
        public CellType CellType => CellType.SpacingCellViewModel;

        /// <summary>
        /// No command is assigned in this class, so ItemCommand stays null until a caller sets it,
        /// and a tap alone never changes Selected.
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
        /// It is read-only and never assigned, so the spacer keeps a zero margin on every side.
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
        #endregion
}
