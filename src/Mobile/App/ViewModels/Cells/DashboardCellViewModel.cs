/*
 * Holds the bindable state of one dashboard tile: title, color, icon, to-do badge, add command,
 * test automation id and bonus-shop flags. Each setter ignores unchanged values and otherwise
 * raises a change notification. The only derived value is Margin, computed from
 * DashboardCellPosition so that left- and right-column tiles get mirrored spacing; the position
 * setter therefore also announces Margin. Nothing in the class ties the badge flag to the count or
 * the two bonus-shop flags to each other, so callers must set each one.
 */
using System;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class DashboardCellViewModel : BaseViewModel
    {
        #region Properties
        Command _addCommand;
        /// <summary>
        /// Typed as the concrete Command rather than ICommand. Equality is by reference, so only a
        /// different command object notifies.
        /// </summary>
        public Command AddCommand
        {
            get
            {
                return _addCommand;
            }
            set
            {
                if (Equals(_addCommand, value))
                {
                    return;
                }
                _addCommand = value;
                OnPropertyChanged(nameof(AddCommand));
            }
        }

        string _secondaryIcon;
        public string SecondaryIcon
        {
            get
            {
                return _secondaryIcon;
            }
            set
            {
                if (string.Equals(_secondaryIcon, value, StringComparison.Ordinal))
                {
                    return;
                }
                _secondaryIcon = value;
                OnPropertyChanged(nameof(SecondaryIcon));
            }
        }

        bool _showTodoBadge;
        public bool ShowTodoBadge
        {
            get
            {
                return _showTodoBadge;
            }
            set
            {
                if (_showTodoBadge == value)
                {
                    return;
                }
                _showTodoBadge = value;
                OnPropertyChanged(nameof(ShowTodoBadge));
            }
        }

        string _todoItemsNumber;
        /// <summary>
        /// Held as text and compared ordinally, so "3" and "03" count as different values. Setting
        /// it does not change ShowTodoBadge.
        /// </summary>
        public string TodoItemsNumber
        {
            get
            {
                return _todoItemsNumber;
            }
            set
            {
                if (string.Equals(_todoItemsNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                _todoItemsNumber = value;
                OnPropertyChanged(nameof(TodoItemsNumber));
            }
        }

        DashboardCellPosition _dashboardCellPosition;
        public DashboardCellPosition DashboardCellPosition
        {
            get
            {
                return _dashboardCellPosition;
            }
            set
            {
                if (_dashboardCellPosition == value)
                {
                    return;
                }
                _dashboardCellPosition = value;
                // Margin has no backing field, so the view only picks up the new spacing when this
                // notification is raised.
                OnPropertyChanged(nameof(Margin));
                OnPropertyChanged(nameof(DashboardCellPosition));
            }
        }

        public Thickness Margin
        {
            get
            {
                // Thickness arguments are left, top, right, bottom. A left tile gets 10 on the
                // screen edge and 5 inward, a right tile the reverse. Two neighbouring tiles
                // therefore meet with 5 + 5 = 10, which matches the outer edges.
                switch (DashboardCellPosition)
                {
                    case DashboardCellPosition.Left:
                        return new Thickness(10, 5, 5, 5);

                    // Any position other than Left, including a default or unknown value,
                    // uses the second-column spacing.
                    default:
                    case DashboardCellPosition.Right:
                        return new Thickness(5, 5, 10, 5);
                }
            }
        }

        FormattedString _title;
        /// <summary>
        /// FormattedString is compared by reference: assigning a new instance raises Title changed,
        /// while editing the spans of the current instance does not go through this setter.
        /// </summary>
        public FormattedString Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (Equals(_title, value))
                {
                    return;
                }
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        Color _dashboardCellColor;
        public Color DashboardCellColor
        {
            get
            {
                return _dashboardCellColor;
            }
            set
            {
                if (Equals(_dashboardCellColor, value))
                {
                    return;
                }
                _dashboardCellColor = value;
                OnPropertyChanged(nameof(DashboardCellColor));
            }
        }

        Label _badgeLabel;
        /// <summary>
        /// Holds a Label control instance rather than text, compared by reference.
        /// </summary>
        public Label BadgeLabel
        {
            get
            {
                return _badgeLabel;
            }
            set
            {
                if (Equals(_badgeLabel, value))
                {
                    return;
                }
                _badgeLabel = value;
                OnPropertyChanged(nameof(BadgeLabel));
            }
        }

        bool _isTruckerBonusShop;
        public bool IsTruckerBonusShop
        {
            get
            {
                return _isTruckerBonusShop;
            }
            set
            {
                if (_isTruckerBonusShop == value)
                {
                    return;
                }
                _isTruckerBonusShop = value;
                OnPropertyChanged(nameof(IsTruckerBonusShop));
            }
        }

        bool _showTruckerBonusShop;
        public bool ShowTruckerBonusShop
        {
            get
            {
                return _showTruckerBonusShop;
            }
            set
            {
                if (_showTruckerBonusShop == value)
                {
                    return;
                }
                _showTruckerBonusShop = value;
                OnPropertyChanged(nameof(ShowTruckerBonusShop));
            }
        }

        string _uiTestAutomationId;
        public string UiTestAutomationId
        {
            get
            {
                return _uiTestAutomationId;
            }
            set
            {
                if (string.Equals(_uiTestAutomationId, value, StringComparison.Ordinal))
                {
                    return;
                }
                _uiTestAutomationId = value;
                OnPropertyChanged(nameof(UiTestAutomationId));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// All fields start at their defaults. Until DashboardCellPosition is set, it holds the
        /// enum's default value, and Margin is chosen by the switch from that value.
        /// </summary>
        public DashboardCellViewModel()
        {
        }
        #endregion
    }
}
