/*
 * Holds the bindable state of one category row: a name, a type string, an icon, a selection flag
 * and an on/off switch. Every setter returns early on an equal value and otherwise stores it and
 * notifies. SwitchStateIcon is computed from SwitchState rather than stored, so the SwitchState
 * setter notifies for both. Here IsLastInSequence only stores and notifies, and Margin changes
 * only through its own setter.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class PoisCategoryCellViewModel : BaseViewModel, ICellViewModel
    {
        private ICommand itemCommand;
        private string data;
        private bool selected;
        private Thickness margin;
        private string primaryIcon;
        private bool isLastInSequence;
        private string name;
        private string type;
        private bool switchState;

        /// <summary>
        /// Fixed tag naming which kind of cell this view model is.
        /// </summary>
        public CellType CellType => CellType.PoisCategoryCellViewModel;

        public ICommand ItemCommand
        {
            get => itemCommand;
            set
            {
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
                // Ordinal comparison: case-sensitive, and null differs from an empty string.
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
                // Thickness compares by value; it starts at zero on every side, and nothing in
                // this class assigns it, so it stays zero until a caller does.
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

        public bool SwitchState
        {
            get => switchState;
            set
            {
                if (switchState == value)
                {
                    return;
                }

                switchState = value;
                // SwitchStateIcon has no setter or backing field, so its bindings learn of the
                // change only through this explicit notification; going from false to true reports
                // the icon changing to "form_radio_on".
                OnPropertyChanged(nameof(SwitchStateIcon));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps the flag to one of two icon names: true gives "form_radio_on", and false, the
        /// default, gives "form_radio_off".
        /// </summary>
        public string SwitchStateIcon => SwitchState ? "form_radio_on" : "form_radio_off";
    }
}
