/*
 * Backs one row of a fleet trucking orders list as a bindable cell view model. Each setter
 * compares the new value with the stored one and raises OnPropertyChanged only when they differ,
 * so assigning the same values again causes no UI refresh. The row reports a fixed CellType
 * through the ICellViewModel contract.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;

namespace GalroVex.Mobile.App.ViewModels.LoadDetails.LoadDetailsInfo.Cells
{
    public class FleetTruckingOrdersListCellViewModel : BaseViewModel, ICellViewModel
    {
        #region Property

        /// <summary>
        /// Every instance of this class reports the same value, so it identifies the row kind
        /// rather than a particular row.
        /// </summary>
        public CellType CellType => CellType.FleetTruckingOrdersListCellViewModel;

        private ICommand _itemCommand;
        /// <summary>
        /// The command is only stored and announced here; what runs when it fires depends on
        /// whoever assigns it.
        /// </summary>
        public ICommand ItemCommand
        {
            get => _itemCommand;
            set
            {
                if (Equals(_itemCommand, value))
                {
                    return;
                }

                _itemCommand = value;
                OnPropertyChanged(nameof(ItemCommand));
            }
        }
        
        private string _data;
        public string Data
        {
            get => _data;
            set
            {
                // The comparison is ordinal, so text that differs only in case counts as a change
                // and raises a notification.
                if (string.Equals(_data, value, StringComparison.Ordinal))
                {
                    return;
                }

                _data = value;
                OnPropertyChanged(nameof(Data));
            }
        }

        private bool _selected;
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
                OnPropertyChanged(nameof(Selected));
            }
        }

        private bool _isLastInSequence;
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
                OnPropertyChanged(nameof(IsLastInSequence));
            }
        }

        /// <summary>
        /// It is get-only and nothing assigns it, so it stays at the default Thickness (all sides
        /// zero) for every instance.
        /// </summary>
        public Thickness Margin { get; }

        private string _date;
        public string Date
        {
            get => _date;
            set
            {
                if (string.Equals(_date, value, StringComparison.Ordinal))
                {
                    return;
                }

                _date = value;
                OnPropertyChanged(nameof(Date));
            }
        }

        private string _id;
        public string Id
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value, StringComparison.Ordinal))
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        private string _status;
        public string Status
        {
            get => _status;
            set
            {
                if (string.Equals(_status, value, StringComparison.Ordinal))
                {
                    return;
                }

                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        private string _trailerPlate;

        public string TrailerPlate
        {
            // The raw text is stored and upper-cased on each read using the current culture; a
            // null plate stays null.
            get => _trailerPlate?.ToUpper();
            set
            {
                // The comparison runs on the raw stored text, not the upper-cased view, so
                // replacing "ab1" with "AB1" raises a notification even though the bound text
                // looks the same.
                if (string.Equals(_trailerPlate, value, StringComparison.Ordinal))
                {
                    return;
                }

                _trailerPlate = value;
                OnPropertyChanged(nameof(TrailerPlate));
            }
        }
        #endregion

        /// <summary>
        /// It takes no arguments and does nothing; all state arrives through the property setters.
        /// </summary>
        public FleetTruckingOrdersListCellViewModel()
        {

        }
    }
}
