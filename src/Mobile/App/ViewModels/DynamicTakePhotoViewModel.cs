/*
 * Holds an item command and an edit-visibility flag for a photo view; each setter returns early on
 * an equal value, otherwise stores it and raises PropertyChanged with the property's name.
 */
using System.Windows.Input;

namespace GalroVex.Mobile.App.ViewModels;

public class DynamicTakePhotoViewModel : BaseViewModel
{
    public ICommand ItemCommand
    {
        get => _itemCommand;
        set
        {
            if (Equals(_itemCommand, value))
            {
                return;
            }

            _itemCommand = value;
            OnPropertyChanged();
        }
    }

    public bool IsEditVisible
    {
        get { return _isEditVisible; }
        set
        {
            if (_isEditVisible == value)
            {
                return;
            }

            _isEditVisible = value;
            OnPropertyChanged();
        }
    }

    private ICommand _itemCommand;

    private bool _isEditVisible = default;
}
