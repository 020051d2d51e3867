/*
 * Backs a date cell that shows either the chosen date text (Title) or a placeholder, and colours
 * both according to validation. Description and the two colours are derived values. Title and
 * Placeholder changes recompute Description, while Title and ValidationFailed changes recompute
 * TextColor and PlaceholderColor, in each case before the changed property raises its own
 * notification. The constructor derives the colours and description once. Clear resets the cell by
 * emptying Title and then dropping the error state.
 */
using System;
using System.Windows.Input;

using GalroVex.Mobile.App.Helpers;

using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class NavigationDateCellViewModel : BaseViewModel, Interfaces.ICellViewModel
    {
        ICommand itemCommand;
        string data;
        bool selected;
        bool isLastInsequence;
        string primaryIcon;
        string title;
        string placeholder;
        bool validationFailed;
        string description;
        Microsoft.Maui.Graphics.Color textColor;
        Microsoft.Maui.Graphics.Color placeholderColor;

        public CellType CellType => CellType.NavigationDateCellViewModel;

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
            get => isLastInsequence;
            set
            {
                if (isLastInsequence == value)                
                    return;                

                isLastInsequence = value;

                OnPropertyChanged();
            }
        }

        public Microsoft.Maui.Thickness Margin { get; }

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

        /// <inheritdoc />
        /// <summary>
        /// Get/Set Title
        /// </summary>
        public string Title
        {
            get => title;
            set
            {
                // Ordinal comparison means a change from "" to " " still counts as new and reruns
                // the derivations, even though both values count as blank.
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;

                title = value;

                // Keeps Description and TextColor in step with the title.
                OnTitleChanged();
                OnValidationFailedChanged();

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Get/Set Placeholder
        /// </summary>
        public string Placeholder
        {
            get => placeholder;
            set
            {
                if (string.Equals(placeholder, value, StringComparison.Ordinal))
                    return;

                placeholder = value;

                // Only Description depends on Placeholder, and only while Title is blank.
                OnPlaceholderChanged();

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Get/Set ValidationFailed
        /// </summary>
        public bool ValidationFailed
        {
            get => validationFailed;
            set
            {
                if (validationFailed == value)
                    return;

                validationFailed = value;

                // The error flag affects only the two colours, never Description.
                OnValidationFailedChanged();

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sets both colours before any property is assigned. With no title yet, TextColor starts
        /// as the placeholder colour and PlaceholderColor as PlaceholderText.
        /// </summary>
        public NavigationDateCellViewModel()
        {
            OnValidationFailedChanged();
            OnTitleChanged();
        }

        /// <summary>
        /// A title that is null, empty or whitespace counts as no date, so Description falls back
        /// to Placeholder. For example, Title " " with Placeholder "Select" gives "Select". Both
        /// handlers share this rule, so Description is correct whichever of the two values changed.
        /// </summary>
        void OnPlaceholderChanged() => Description = string.IsNullOrWhiteSpace(Title) ? Placeholder : Title;
        void OnTitleChanged() => Description = string.IsNullOrWhiteSpace(Title) ? Placeholder : Title;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set Description
        /// </summary>
        public string Description
        {
            get => description;
            set
            {
                // Derived updates that produce the same text raise nothing, so a Title change that
                // keeps showing the placeholder does not notify Description.
                if (string.Equals(description, value, StringComparison.Ordinal))
                    return;

                description = value;

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Get/Set TextColor
        /// </summary>
        public Microsoft.Maui.Graphics.Color TextColor
        {
            get => textColor;
            set
            {
                // The static object.Equals copes with null on either side before comparing the
                // colours.
                if (Equals(textColor , value))                
                    return;                

                textColor = value;

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Get/Set PlaceholderColor
        /// </summary>
        public Microsoft.Maui.Graphics.Color PlaceholderColor
        {
            get => placeholderColor;
            set
            {
                if (Equals(placeholderColor , value))                
                    return;                

                placeholderColor = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The error state takes priority. While ValidationFailed is true, both colours are
        /// ErrorStrong whatever the title is. Otherwise TextColor is PlaceholderText for a blank
        /// title and TextPrimary for a real one, and PlaceholderColor is PlaceholderText.
        /// </summary>
        void OnValidationFailedChanged()
        {
            TextColor = ValidationFailed
                ? Helpers.Colors.ErrorStrong
                : string.IsNullOrWhiteSpace(Title)
                    ? Helpers.Colors.PlaceholderText
                    : Helpers.Colors.TextPrimary;

            PlaceholderColor = ValidationFailed
                ? Helpers.Colors.ErrorStrong
                : Helpers.Colors.PlaceholderText;
        }

        /// <summary>
        /// Empties the date and drops the error state.
        /// </summary>
        public void Clear()
        {
            // Emptying Title first switches Description to the placeholder. If an error was set,
            // TextColor stays ErrorStrong until the next line clears the flag and recomputes it as
            // PlaceholderText. If no error was set, that setter returns early, and the colour is
            // already PlaceholderText.
            Title = string.Empty;
            ValidationFailed = false;
        }
    }
}
