/*
 * Holds the bindable state of a list cell for one user: name, email, company, title, icon,
 * selection, commands and a status. Each setter returns early on an equal value and raises a
 * change notification only on a real change. Status drives four computed properties, the two
 * indicator icon names, the second icon's visibility and the cell colour, so its setter also
 * raises notifications for those.
 */
using System.Windows.Input;
using GalroVex.Mobile.App;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using static GalroVex.Mobile.App.App;
using Colors = GalroVex.Mobile.App.Helpers.Colors;
using GalroVex.Shared.Models.Authentication;


namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class SupportCellViewModel : BaseViewModel, ICellViewModel
    {
        private ICommand _itemCommand;
        private string _name;
        private string _email;
        private string _company;
        private string _data;
        private bool _selected;
        private bool _isLastInSequence;
        private string _primaryIcon;
        private string _title;
        private UserStatus _status;
        private ICommand _tapCommand;

        /// <summary>
        /// A fixed value that tells list code which kind of cell this view model is.
        /// </summary>
        public CellType CellType => CellType.SupportCellViewModel;
        
        public ICommand ItemCommand
        {
            get => _itemCommand;
            set
            {
                // The static Equals copes with null on either side, so setting null over null
                // raises nothing.
                if (Equals(_itemCommand, value)) return;
                _itemCommand = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal; the other string
                // setters follow the same rule.
                if (string.Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value)) return;
                _email = value;
                OnPropertyChanged();
            }
        }

        public string Company
        {
            get => _company;
            set
            {
                if (string.Equals(_company, value)) return;
                _company = value;
                OnPropertyChanged();
            }
        }

        public string Data
        {
            get => _data;
            set
            {
                if (string.Equals(_data, value)) return;
                _data = value;
                OnPropertyChanged();
            }
        }

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged();
            }
        }

        public bool IsLastInSequence
        {
            get => _isLastInSequence;
            set
            {
                if (_isLastInSequence == value) return;
                _isLastInSequence = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This property has no setter and is never assigned here, so it keeps the default
        /// Thickness of zero on every side.
        /// </summary>
        public Thickness Margin { get; }

        public string PrimaryIcon
        {
            get => _primaryIcon;
            set
            {
                if (string.Equals(_primaryIcon, value)) return;
                _primaryIcon = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value)) return;
                _title = value;
                OnPropertyChanged();
            }
        }

        public UserStatus Status
        {
            get => _status;
            set
            {
                if (_status == value) return;
                _status = value;
                // The computed properties below have no backing fields. Without these
                // notifications, bound views would keep showing the old icons and colour after a
                // status change.
                OnPropertyChanged(nameof(Indicator));
                OnPropertyChanged(nameof(Indicator2));
                OnPropertyChanged(nameof(Indicator2Visibility));
                OnPropertyChanged(nameof(CellColor));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only Inactive selects the inactive icon; New and every other status show the active one.
        /// </summary>
        public string Indicator => Status == UserStatus.Inactive
            ? "icon_user_inactive"
            : "icon_user_active";
        
        /// <summary>
        /// Every status other than New yields an empty icon name, and Indicator2Visibility hides
        /// that icon in the same cases.
        /// </summary>
        public string Indicator2 => Status == UserStatus.New
            ? "icon_user_new"
            : string.Empty;

        public bool Indicator2Visibility => Status == UserStatus.New;
        
        /// <summary>
        /// Inactive cells use DocumentMessageDenied, and all other statuses use SuccessStrong.
        /// </summary>
        public Color CellColor => Status == UserStatus.Inactive 
            ? Colors.DocumentMessageDenied 
            : Colors.SuccessStrong;
        
        public ICommand TapCommand
        {
            get => _tapCommand;
            set
            {
                if (Equals(_tapCommand, value)) return;
                _tapCommand = value;
                OnPropertyChanged();
            }
        }

    }
}
