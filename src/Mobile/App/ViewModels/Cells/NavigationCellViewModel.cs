/*
 * Backs a plain navigation cell whose Margin follows its IsLastInSequence flag. Every cell keeps a
 * 1-unit top margin, and the last one also gets a 1-unit bottom margin. The flag's setter
 * recomputes Margin before raising its own change. The constructor applies the same rule once, so
 * a new cell starts at top 1, bottom 0 instead of the all-zero default thickness. The remaining
 * properties only store values and notify when they differ.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;

using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class NavigationCellViewModel : BaseViewModel, Interfaces.ICellViewModel
    {
        ICommand itemCommand;
        string data;
        bool selected;
        bool isLastInsequence;
        Microsoft.Maui.Thickness margin;
        string primaryIcon;

        public CellType CellType => CellType.Navigation;

        public ICommand ItemCommand
        {
            get => itemCommand;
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
            get => data;
            set
            {
                // Ordinal comparison: null and "" count as different values.
                if (String.Equals(data, value, StringComparison.Ordinal))                
                    return;                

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
                    return;
                

                selected = value;

                OnPropertyChanged();
            }
        }

        public bool IsLastInSequence
        {
            get => isLastInsequence;
            set
            {
                if (isLastInsequence == value)                
                    return;

                isLastInsequence = value;

                // Margin is updated before the flag's notification, so listeners of the flag see
                // the final margin.
                OnIsLastInSequenceChanged();

                OnPropertyChanged();
            }
        }

        public NavigationCellViewModel()
        {
            // Without this call Margin would stay all zero until the flag first changed.
            OnIsLastInSequenceChanged();
        }

        /// <summary>
        /// Example: a last cell gets (0,1,0,1) and any other cell gets (0,1,0,0).
        /// </summary>
        void OnIsLastInSequenceChanged()
        {
            Margin = IsLastInSequence 
                ? new Microsoft.Maui.Thickness(0, 1, 0, 1) 
                : new Microsoft.Maui.Thickness(0, 1, 0, 0);
        }

        public Microsoft.Maui.Thickness Margin
        {
            get => margin;
            set
            {
                // Thickness compares by value, so an equal margin raises nothing.
                if (margin == value)                
                    return;                

                margin = value;

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Get/Set PrimaryIcon
        /// </summary>
        public string PrimaryIcon
        {
            get => primaryIcon;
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
