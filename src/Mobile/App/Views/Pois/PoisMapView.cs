/*
 * Visibility-bound view that hands itself to a PoisMapViewModel whenever one becomes its binding
 * context, giving the view model a reference to it.
 */
using GalroVex.Mobile.App.ViewModels.Pois;

namespace GalroVex.Mobile.App.Views.Pois;

public class PoisMapView : ContentView
{
    public PoisMapView()
    {
        this.SetBinding(IsVisibleProperty, "IsVisible");
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is PoisMapViewModel vm)
        {
            vm.PoisMapView = this;
        }
    }
}
