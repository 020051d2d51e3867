/*
 * Backs a tappable entry cell that shows a chosen value (Title) or its placeholder, with an
 * optional leading icon and a trailing icon whose name and size depend on whether a value is
 * present. Title drives most derived state: IsEmpty, TextColor, SecondaryIcon, SecondaryIconSize
 * and Description are recomputed from it. PrimaryIcon drives PrimaryIconVisible, and
 * ValidationFailed drives TextColor. RemoveEntryCommand runs Clear, which resets the icon, title
 * and error state and then invokes the OnClearButtonTapped callback if one is set. The owner is
 * therefore notified only after the cell is already empty.
 */
using System;
using System.Windows.Input;

using GalroVex.Mobile.App.Helpers;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class NavigationEntryCellViewModel : BaseViewModel, Interfaces.ICellViewModel
    {
        /// <summary>
        /// On a fresh instance, the calls set PrimaryIconVisible to false for the empty icon and
        /// Description to the empty placeholder. With a null Title, TextColor becomes
        /// PlaceholderText, SecondaryIcon becomes "form_input_select" and SecondaryIconSize becomes
        /// 22. OnTitleChanged repeats the TextColor and Description work, so its values are the
        /// ones that hold.
        /// </summary>
        public NavigationEntryCellViewModel()
        {
            OnPrimaryIconChanged();
            OnPlaceholderChanged();
            OnValidationFailedChanged();
            OnTitleChanged();
        }

        public CellType CellType => CellType.NavigationEntry;

        /// Get/Set CountryIsoCode
        string countryIsoCode = string.Empty;

        public string CountryIsoCode
        {
            get => countryIsoCode;
            set
            {
                if (String.Equals(countryIsoCode, value, StringComparison.Ordinal))                
                    return;                

                countryIsoCode = value;

                OnPropertyChanged();
            }
        }

        string data;

        public string Data
        {
            get => data;
            set
            {
                if (String.Equals(data, value, StringComparison.Ordinal))                
                    return;                

                data = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starting from "" means the constructor's fallback to an empty Placeholder raises no
        /// change.
        /// </summary>
        string description = string.Empty;

        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value, StringComparison.Ordinal))
                    return;

                description = value;

                OnPropertyChanged();
            }
        }

        string title;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set Title
        /// </summary>
        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;

                title = value;

                // IsEmpty has no backing field, so its change is raised here by hand whenever
                // Title actually changes.
                OnPropertyChanged(nameof(IsEmpty));

                OnTitleChanged();

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null, empty and whitespace-only titles all count as empty, the same test the derived
        /// properties use.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(Title);

        bool isLastInsequence;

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

        ICommand itemCommand;

        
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
        public Microsoft.Maui.Thickness Margin { get; }

        Action onClearButtonTapped ;

        public Action OnClearButtonTapped
        {
            get => onClearButtonTapped;
            set
            {
                // Delegate equality compares target and method, so assigning an equal delegate
                // raises nothing.
                if (Equals(onClearButtonTapped , value))
                    return;

                onClearButtonTapped = value;

                // Also raises a change for RemoveEntryCommand, so bindings re-read the command
                // after a new callback is set.
                OnPropertyChanged(nameof(RemoveEntryCommand));
                OnPropertyChanged();
            }
        }
        string placeholder = string.Empty;

       
        public string Placeholder
        {
            get => placeholder;
            set
            {
                if (string.Equals(placeholder, value, StringComparison.Ordinal))                
                    return;                

                placeholder = value;

                OnPlaceholderChanged();

                OnPropertyChanged();
            }
        }
        string primaryIcon = string.Empty;

        public string PrimaryIcon
        {
            get => primaryIcon;
            set
            {
                if (string.Equals(primaryIcon, value, StringComparison.Ordinal))                
                    return;                

                primaryIcon = value;

                // Visibility is recomputed before PrimaryIcon's own notification, so a
                // whitespace-only icon name leaves the icon hidden.
                OnPrimaryIconChanged();

                OnPropertyChanged();
            }
        }

        bool primaryIconVisible;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set PrimaryIconVisible
        /// </summary>
        public bool PrimaryIconVisible
        {
            get => primaryIconVisible;
            set
            {
                if (primaryIconVisible == value)
                    return;

                primaryIconVisible = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created on the first read of RemoveEntryCommand and reused afterwards. Executing it
        /// calls Clear, and any command parameter is ignored.
        /// </summary>
        Command removeEntryCommand;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set RemoveEntryCommand
        /// </summary>
        public Command RemoveEntryCommand => removeEntryCommand ?? (removeEntryCommand = new Command(Clear));

        /// Get/Set SecondaryIcon
        private string secondaryIcon = string.Empty;
        public string SecondaryIcon
        {
            get => secondaryIcon;
            set
            {
                if (String.Equals(secondaryIcon, value, StringComparison.Ordinal))                
                    return;                

                secondaryIcon = value;

                OnPropertyChanged();
            }
        }

        double secondaryIconSize;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set SecondaryIconSize
        /// </summary>
        public double SecondaryIconSize
        {
            get => secondaryIconSize;
            set
            {
                if (secondaryIconSize == value)
                    return;

                secondaryIconSize = value;

                OnPropertyChanged();
            }
        }

        bool selected;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set Selected
        /// </summary>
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

        Microsoft.Maui.Graphics.Color textColor;

        /// <inheritdoc />
        /// <summary>
        /// Get/Set TextColor
        /// </summary>
        public Microsoft.Maui.Graphics.Color TextColor
        {
            get => textColor;
            set
            {
                if (Equals(textColor , value))                
                    return;                

                textColor = value;

                OnPropertyChanged();
            }
        }

        public void Clear()
        {
            // Clearing PrimaryIcon hides it through PrimaryIconVisible. Clearing Title restores
            // "form_input_select" at size 22 and shows the placeholder.
            PrimaryIcon = string.Empty;
            Title = string.Empty;
            // If an error was set, TextColor is still ErrorStrong after the Title reset; clearing
            // the flag recomputes it to PlaceholderText.
            ValidationFailed = false;

            // The callback runs last, after every property has been reset, and is skipped when
            // none is set.
            OnClearButtonTapped?.Invoke();
        }

        /// <summary>
        /// Description follows Placeholder only while Title is blank.
        /// </summary>
        void OnPlaceholderChanged() => Description = string.IsNullOrWhiteSpace(Title) ? Placeholder : Title;

        void OnPrimaryIconChanged() => PrimaryIconVisible = !string.IsNullOrWhiteSpace(PrimaryIcon);

        void OnTitleChanged()
        {
            // Example: a filled title with no error gives TextPrimary, "header_formdelete" at size
            // 11 and Description equal to Title. A blank title gives PlaceholderText,
            // "form_input_select" at size 22 and Description equal to Placeholder. An error forces
            // ErrorStrong whatever the title is.
            TextColor = ValidationFailed ? Helpers.Colors.ErrorStrong : string.IsNullOrWhiteSpace(Title) ? Helpers.Colors.PlaceholderText : Helpers.Colors.TextPrimary;
            SecondaryIcon = string.IsNullOrWhiteSpace(Title) ? "form_input_select" : "header_formdelete";
            SecondaryIconSize = string.IsNullOrWhiteSpace(Title) ? 22 : 11;
            Description = string.IsNullOrWhiteSpace(Title) ? Placeholder : Title;
        }

        bool validationFailed;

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

                // Only TextColor depends on the error flag; Description and the icons stay as they
                // are.
                OnValidationFailedChanged();

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Uses the same colour rule as OnTitleChanged, so TextColor agrees whichever of Title or
        /// ValidationFailed changed last.
        /// </summary>
        void OnValidationFailedChanged() =>
            TextColor = ValidationFailed
                ? Helpers.Colors.ErrorStrong
                : string.IsNullOrWhiteSpace(Title)
                    ? Helpers.Colors.PlaceholderText
                    : Helpers.Colors.TextPrimary;

        /// Get/Set UiTestAutomationId
        string uiTestAutomationId;

        public string UiTestAutomationId
        {
            get => uiTestAutomationId;
            set
            {
                if (String.Equals(uiTestAutomationId, value, StringComparison.Ordinal))                
                    return;                

                uiTestAutomationId = value;

                OnPropertyChanged();
            }
        }
    }
}
