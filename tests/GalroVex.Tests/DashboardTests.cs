/*
 * Checks the dashboard, the side menu, the settings page and the in-app survey, mostly through the
 * numbered screen text that Host.Show returns. TapLine finds a line in that text by regular
 * expression and taps its number, so steps name what a user would see. Some tests first change the
 * user's rights or the survey's end date in the backend store. The tests then compare tile titles,
 * menu items, browser reports and the page model on top. After each page is visited, Back must
 * lead to the page it was opened from.
 */
using System.Text.RegularExpressions;
using GalroVex.Mobile.App.PageModels.ContactPerson;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.PageModels.HelpSupport;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.PageModels.Videos;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>The dashboard and side menu, the settings entries and the in-app survey.</summary>
    public class DashboardTests
    {
        /// <summary>
        /// Tile titles, in order, for a user with all rights; index 2 is the trailer check that the
        /// first test opens at its end.
        /// </summary>
        private static readonly string[] AllAreas = { "Transports", "Contact person", "Trailer check", "Useful POIs", "Video-Tutorials", "Training documents" };

        [Fact]
        public async Task Dashboard_TilesAndMenuPerRights_UserInMenu_BannerOpensItsAddress_EachEntryOpens_BackReturnsHome()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            Assert.True(await app.Host.WaitFor(() => dashboard.Items.Count > 0));
            Assert.Equal(AllAreas, dashboard.Items.Select(i => i.Title.ToString()));
            Assert.True(dashboard.IsVisibleLtNowBanner);

            // The banner tap is checked only through the browser report it leaves, whose address
            // carries a campaign query string.
            await TapLine(app, @"tap: GALROVEX NOW");
            Assert.True(await app.Host.WaitFor(() => app.Host.Reports.Contains("[browser] https://galrovex-now.example/?utm_source=LT_app&utm_medium=LTN_link")), app.Output);

            await TapLine(app, "menu");
            var menu = await app.Host.Show();
            // The screen prints the menu's user label in quotes, with its line break written as
            // backslash-n.
            Assert.Contains("label \"Anna Berger\\nanna.berger@driver.example\"", menu);
            // Menu items are read from every "item:" line. The menu also holds Dashboard and
            // Settings, which have no tile.
            Assert.Equal(new[] { "Dashboard", "Transports", "Contact person", "Trailer check", "Useful POIs", "Settings", "Video-Tutorials", "Training documents" },
                Regex.Matches(menu, @"item: (.+)").Select(m => m.Groups[1].Value.Trim()));

            // Back with the menu open only closes the menu.
            await app.Host.Back();
            Assert.DoesNotContain("menu (close)", await app.Host.Show());
            // The back press that closed the menu writes no [back] report.
            Assert.DoesNotContain(app.Host.Reports, r => r.StartsWith("[back]"));

            // Each menu entry is paired with the page model that tapping it should bring on top.
            var roots = new (string Entry, Type Model)[]
            {
                ("Transports", typeof(TransportsOverviewPageModel)), ("Contact person", typeof(SearchContactsPageModel)),
                ("Trailer check", typeof(TrailercheckInfoPageModel)), ("Useful POIs", typeof(PoisContainerPageModel)), ("Settings", typeof(SettingsPageModel)),
                ("Video-Tutorials", typeof(VideoTutorialsContainerPageModel)), ("Training documents", typeof(TrainingDocumentsContainerPageModel)),
            };
            foreach (var (entry, model) in roots)
            {
                // The menu is opened only when the screen does not already show it open, so each
                // pass works whatever state the previous one left.
                if (!(await app.Host.Show()).Contains("menu (close)")) await TapLine(app, "menu");
                // The trailing \n makes the pattern match the entry's whole text, so an entry
                // cannot match a longer entry that starts with the same words.
                await TapLine(app, $"item: {entry}\n");
                // IsInstanceOfType also accepts subclasses of the expected page model.
                Assert.True(await app.Host.WaitFor(() => model.IsInstanceOfType(app.Host.CurrentPageModel)), $"{entry}\n{app.Output}");
                await app.Host.Back();
                await app.WaitFor<DashboardPageModel>();
            }

            // The tile and the settings icon open the same roots.
            await app.Run(dashboard.Items[2].AddCommand);
            await app.WaitFor<TrailercheckInfoPageModel>();
            await app.Host.Back();
            await app.Run((await app.WaitFor<DashboardPageModel>()).SettingsCommand);
            await app.WaitFor<SettingsPageModel>();
        }

        [Fact]
        public async Task Dashboard_WithoutTransportAndTrailerRights_NoSuchTilesOrEntries_NoBanner()
        {
            await using var app = await AppSession.Start();
            // User 1001's rights are replaced in the store with a comma-separated list before
            // signing in. The expected dashboard then lacks the Transports and Trailer check tiles
            // and entries and shows no banner.
            app.Store.Users.Single(u => u.Id == 1001).Rights = "LT_APP_MEINE_AUFTRAEGE,LT_APP_TRAILERCHECK";
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            Assert.True(await app.Host.WaitFor(() => dashboard.Items.Count > 0));

            Assert.Equal(new[] { "Contact person", "Useful POIs", "Video-Tutorials", "Training documents" }, dashboard.Items.Select(i => i.Title.ToString()));
            Assert.False(dashboard.IsVisibleLtNowBanner);
            await TapLine(app, "menu");
            Assert.Equal(new[] { "Dashboard", "Contact person", "Useful POIs", "Settings", "Video-Tutorials", "Training documents" },
                Regex.Matches(await app.Host.Show(), @"item: (.+)").Select(m => m.Groups[1].Value.Trim()));
        }

        [Fact]
        public async Task Settings_EachCellLeadsWhereItsCodeSays()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.Run((await app.WaitFor<DashboardPageModel>()).SettingsCommand);
            var settings = await app.WaitFor<SettingsPageModel>();
            // Cell labels are looked up through the page's own translation service, so the
            // expected texts follow the app's language.
            string T(string key) => settings.TranslationsService.Translate(key);

            // The language cell is matched by the literal text "English", and each cell is paired
            // with the page model it should open.
            var pages = new (string Cell, Type Model)[]
            {
                ("English", typeof(ChangeLanguagePageModel)), (T("persoenliche_daten"), typeof(GpmUserPersonalDetailsPageModel)),
                (T("ausweisdokumente"), typeof(GpmDocumentsPageModel)), (T("passwort"), typeof(GpmChangePasswordPageModel)), (T("guided_tour"), typeof(TourPageModel)),
                (T("hilfe_und_support"), typeof(HelpSupportPageModel)), (T("nutzungsbedingungen"), typeof(TermsOfUsePageModel)),
            };
            foreach (var (cell, model) in pages)
            {
                // Regex.Escape is needed because TapLine treats its pattern as a regular
                // expression, and translated labels may contain characters that are special in
                // one.
                await TapLine(app, $"item: {Regex.Escape(cell)}\n");
                Assert.True(await app.Host.WaitFor(() => model.IsInstanceOfType(app.Host.CurrentPageModel)), $"{cell}\n{app.Output}");
                await app.Host.Back();
                await app.WaitFor<SettingsPageModel>();
            }

            // These two cells open the browser instead of a page, so both are tapped first and
            // then exactly two browser reports are awaited.
            await TapLine(app, $"item: {T("datenschutz")}\n");
            await TapLine(app, $"item: {T("kontakt")}\n");
            Assert.True(await app.Host.WaitFor(() => app.Host.Reports.Count(r => r.StartsWith("[browser]")) == 2));
            Assert.Contains("[browser] https://secure.portal.example/EN/public/termsofuse#5", app.Host.Reports);
            Assert.Contains("[browser] https://www.carrier-portal.example/en/contact", app.Host.Reports);

            await TapLine(app, $"item: {T("logout")}\n");
            await app.WaitFor<LoginPageModel>();
            // After logout, no session in the backend store may belong to user 1001.
            Assert.True(await app.Host.WaitFor(() => app.Store.Sessions.Values.All(s => s.UserId != 1001)));
        }

        [Fact]
        public async Task Survey_FeedbackTabOpensSurvey_DontShowAgainHidesItForGood()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();

            // The feedback tab appears on screen as an image line. Tapping it opens the survey,
            // whose URL carries the app language.
            await TapLine(app, "tap: image feedback_background");
            var survey = await app.WaitFor<AppSurveyPageModel>();
            Assert.Equal("https://survey.portal.example/galrovex-2024?lang=en", survey.AppSurveyUrl);
            await app.Run(survey.CloseAppSurveyCommand);
            await app.WaitFor<DashboardPageModel>();

            await TapLine(app, "tap: image feedback_background");
            // Rejecting the survey, unlike closing it, removes the tab. The restart below checks
            // that it stays removed.
            await app.Run((await app.WaitFor<AppSurveyPageModel>()).RejectAppSurveyCommand);
            await app.WaitFor<DashboardPageModel>();
            Assert.DoesNotContain("feedback_background", await app.Host.Show());

            // Launch ends the running app and starts it again on the same data folder.
            await app.Launch();
            await app.WaitFor<DashboardPageModel>();
            Assert.DoesNotContain("feedback_background", await app.Host.Show());
        }

        [Fact]
        public async Task Survey_OutsideItsDateRange_NoFeedbackTab()
        {
            await using var app = await AppSession.Start();
            // The survey's end date is moved to yesterday in the store. The app is then restarted
            // so that it starts after the change.
            app.Store.Survey.End = DateTime.Now.AddDays(-1);
            await app.Launch();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();
            Assert.DoesNotContain("feedback_background", await app.Host.Show());
        }

        /// <summary>Taps the first numbered line on screen that matches the pattern, as a finger would; with a URL, a link in that web view.</summary>
        internal static async Task TapLine(AppSession app, string pattern, string url = null)
        {
            // A newline is appended so that patterns ending in \n can also match the last line on
            // screen.
            var screen = await app.Host.Show() + "\n";
            // Each screen line starts with a bracketed number. Regex.Match takes the first
            // matching line, so a pattern must be specific enough to pick the intended one.
            var match = Regex.Match(screen, @"\[(\d+)\]\s+" + pattern);
            Assert.True(match.Success, $"no \"{pattern}\" on screen:\n{screen}");
            var number = int.Parse(match.Groups[1].Value);
            // The parsed number is what Host.Tap takes; with a url, the tap goes to that link
            // inside the web view with that number.
            await (url == null ? app.Host.Tap(number) : app.Host.Tap(number, url));
            // Waits for the work the tap started before the caller inspects the screen or the page
            // models.
            await app.Host.Wait();
        }
    }
}
