/*
 * FreshMvvm single-stack container in the app's primary bar colors, sending pushes and pops to
 * either the modal stack or its own stack.
 */
using FreshMvvm.Maui;
using GalroVex.Mobile.App.Helpers;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Navigation
{
    public class NavigationContainer : FreshNavigationContainer
    {
        public NavigationContainer(Page page) : base(page)
        {
            // An empty back title leaves pushed pages with no text beside their back arrow.
            NavigationPage.SetBackButtonTitle(page, string.Empty);
            BarBackgroundColor = Colors.Primary;
            BarTextColor = Colors.White;
            SafeArea.SetHideNavigationBarSeparator(this);
        }

        public override Task PushPage(Page page, FreshBasePageModel model, bool modal = false, bool animate = true)
        {
            return modal
                ? Navigation.PushModalAsync(page, animate)
                : Navigation.PushAsync(page, animate);
        }

        public override Task PopPage(bool modal = false, bool animate = true)
        {
            // The condition is the reverse of PushPage's but routes the same way: non-modal pops
            // the regular stack.
            return !modal
                ? Navigation.PopAsync(animate)
                : Navigation.PopModalAsync(animate);
        }
    }
}
