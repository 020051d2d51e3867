/*
 * Holds the bindable state of one selectable list cell showing a partner number with a title, two
 * address lines, a country code and an icon. Each setter skips equal values and otherwise stores
 * the value and notifies. The constructor wires ItemCommand to a handler that marks the cell
 * selected and derives the initial margin. Later changes to IsLastInSequence recompute the margin
 * before the flag itself is announced.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class PartnerNumberCellViewModel : BaseViewModel, ICellViewModel
    {
        private ICommand itemCommand;
        private string data;
        private bool selected;
        private Thickness margin;
        private string title;
        private bool isLastInSequence;
        private string primaryIcon;
        /// <summary>
        /// Stored as a 64-bit number and compared by value; it stays 0 until assigned.
        /// </summary>
        private long partnerNumber;
        private string address1;
        private string address2;
        private string countryCode;

        public CellType CellType => CellType.PartnerNumber;

        public ICommand ItemCommand
        {
            get => itemCommand;
            set
            {
                // SelectableCellTapped is private, so replacing the constructor's command with a
                // different one removes the tap-to-select behaviour this class sets up.
                if (Equals(itemCommand, value))
                {
                    return;
                }

                itemCommand = value;
                OnPropertyChanged();
            }
        }

        public string Data
        {
            get => data;
            set
            {
                // Ordinal, case-sensitive comparison; null and an empty string count as different
                // values.
                if (string.Equals(data, value, StringComparison.Ordinal))
                {
                    return;
                }

                data = value;
                OnPropertyChanged();
            }
        }

        public bool Selected
        {
            get => selected;
            set
            {
                // Because of this guard, tapping a cell that is already selected raises no further
                // notification.
                if (selected == value)
                {
                    return;
                }

                selected = value;
                OnPropertyChanged();
            }
        }

        public Thickness Margin
        {
            get => margin;
            set
            {
                if (margin == value)
                {
                    return;
                }

                margin = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                OnPropertyChanged();
            }
        }

        public bool IsLastInSequence
        {
            get => isLastInSequence;
            set
            {
                if (isLastInSequence == value)
                {
                    return;
                }

                isLastInSequence = value;
                // Margin is updated first so listeners of this flag see the new margin; switching
                // to true turns (0, 1, 0, 0) into (0, 1, 0, 1).
                OnIsLastInSequenceChanged();
                OnPropertyChanged();
            }
        }

        private void OnIsLastInSequenceChanged()
        {
            // Left, top, right, bottom: every cell keeps a 1-unit top edge, and only the last one
            // adds a 1-unit bottom edge.
            Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
        }

        public string PrimaryIcon
        {
            get => primaryIcon;
            set
            {
                if (string.Equals(primaryIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                primaryIcon = value;
                OnPropertyChanged();
            }
        }

        public long PartnerNumber
        {
            get => partnerNumber;
            set
            {
                if (partnerNumber == value)
                {
                    return;
                }

                partnerNumber = value;
                OnPropertyChanged();
            }
        }

        public string Address1
        {
            get => address1;
            set
            {
                if (string.Equals(address1, value, StringComparison.Ordinal))
                {
                    return;
                }

                address1 = value;
                OnPropertyChanged();
            }
        }

        public string Address2
        {
            get => address2;
            set
            {
                if (string.Equals(address2, value, StringComparison.Ordinal))
                {
                    return;
                }

                address2 = value;
                OnPropertyChanged();
            }
        }

        public string CountryCode
        {
            get => countryCode;
            set
            {
                if (string.Equals(countryCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                countryCode = value;
                OnPropertyChanged();
            }
        }

        public PartnerNumberCellViewModel()
        {
            // A Command built from an Action alone takes no parameter and has no can-execute
            // check, so every execution calls SelectableCellTapped.
            ItemCommand = new Command(SelectableCellTapped);
            // Runs while IsLastInSequence is still false, so Margin starts at (0, 1, 0, 0).
            OnIsLastInSequenceChanged();
        }

        /// <summary>
        /// Only ever sets Selected to true; nothing in this class sets it back to false.
        /// </summary>
        private void SelectableCellTapped()
        {
            Selected = true;
        }
    }
}
