/*
 * Wraps a TransportDetailViewModel for display in a tab. The constructor builds the inner model
 * from the given identifier, and InitialiseData forwards to that model's own initialisation. Both
 * properties raise change notifications only when the value really changes.
 */
namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

public class TransportDetailTabViewModel : BaseViewModel
{
    private TransportDetailViewModel _transportDetailViewModel;
    private bool _isVisible;

    public TransportDetailViewModel TransportDetailViewModel
    {
        get => _transportDetailViewModel;
        set
        {
            if (Equals(_transportDetailViewModel, value)) return;

            _transportDetailViewModel = value;
            OnPropertyChanged();
        }
    }

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value) return;

            _isVisible = value;
            OnPropertyChanged();
        }
    }

    public TransportDetailTabViewModel(string leistungId)
    {
        TransportDetailViewModel  = new TransportDetailViewModel(leistungId);
    }

    /// <summary>
    /// Call after construction; the result is exactly what the inner model reports, with no extra
    /// handling.
    /// </summary>
    public async Task<bool> InitialiseData()
    {
        return await TransportDetailViewModel.InitialiseData();
    }
}
