/*
 * Holds the bindable state of one navigation list cell: a command, an opaque string payload,
 * selection, title, subtitle, two visibility flags, an icon name and a margin. Every setter
 * compares the new value with the stored one and returns early when they are equal, so change
 * notifications fire only on real changes. The margin is derived from IsLastInSequence, once in
 * the constructor and again whenever that flag flips.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class NavigationGpmDocsCellViewModel : BaseViewModel, ICellViewModel
    {
        private ICommand itemCommand;
        private string data;
        private bool selected;
        private bool isLastInSequence;
        private string title;
        private string subtitle;
        private bool isExclamationVisible;
        private bool isPrimaryIconVisible;
        private Thickness margin;
        private string primaryIcon;

        /// <summary>
        /// Fixed tag naming which kind of cell this view model is; it does not depend on any
        /// instance state.
        /// </summary>
        public CellType CellType => CellType.GpmDocsNavigationCellViewModel;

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
                // Ordinal comparison is case-sensitive and culture-free, and treats null and empty
                // as different, so switching between null and an empty string still notifies.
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
                // Margin is recomputed before the IsLastInSequence notification goes out, so a
                // listener reacting to that notification already sees the matching margin.
                OnIsLastInSequenceChanged();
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

        public string Subtitle
        {
            get => subtitle;
            set
            {
                if (string.Equals(subtitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                subtitle = value;
                OnPropertyChanged();
            }
        }

        public bool IsExclamationVisible
        {
            get => isExclamationVisible;
            set
            {
                if (isExclamationVisible == value)
                {
                    return;
                }

                isExclamationVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsPrimaryIconVisible
        {
            get => isPrimaryIconVisible;
            set
            {
                if (isPrimaryIconVisible == value)
                {
                    return;
                }

                isPrimaryIconVisible = value;
                OnPropertyChanged();
            }
        }

        public NavigationGpmDocsCellViewModel()
        {
            // Fields start at their defaults, so this call runs with IsLastInSequence false and
            // moves Margin from zero to (0, 1, 0, 0), giving a new cell its top gap.
            OnIsLastInSequenceChanged();
        }

        private void OnIsLastInSequenceChanged()
        {
            // Thickness takes left, top, right, bottom: every cell keeps a 1-unit top edge, and
            // only the last in a sequence also gets a 1-unit bottom edge, so true yields (0, 1, 0,
            // 1).
            Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
        }

        public Thickness Margin
        {
            get => margin;
            set
            {
                // Thickness compares by value, so assigning an equal margin again raises nothing.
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
    }
}
