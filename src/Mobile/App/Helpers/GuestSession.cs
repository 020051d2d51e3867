/*
 * Opens a guest session from a deep link and ends it. SetGuestLoginContainer loads the linked
 * transport through a page model created directly, stores its plate and service id for GPS pushes,
 * and makes the transport container the navigation root. Any failure goes to the base page model's
 * transport error handler. Close clears the guest flag. It then routes a logged-in user through
 * terms of use, partner number and user menu setup, and sends anyone else to login. Logout blanks
 * the stored guest token and hash before calling Close.
 */
using System;
using System.Threading.Tasks;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.Services;


namespace GalroVex.Mobile.App.Helpers
{
    public static class GuestSession
    {
        // Resolved on each use, so they always belong to the running app's services.
        private static ITransportsOverviewService _transportsOverviewService =>
            App.ServiceProvider.GetService(typeof(ITransportsOverviewService)) as TransportsOverviewService;
        private static ISettingsRepository _settingsRepository =>
            App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;
        private static ITransportsOverviewRepository _transportsOverviewRepository =>
            App.ServiceProvider.GetService(typeof(ITransportsOverviewRepository)) as TransportsOverviewRepository;
        private static IAuthenticationService _authenticationService =>
            App.ServiceProvider.GetService(typeof(IAuthenticationService)) as AuthenticationService;
        private static ITermsOfUseService _termsOfUseService => 
            App.ServiceProvider.GetService(typeof(ITermsOfUseService)) as TermsOfUseService;

        public static async Task SetGuestLoginContainer()
        {
            try
            {
                // Only Transport links do anything here. Other link types leave the navigation
                // unchanged.
                if (App.HashLinkType == DeepLinkType.Transport)
                {
                    var guestLeistung = await _transportsOverviewService.GetGuestLeistung();
                    var serviceId = guestLeistung.LeistungsId;
                    // The page model is built directly, not navigated to, only to reuse
                    // FetchTransportDetails, which fills TransportDetailViewModel.
                    var transportsOverviewPageModel = new TransportsOverviewPageModel(_transportsOverviewService, _transportsOverviewRepository, _settingsRepository);
                    await transportsOverviewPageModel.FetchTransportDetails(serviceId, false);

                    var transportDetailViewModel = transportsOverviewPageModel.TransportDetailViewModel;
                    // Guest overload: saves one plate and service id, and only when the GPS switch
                    // check passes.
                    await Fleet.SetListsForTransportsPushGps(transportDetailViewModel.TransportFullInfo);

                    // Registered only after the details and GPS data are in place. An exception
                    // before this point leaves the navigation as it was and goes to the error
                    // handler.
                    App.RegisterNavigationContainer<TransportContainerPageModel>(transportDetailViewModel);
                }
            }
            catch (Exception ex)
            {
                await App.BasePageModel.HandleTransportDetailError(ex);
            }

            await Task.CompletedTask;
        }

        public static async Task Close()
        {
            // Cleared first, so the checks below and the screens that follow treat the session as
            // normal.
            App.IsGuestLoginSession = false;
            if (await _authenticationService.IsLogedIn())
            {
                // The order decides the first screen: missing terms acceptance wins over a missing
                // partner number. With both in place, the stored user's menu is initialised and no
                // container is registered here.
                if (!await _termsOfUseService.CheckUserAcceptedTerms())
                {
                    App.RegisterNavigationContainer<TermsOfUsePageModel>(null);
                    return;
                }

                if (!(await _settingsRepository.GetPartnerNumber()).HasValue)
                {
                    App.RegisterNavigationContainer<SetPartnerNumberPageModel>(null);
                    return;
                }
                var user = await _settingsRepository.GetUser();
                user.MasterDetailInit();

            }
            else
            {
                App.RegisterNavigationContainer<LoginPageModel>(null);
                // Logs a screen view event with the login screen name.
                App.Firebase.LogEvent("screen_view", new Parameter[] { new Parameter("WGS_screen_name", "login") });
            }
            
        }

        public static async Task Logout()
        {
            // Both stored guest values are blanked before Close, so settings keep no guest token
            // or hash once navigation moves on.
            await _settingsRepository.SetGuestSessionAuthToken(string.Empty);
            await _settingsRepository.SetGuestSessionHash(string.Empty);
            await Close();
        }

    }
}
