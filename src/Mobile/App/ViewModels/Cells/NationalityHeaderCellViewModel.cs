/*
 * Holds the bindable state for a nationality header cell: a command, a data string, selection and
 * end-of-sequence flags, and an icon, title and text for the header. Each setter stores the new
 * value and raises PropertyChanged only when the value differs from the stored one, so assigning
 * the same value twice refreshes no binding. CellType always returns the same enum member for this
 * class. No property here derives another, so the order of assignment does not matter.
 */
using System;
using System.Windows.Input;

using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class NationalityHeaderCellViewModel : BaseViewModel, Interfaces.ICellViewModel
    {
        ICommand itemCommand;
        string data;
        bool selected;
        bool isLastInsequence;
        string primaryIcon;
        string headerTitle;
        string headerText;

        /// <summary>
        /// Fixed per class, so every instance reports the same cell type whatever its other values.
        /// </summary>
        public CellType CellType { get { return CellType.NationalityHeaderCellViewModel; } }

        public ICommand ItemCommand
        {
            get { return itemCommand; }
            set
            {
                // This is the static object.Equals, so null on either side is handled without
                // throwing, and reassigning the same command instance raises nothing.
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
                // Ordinal comparison treats null and null as equal but null and an empty string as
                // different, so going from null to "" still raises a change.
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
                // Bool flags raise PropertyChanged only on a real flip.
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

                OnPropertyChanged();
            }
        }

        public Microsoft.Maui.Thickness Margin { get; }
        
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
		
		/// Get/Set HeaderTitle
        public string HeaderTitle
        {
            get { return headerTitle; }
            set
            {
                if (String.Equals(headerTitle, value, StringComparison.Ordinal))
                    return;

                headerTitle = value;

                OnPropertyChanged();
            }
        }
		
		/// Get/Set HeaderText
        public string HeaderText
        {
            get { return headerText; }
            set
            {
                if (String.Equals(headerText, value, StringComparison.Ordinal))
                    return;

                headerText = value;

                OnPropertyChanged();
            }
        }
    }
}
