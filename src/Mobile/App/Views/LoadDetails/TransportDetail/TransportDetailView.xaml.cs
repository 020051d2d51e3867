using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui.Layouts;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail;

public partial class TransportDetailView : ContentView
{
    /// <summary>
    /// The GPS marker lies over the timeline outside the list, so it is moved with the list's
    /// scroll position to stay on its milestone.
    /// </summary>
    private void CollectionView_Scrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        imgGpsPosition.TranslationY = -e.VerticalOffset;
    }
}
