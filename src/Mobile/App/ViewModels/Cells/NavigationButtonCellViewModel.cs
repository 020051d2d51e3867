/*
 * Backs a navigation button cell whose outer margin depends on where it sits in a run of cells.
 * The IsFirstInSequence and IsLastInSequence setters each recompute Margin before announcing their
 * own change. The constructor runs the same rule once, so Margin has a value before either flag is
 * set. Title, IsEnabled, IsVisible, PrimaryIcon and the common cell properties only store values
 * and notify on change. IsEnabled and IsVisible start true, so a new button is active and shown.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class NavigationButtonCellViewModel : BaseViewModel, Interfaces.ICellViewModel
    {
        ICommand itemCommand;
        string data;
        bool selected;
        bool isLastInsequence;
        string title;
        bool isEnabled = true;
        bool isVisible = true;
        Microsoft.Maui.Thickness margin;

        public CellType CellType => CellType.NavigationButton;

        public ICommand ItemCommand
        {
            get { return itemCommand; }
            set
            {
                if (Equals(itemCommand, value))
                    return;

                itemCommand = value;

                OnPropertyChanged();
            }
        }

        public string Data
        {
            get { return data; }
            set
            {
                if (String.Equals(data, value, StringComparison.Ordinal)) 
                    return;

                data = value;

                OnPropertyChanged();
            }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) 
                    return;

                selected = value;

                OnPropertyChanged();
            }
        }

        public bool IsLastInSequence
        {
            get { return isLastInsequence; }
            set
            {
                if (isLastInsequence == value)
                    return;

                isLastInsequence = value;

                // Margin is recomputed first, so a listener reacting to IsLastInSequence already
                // sees the matching margin.
                OnIsLastInSequenceChanged();

                OnPropertyChanged();
            }
        }

        bool isFirstInSequence;

        public bool IsFirstInSequence
        {
            get { return isFirstInSequence; }
            set
            {
                if (isFirstInSequence == value)
                    return;

                isFirstInSequence = value;

                // Same ordering as for the last flag: the margin is settled before the flag's own
                // notification.
                OnIsFirstInSequenceChanged();

                OnPropertyChanged();
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                if (String.Equals(title, value, StringComparison.Ordinal)) 
                    return;

                title = value;

                OnPropertyChanged();
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;

                isEnabled = value;

                OnPropertyChanged();
            }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                if (isVisible == value)
                    return;

                isVisible = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// With both flags at their false defaults, this sets Margin to a zero thickness. Both
        /// calls compute the same value, so the second call changes nothing.
        /// </summary>
        public NavigationButtonCellViewModel()
        {
            OnIsLastInSequenceChanged();
            OnIsFirstInSequenceChanged();
        }
        
        public Microsoft.Maui.Thickness Margin
        {
            get { return margin; }
            set
            {
                // Thickness is compared by value, so a newly built but equal margin raises no
                // change.
                if (margin == value)
                    return;

                margin = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Being first takes priority over being last. Both true gives 10 on top only. First alone
        /// gives top 10, last alone gives bottom 10, and neither gives zero on all sides.
        /// </summary>
        void OnIsLastInSequenceChanged()
        {
            Margin = IsFirstInSequence
                ? new Microsoft.Maui.Thickness(0, 10, 0, 0)
                : IsLastInSequence
                    ? new Microsoft.Maui.Thickness(0, 0, 0, 10)
                    : new Microsoft.Maui.Thickness(0);
        }

        /// <summary>
        /// Uses the same formula as the last-in-sequence handler, so the margin reflects both flags
        /// whichever one changed. For example, clearing IsFirstInSequence while IsLastInSequence is
        /// true moves the margin from top 10 to bottom 10.
        /// </summary>
        void OnIsFirstInSequenceChanged()
        {
            Margin = IsFirstInSequence
                ? new Microsoft.Maui.Thickness(0, 10, 0, 0)
                : IsLastInSequence
                    ? new Microsoft.Maui.Thickness(0, 0, 0, 10)
                    : new Microsoft.Maui.Thickness(0);
        }

        string primaryIcon;

        /// Get/Set PrimaryIcon
        public string PrimaryIcon
        {
            get { return primaryIcon; }
            set
            {
                if (String.Equals(primaryIcon, value, StringComparison.Ordinal))
                    return;

                primaryIcon = value;

                OnPropertyChanged();
            }
        }
    }
}
