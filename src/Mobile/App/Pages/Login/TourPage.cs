/*
 * Presents tour slides as a horizontally swiping carousel of TourCellView items taken from
 * TourItems. The carousel sits inside a grid that is passed to GetAppSurvey before becoming the
 * page content. Back presses are logged to Firebase before normal handling.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace GalroVex.Mobile.App.Pages.Login
{
    public class TourPage : TemplatedBasePage
    {
        public TourPage()
        {
            // Mandatory center snapping makes every swipe settle with one slide centered instead
            // of stopping between slides.
            var cs = new CarouselView()
                    {
                        ItemTemplate = new DataTemplate(typeof(TourCellView)),
                        ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal) { SnapPointsAlignment = SnapPointsAlignment.Center, SnapPointsType = SnapPointsType.Mandatory }
                    };
            
            cs.SetBinding(ItemsView.ItemsSourceProperty, "TourItems");

            var slist = new StackLayout
            {
                Children = { cs },
                BackgroundColor = Colors.BackgroundDark,
                Spacing = 0,
                Padding = new Thickness(0, 40)
            };

            // The page content is this grid, not the stack, and GetAppSurvey receives it after the
            // carousel has been added.
            var slistwithsurvey = new Grid();

            slistwithsurvey.Add(slist);

            GetAppSurvey(slistwithsurvey);

            Content = slistwithsurvey;
        }

        protected override bool OnBackButtonPressed()
        {
            // The event is logged first, and base handling then decides whether the back press is
            // consumed.
            App.Firebase.LogEvent("WGS_action_return");
            return base.OnBackButtonPressed();
        }
    }
}
