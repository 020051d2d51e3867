/*
 * Builds an empty dark spacer row whose height comes from the view model; IsEnabled false keeps
 * the cell from being selected.
 */
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class SpacingCellView : ViewCell
    {
        public SpacingCellView()
        {
            IsEnabled = false;
            var stackLayout = new StackLayout { BackgroundColor = Colors.BackgroundDark };
            stackLayout.SetBinding(VisualElement.HeightRequestProperty, nameof(ViewModels.Cells.SpacingCellViewModel.Height));

            View = stackLayout;
        }
    }
}
