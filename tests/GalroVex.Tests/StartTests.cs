/*
 * Drives the whole mobile app through AppSession against an in-memory backend (app.Store, also
 * reached as BackendStore.Current) and checks what happens at start: privacy consent, login, terms
 * of use, company choice, language, maintenance, logout and resume. Each test starts its own
 * session with `await using`, so the session is disposed when the test ends. Tests change page
 * models through app.Set and app.Run, and use app.WaitFor<T> to reach the page model before acting
 * on it. They read results from the backend store, from app.Host and from the app's settings
 * repository. Settings and Tap are internal helpers shared with other test code.
 */
using System.Collections;
using System.Globalization;
using GalroVex.Backend;
using GalroVex.Mobile.App;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.Interfaces;
using Xunit;

namespace GalroVex.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task FirstStart_SynchronisesThenAsksForPrivacyConsentThenShowsLogin()
        {
            // A session started with no setup is a first start, so the privacy policy has to be
            // accepted before the login page comes up.
            await using var app = await AppSession.Start();

            await app.AcceptPrivacyPolicy();
            await app.WaitFor<LoginPageModel>();

            // Host.Show returns the current screen as text, so the asserts look for the entry and
            // button labels in it.
            var screen = await app.Host.Show();
            Assert.Contains("entry \"E-mail address\"", screen);
            Assert.Contains("entry \"Password\"", screen);
            Assert.Contains("tap: Login", screen);
        }

        [Fact]
        public async Task Restart_SignedInWithCompany_GoesStraightToDashboard()
        {
            await using var app = await AppSession.Start();
            // Login with no arguments signs in the default driver account. Launch then starts the
            // app again in the same session, so the stored token and company decide the first
            // page.
            await app.Login();
            await app.WaitFor<DashboardPageModel>();

            await app.Launch();
            await app.WaitFor<DashboardPageModel>();
            Assert.Contains("[navigation bar] colour", app.Output); // the splash of Android 12+
        }

        [Fact]
        public async Task Login_ButtonNeedsBothFields_WrongPasswordShowsError_RightOneStoresSession()
        {
            await using var app = await AppSession.Start();
            await app.AcceptPrivacyPolicy();
            var login = await app.WaitFor<LoginPageModel>();
            // With only the e-mail filled in, LoginEnabled stays false. The password must be set
            // too before the command can run.
            await app.Set(() => login.Email = AppSession.Driver);
            Assert.False(login.LoginEnabled);
            await app.Set(() => login.Password = "wrong");
            Assert.True(login.LoginEnabled);

            // A wrong password keeps the user on the page with a top notification, and the backend
            // store gets no session.
            await app.Run(login.LoginCommand);
            Assert.True(login.ValidationFailed);
            Assert.True(login.TopNotification);
            Assert.Contains("check your login details", login.TopNotificationDescription);
            Assert.Empty(app.Store.Sessions);

            await app.Set(() => login.Password = AppSession.DriverPassword);
            await app.Run(login.LoginCommand);
            await app.WaitFor<DashboardPageModel>();
            // The token saved in settings is the key of the backend session. That session belongs
            // to user 1001, the driver account.
            var token = await Settings(app, s => s.GetAuthToken());
            Assert.Equal(1001, app.Store.Sessions[token].UserId);
            Assert.Equal(AppSession.Driver, (await Settings(app, s => s.GetUser())).Email);
            Assert.Empty(app.Host.Errors);
        }

        [Fact]
        public async Task FirstStart_TakesDeviceLanguage_AndLanguageCanBeChangedFromLogin()
        {
            // DefaultThreadCurrentCulture is process-wide, so it is saved here and restored in
            // finally. Without that, later tests would run in German.
            var culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                await using var app = await AppSession.Start();
                await app.AcceptPrivacyPolicy();
                var login = await app.WaitFor<LoginPageModel>();
                // The German title proves that the device culture was taken as the app language on
                // first start.
                Assert.Equal("Anmelden", login.Title);

                await Tap(app, login, "Andere Sprachen");
                var languages = await app.WaitFor<ChangeLanguagePageModel>();
                await Tap(app, languages, "English");
                login = await app.WaitFor<LoginPageModel>();
                // The title may change only after the language switch finishes, so Host.WaitFor
                // polls for it instead of asserting at once.
                Assert.True(await app.Host.WaitFor(() => login.Title == "Login"));
                Assert.Equal("EN", (await Settings(app, s => s.GetLanguageCode())).ToUpperInvariant());
                // The survey URL carries the chosen language as its last query parameter.
                Assert.EndsWith("lang=en", App.AppSurveyResponse.Url);

                // From Settings, the side menu follows the new language.
                await app.Set(() => (login.Email, login.Password) = (AppSession.Driver, AppSession.DriverPassword));
                await app.Run(login.LoginCommand);
                await app.Run((await app.WaitFor<DashboardPageModel>()).SettingsCommand);
                // In settings the language cell is titled with the current language, so tapping
                // "English" opens the language picker.
                await Tap(app, await app.WaitFor<SettingsPageModel>(), "English");
                await Tap(app, await app.WaitFor<ChangeLanguagePageModel>(), "Deutsch");
                await app.WaitFor<SettingsPageModel>();
                // Opening the side menu shows whether its items now follow the German setting.
                await DashboardTests.TapLine(app, "menu");
                Assert.Contains("item: Einstellungen", await app.Host.Show());
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }
        }

        [Fact]
        public async Task Terms_DeclineLogsOut_AcceptGoesOn_SettingsShowThemWithoutButtons()
        {
            await using var app = await AppSession.Start();
            // This account is user 1002 and has not accepted the current terms, so the terms page
            // comes up after login.
            await app.Login("milan.novak@driver.example", "Road-2024");
            var terms = await app.WaitFor<TermsOfUsePageModel>();
            // Declining ends the backend session and returns to login.
            await app.Run(terms.DoNotAcceptCommand);
            await app.WaitFor<LoginPageModel>();
            Assert.Empty(app.Store.Sessions);

            // The login page model is taken from the host because the WaitFor result above was not
            // kept.
            var login = (LoginPageModel)app.Host.CurrentPageModel;
            await app.Set(() => (login.Email, login.Password) = ("milan.novak@driver.example", "Road-2024"));
            await app.Run(login.LoginCommand);
            terms = await app.WaitFor<TermsOfUsePageModel>();
            // During login the terms page shows its footer with the accept and decline buttons.
            Assert.True(terms.IsVisibleFooter);
            await app.Run(terms.AcceptCommand);
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // Accepting stores the store's current terms version on the user.
            Assert.Equal(app.Store.TermsVersion, app.Store.User(1002).AcceptedTerms);

            await app.Run(dashboard.SettingsCommand);
            var settings = await app.WaitFor<SettingsPageModel>();
            await Tap(app, settings, "Terms of use");
            terms = await app.WaitFor<TermsOfUsePageModel>();
            // Opened from settings, the same page shows no footer.
            Assert.False(terms.IsVisibleFooter);
        }

        [Fact]
        public async Task LoginHelp_OpensPerLanguageAddressesAndTheTour()
        {
            await using var app = await AppSession.Start();
            await app.AcceptPrivacyPolicy();
            var login = await app.WaitFor<LoginPageModel>();
            // Each of the three cells opens the browser. Host.Reports records each opening with a
            // "[browser]" prefix, and the assert checks the three addresses in tap order.
            foreach (var cell in new[] { "Forgotten your password?", "Privacy Policy", "Contact" })
                await Tap(app, login, cell);
            Assert.Equal(new[]
            {
                "[browser] https://secure.carrier-portal.example/EN/public/password-forgotten",
                "[browser] https://secure.portal.example/EN/public/termsofuse#5",
                "[browser] https://www.carrier-portal.example/en/contact",
            }, app.Host.Reports.Where(r => r.StartsWith("[browser]")));

            await Tap(app, login, "Guided Tour");
            var tour = await app.WaitFor<TourPageModel>();
            // The guided tour comes up with five items.
            Assert.Equal(5, tour.TourItems.Count);
        }

        [Fact]
        public async Task Logout_FromSettings_EndsTheSession()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            await app.Run(dashboard.SettingsCommand);
            var settings = await app.WaitFor<SettingsPageModel>();

            await Tap(app, settings, "Logout");
            await app.WaitFor<LoginPageModel>();
            Assert.Empty(app.Store.Sessions);
            // Logout ends the session on the backend and clears the stored token.
            Assert.True(string.IsNullOrEmpty(await Settings(app, s => s.GetAuthToken())));
        }

        [Fact]
        public async Task ExpiredSession_BackendAnswers401_LogsOut()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();
            // Clearing every backend session invalidates the stored token. On the next launch the
            // backend answers 401 and the app goes to login with the token cleared.
            app.Store.Sessions.Clear();

            await app.Launch();
            await app.WaitFor<LoginPageModel>();
            Assert.True(string.IsNullOrEmpty(await Settings(app, s => s.GetAuthToken())));
        }

        [Fact]
        public async Task SeveralCompanies_AreListed_TheChoiceIsStored()
        {
            await using var app = await AppSession.Start();
            // A second partner number on the user makes the app ask which company to use after
            // login.
            app.Store.User(1001).Partners.Add(70002);
            await app.Login();
            var partners = await app.WaitFor<SetPartnerNumberPageModel>();
            // ListItems may still be null or empty when the page appears, hence the
            // null-conditional check inside the polling wait.
            Assert.True(await app.Host.WaitFor(() => partners.ListItems?.Count == 2));

            // Tapping the second row stores its partner number, 70002, in settings.
            await app.Run(partners.ItemTappedCommand, partners.ListItems[1]);
            await app.WaitFor<DashboardPageModel>();
            Assert.Equal(70002, await Settings(app, s => s.GetPartnerNumber()));
        }

        [Fact]
        public async Task Maintenance_AtStart_ShowsItsPageWithTheEnd()
        {
            // The setup delegate runs before the app starts, and its argument is ignored here. The
            // window began a minute ago, so the first page is the maintenance page.
            await using var app = await AppSession.Start(_ => SetMaintenance(DateTime.Now.AddMinutes(-1), DateTime.Now.AddHours(1)));
            var page = await app.WaitFor<MaintanancePageModel>();
            Assert.True(await app.Host.WaitFor(() => page.TopNotification));
            // The notification names the end of maintenance, formatted as hours and minutes.
            Assert.Contains(app.Store.Maintenance.End.Value.ToString("HH:mm"), page.TopNotificationDescription);
        }

        [Fact]
        public async Task MaintenanceAhead_LoginShowsTheWarning()
        {
            await using var app = await AppSession.Start(_ =>
            {
                // The window starts a day ahead but its warning start has passed, so login shows
                // the warning instead of the maintenance page.
                SetMaintenance(DateTime.Now.AddDays(1), DateTime.Now.AddDays(1).AddHours(2));
                BackendStore.Current.Maintenance.WarningStart = DateTime.Now.AddMinutes(-1);
            });
            await app.AcceptPrivacyPolicy();
            var login = await app.WaitFor<LoginPageModel>();
            Assert.True(await app.Host.WaitFor(() => login.TopNotification));
            Assert.Equal("Important Note", login.TopNotificationTitle);
            Assert.StartsWith("Due to maintenance work", login.TopNotificationDescription);
        }

        [Fact]
        public async Task CentralErrors_OfflineShowsConnectionPopup_MaintenanceAnswerShowsMaintenancePage()
        {
            await using var app = await AppSession.Start();
            await app.AcceptPrivacyPolicy();
            var login = await app.WaitFor<LoginPageModel>();
            // With the host offline, the video command fails and the app shows the shared
            // "Connection" popup.
            await app.Host.SetOnline(false);
            await app.Run(login.LoginVideoCommand);
            var popup = await app.WaitFor<PopupBasePageModel>();
            Assert.Equal("Connection", popup.Title);
            await app.Run(popup.OkCommand);
            await app.Host.SetOnline(true);

            // Maintenance is switched on after start, so the app only sees it in the backend's
            // answer to the login. It then shows the maintenance page, and no session is created.
            SetMaintenance(DateTime.Now.AddMinutes(-1), DateTime.Now.AddHours(1));
            login = await app.WaitFor<LoginPageModel>();
            await app.Set(() => (login.Email, login.Password) = (AppSession.Driver, AppSession.DriverPassword));
            await app.Run(login.LoginCommand);
            await app.WaitFor<MaintanancePageModel>();
            Assert.Empty(app.Store.Sessions);
        }

        [Fact]
        public async Task Resume_PullsTheTranslationsAgain()
        {
            await using var app = await AppSession.Start();
            await app.AcceptPrivacyPolicy();
            await app.WaitFor<LoginPageModel>();
            // This changes a backend translation after the app has already loaded its texts.
            app.Store.Translations["EN"]["login"] = "Sign in";

            // The window lifecycle events run on the host's UI thread in the order of going to the
            // background and coming back. Resuming loads the translations again.
            await app.Host.Invoke(() =>
            {
                var window = (Microsoft.Maui.IWindow)app.Host.Window;
                window.Deactivated();
                window.Stopped();
                window.Resumed();
                window.Activated();
            });
            var texts = (ITranslationService)app.Host.Services.GetService(typeof(ITranslationService));
            // Both the live translation service and the translation set saved in settings must
            // show the new text.
            Assert.True(await app.Host.WaitFor(() => texts.Translate("login") == "Sign in"));
            Assert.Equal("Sign in", (await Settings(app, s => s.GetTranslationSet()))["login"]);
        }

        /// <summary>
        /// Sets both ends of the shared store's maintenance window. It works from a Start setup
        /// delegate or in the middle of a test.
        /// </summary>
        private static void SetMaintenance(DateTime start, DateTime end) =>
            (BackendStore.Current.Maintenance.Start, BackendStore.Current.Maintenance.End) = (start, end);

        /// <summary>
        /// Resolves ISettingsRepository from the app's services and runs the read on the host's
        /// dispatcher, returning the read's result to the test.
        /// </summary>
        internal static Task<T> Settings<T>(AppSession app, Func<ISettingsRepository, Task<T>> read) =>
            app.Host.RunOnDispatcher(() => read((ISettingsRepository)app.Host.Services.GetService(typeof(ISettingsRepository))));

        /// <summary>Taps the list cell with that title, as a finger on the row does.</summary>
        internal static async Task Tap(AppSession app, BasePageModel model, string title)
        {
            // Reflection reads ListItemsMaintenance if the model has it, otherwise ListItems. If
            // neither exists, GetProperty returns null and the GetValue call throws.
            var items = (IEnumerable)(model.GetType().GetProperty("ListItemsMaintenance") ?? model.GetType().GetProperty("ListItems")).GetValue(model);
            // Assert.Single fails the test unless exactly one cell carries that title.
            var cell = Assert.Single(items.OfType<ICellViewModel>(), c => c.Title == title);
            await app.Run(model.ItemTappedCommand, cell);
        }
    }
}
