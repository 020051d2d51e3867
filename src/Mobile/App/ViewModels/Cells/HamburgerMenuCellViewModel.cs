/*
 * Models one hamburger menu entry: its title, icons, a to-do badge, a command, and a selected
 * state from which the shown icon and colors are derived. OnSelectedChanged is the single place
 * that computes HamburgerMenuCellPrimaryIcon, BackgroundColor and TextSelectedColor. It runs
 * whenever Selected, PrimaryIconPassive or PrimaryIconActive changes, so icons and selection can
 * be assigned in any order. The constructor wires ItemCommand to toggle Selected and runs both
 * derivations once. Unlike the cell view models that implement ICellViewModel, this one has no
 * CellType.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.ViewModels.Cells;

public class HamburgerMenuCellViewModel : BaseViewModel
{
    /// <summary>
    /// Holds a MAUI Label control rather than plain data; this class only stores it and notifies.
    /// </summary>
    private Label _badgeLabel;
    private string _title;
    /// <summary>
    /// Stored next to Title, but nothing here translates it, so Title must be assigned separately.
    /// </summary>
    private string _titleTranslationKey;
    private string _primaryIcon;
    private string _secondaryIcon;
    private bool _showTodoBadge;
    /// <summary>
    /// A string kept independent of ShowTodoBadge. Setting a count does not show the badge, and
    /// clearing it does not hide the badge.
    /// </summary>
    private string _todoItemsNumber;
    private ICommand _itemCommand;
    private bool _selected;
    private string _primaryIconPassive;
    private string _primaryIconActive;
    private bool _isLastInSequence;
    private Thickness _margin;
    private MasterDetailNavigationContainerScreen _screen;
    private string _hamburgerMenuCellPrimaryIcon;
    private Color _backgroundColor;
    private Color _textSelectedColor;

    public Label BadgeLabel
    {
        get => _badgeLabel;
        set
        {
            if (object.Equals(_badgeLabel, value))
            {
                return;
            }

            _badgeLabel = value;
            OnPropertyChanged();
        }
    }

    public string Title
    {
        get => _title;
        set
        {
            if (string.Equals(_title, value, StringComparison.Ordinal))
            {
                return;
            }

            _title = value;
            OnPropertyChanged();
        }
    }

    public string TitleTranslationKey
    {
        get => _titleTranslationKey;
        set
        {
            if (string.Equals(_titleTranslationKey, value, StringComparison.Ordinal))
            {
                return;
            }

            _titleTranslationKey = value;
            OnPropertyChanged();
        }
    }

    public string PrimaryIcon
    {
        get => _primaryIcon;
        set
        {
            if (string.Equals(_primaryIcon, value, StringComparison.Ordinal))
            {
                return;
            }

            _primaryIcon = value;
            OnPropertyChanged();
        }
    }

    public string SecondaryIcon
    {
        get => _secondaryIcon;
        set
        {
            if (string.Equals(_secondaryIcon, value, StringComparison.Ordinal))
            {
                return;
            }

            _secondaryIcon = value;
            OnPropertyChanged();
        }
    }

    public bool ShowTodoBadge
    {
        get => _showTodoBadge;
        set
        {
            if (_showTodoBadge == value)
            {
                return;
            }

            _showTodoBadge = value;
            OnPropertyChanged();
        }
    }

    public string TodoItemsNumber
    {
        get => _todoItemsNumber;
        set
        {
            if (string.Equals(_todoItemsNumber, value, StringComparison.Ordinal))
            {
                return;
            }

            _todoItemsNumber = value;
            OnPropertyChanged();
        }
    }

    public ICommand ItemCommand
    {
        get => _itemCommand;
        set
        {
            if (object.Equals(_itemCommand, value))
            {
                return;
            }

            _itemCommand = value;
            OnPropertyChanged();
        }
    }

    public bool Selected
    {
        get => _selected;
        set
        {
            if (_selected == value)
            {
                return;
            }

            _selected = value;
            // The derived icon and colors are updated and notified before the Selected
            // notification.
            OnSelectedChanged();
            OnPropertyChanged();
        }
    }

    public string PrimaryIconPassive
    {
        get => _primaryIconPassive;
        set
        {
            if (string.Equals(_primaryIconPassive, value, StringComparison.Ordinal))
            {
                return;
            }

            _primaryIconPassive = value;

            // Re-derives the displayed state so a new passive icon appears at once while the entry
            // is not selected. When the entry is selected, the recomputed icon stays the active
            // one.
            OnPrimaryIconPassiveChanged();
            OnPropertyChanged();
        }
    }

    private void OnPrimaryIconPassiveChanged()
    {
        OnSelectedChanged();
    }

    public string PrimaryIconActive
    {
        get => _primaryIconActive;
        set
        {
            if (string.Equals(_primaryIconActive, value, StringComparison.Ordinal))
            {
                return;
            }

            _primaryIconActive = value;

            OnPrimaryIconActiveChanged();
            OnPropertyChanged();
        }
    }

    private void OnPrimaryIconActiveChanged()
    {
        OnSelectedChanged();
    }

    public bool IsLastInSequence
    {
        get => _isLastInSequence;
        set
        {
            if (_isLastInSequence == value)
            {
                return;
            }

            _isLastInSequence = value;
            OnIsLastInSequenceChanged();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Same rule as the document rows: 1 unit on top always, plus 1 below only for the last entry.
    /// </summary>
    private void OnIsLastInSequenceChanged()
    {
        Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
    }

    public Thickness Margin
    {
        get => _margin;
        set
        {
            if (_margin == value)
            {
                return;
            }

            _margin = value;
            OnPropertyChanged();
        }
    }

    public MasterDetailNavigationContainerScreen Screen
    {
        get => _screen;
        set
        {
            if (_screen == value)
            {
                return;
            }

            _screen = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// When Selected is true this gives the active icon, HamburgerBackgroundSelected and
    /// HamburgerTextSelected; when false, the passive icon, HamburgerBackground and White. If the
    /// chosen icon has not been assigned yet, the displayed icon is null.
    /// </summary>
    private void OnSelectedChanged()
    {
        HamburgerMenuCellPrimaryIcon = Selected ? PrimaryIconActive : PrimaryIconPassive;
        BackgroundColor = Selected ? Colors.HamburgerBackgroundSelected : Colors.HamburgerBackground;
        // Despite its name, this holds the text color in both states, not only when selected.
        TextSelectedColor = Selected ? Colors.HamburgerTextSelected : Colors.White;
    }

    public string HamburgerMenuCellPrimaryIcon
    {
        get => _hamburgerMenuCellPrimaryIcon;
        set
        {
            if (string.Equals(_hamburgerMenuCellPrimaryIcon, value, StringComparison.Ordinal))
            {
                return;
            }

            _hamburgerMenuCellPrimaryIcon = value;
            OnPropertyChanged();
        }
    }

    public Color BackgroundColor
    {
        get => _backgroundColor;
        set
        {
            if (object.Equals(_backgroundColor, value))
            {
                return;
            }

            _backgroundColor = value;
            OnPropertyChanged();
        }
    }

    public Color TextSelectedColor
    {
        get => _textSelectedColor;
        set
        {
            if (object.Equals(_textSelectedColor, value))
            {
                return;
            }

            _textSelectedColor = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The Command comes from Microsoft.Maui.Controls. Both icons are still null here, so the
    /// displayed icon stays null until one is assigned. The derivations still set the unselected
    /// colors and a (0,1,0,0) margin before any property is set from outside.
    /// </summary>
    public HamburgerMenuCellViewModel()
    {
        ItemCommand = new Command(HamburgerMenuCellTapped);
        OnSelectedChanged();
        OnIsLastInSequenceChanged();
    }

    /// <summary>
    /// A plain toggle, so tapping a selected entry deselects it. Nothing here changes the selection
    /// of other entries.
    /// </summary>
    private void HamburgerMenuCellTapped()
    {
        Selected = !Selected;
    }
}
