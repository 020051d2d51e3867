/*
 * Holds the bindable state of one point-of-interest list row: coordinates, a distance already held
 * as text, a name and address parts, an id, a type string, an icon, a command and selection. Each
 * setter compares with the stored value, returns if they are equal, and otherwise stores the value
 * and notifies. Margin follows IsLastInSequence through OnIsLastInSequenceChanged. Because the
 * class sets no initial margin, Margin stays zero on every side until the flag is first set to
 * true or Margin is assigned directly.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class PoisCellViewModel : BaseViewModel, ICellViewModel
    {
        private ICommand itemCommand;
        private string data;
        private bool selected;
        private Thickness margin;
        private string primaryIcon;
        private bool isLastInSequence;
        private double latitude;
        private double longitude;
        private string airDistance;
        private string name;
        private string address;
        private string zipCode;
        private string city;
        private string country;
        private string addressDetails;
        private string id;
        private string type;

        /// <summary>
        /// Fixed tag naming which kind of cell this view model is.
        /// </summary>
        public CellType CellType => CellType.PoisCellViewModel;

        public ICommand ItemCommand
        {
            get => itemCommand;
            set
            {
                // Static object.Equals treats two nulls as equal and otherwise uses the stored
                // command's own Equals.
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
                // Ordinal, case-sensitive comparison; null and an empty string count as different.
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
                // Thickness compares by value, so reassigning the same margin raises nothing.
                if (margin == value)
                {
                    return;
                }

                margin = value;
                OnPropertyChanged();
            }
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
                // Margin is derived first so listeners of IsLastInSequence already see it. Because
                // the guard above skips equal values, assigning false to a fresh instance leaves
                // Margin at zero rather than (0, 1, 0, 0).
                OnIsLastInSequenceChanged();
                OnPropertyChanged();
            }
        }

        private void OnIsLastInSequenceChanged()
        {
            // Left, top, right, bottom: true yields (0, 1, 0, 1) and false yields (0, 1, 0, 0), so
            // only the last row has a bottom edge.
            Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
        }

        public double Latitude
        {
            get => latitude;
            set
            {
                // Plain double equality: NaN never equals itself, so assigning NaN notifies every
                // time, while 0.0 and -0.0 are equal and the second assignment is skipped.
                if (latitude == value)
                {
                    return;
                }

                latitude = value;
                OnPropertyChanged();
            }
        }

        public double Longitude
        {
            get => longitude;
            set
            {
                // Same double comparison as Latitude, with the same NaN and signed-zero behaviour.
                if (longitude == value)
                {
                    return;
                }

                longitude = value;
                OnPropertyChanged();
            }
        }

        public string AirDistance
        {
            get => airDistance;
            set
            {
                // Held as text, so nothing is parsed or rounded here; two strings that differ only
                // in formatting, such as "1.0" and "1", count as different values and notify.
                if (string.Equals(airDistance, value, StringComparison.Ordinal))
                {
                    return;
                }

                airDistance = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                OnPropertyChanged();
            }
        }

        public string Address
        {
            get => address;
            set
            {
                if (string.Equals(address, value, StringComparison.Ordinal))
                {
                    return;
                }

                address = value;
                OnPropertyChanged();
            }
        }

        public string ZipCode
        {
            get => zipCode;
            set
            {
                // Kept as a string, so leading zeros survive and are compared character by
                // character.
                if (string.Equals(zipCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                zipCode = value;
                OnPropertyChanged();
            }
        }

        public string City
        {
            get => city;
            set
            {
                if (string.Equals(city, value, StringComparison.Ordinal))
                {
                    return;
                }

                city = value;
                OnPropertyChanged();
            }
        }

        public string Country
        {
            get => country;
            set
            {
                if (string.Equals(country, value, StringComparison.Ordinal))
                {
                    return;
                }

                country = value;
                OnPropertyChanged();
            }
        }

        public string AddressDetails
        {
            get => addressDetails;
            set
            {
                if (string.Equals(addressDetails, value, StringComparison.Ordinal))
                {
                    return;
                }

                addressDetails = value;
                OnPropertyChanged();
            }
        }

        public string Id
        {
            get => id;
            set
            {
                // Compared ordinally like the other strings, so an id that differs only in letter
                // case counts as a new value and notifies.
                if (string.Equals(id, value, StringComparison.Ordinal))
                {
                    return;
                }

                id = value;
                OnPropertyChanged();
            }
        }

        public string Type
        {
            get => type;
            set
            {
                if (string.Equals(type, value, StringComparison.Ordinal))
                {
                    return;
                }

                type = value;
                OnPropertyChanged();
            }
        }
    }
}
