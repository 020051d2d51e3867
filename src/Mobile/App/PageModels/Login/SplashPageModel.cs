/*
 * Shows the splash screen. Init colours the navigation bar for the splash background, waits 1.5
 * seconds and then registers the synchronization container. Leaving the view restores the dark
 * navigation bar colour.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using System;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class SplashPageModel : BasePageModel
    {
        private readonly INavigationBarService _navigationBarService;

        public SplashPageModel(INavigationBarService navigationBarService)
        {
            _navigationBarService = navigationBarService;
        }

        /// <summary>
        /// async void, so the caller does not wait for the delay; navigation happens after Init has
        /// already returned.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            await _navigationBarService.SetNavigationBarColor(Colors.SplashPageBackgroundColor);
            await Task.Delay(TimeSpan.FromMilliseconds(1500));
            App.RegisterNavigationContainer<SynchronizationPageModel>();
        }

        protected override async void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            await _navigationBarService.SetNavigationBarColor(Colors.BackgroundDark);
        }
    }
}
