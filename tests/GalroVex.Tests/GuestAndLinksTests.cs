/*
 * Tests for the app's start-up links and for acting on behalf of another user. A guest link, after
 * privacy consent and the guest terms, opens a single transport in a guest session without the
 * menu, and closing it returns to login or to the signed-in dashboard. Mail links carry a hash
 * that confirms a changed e-mail, opens account activation or guides through a password reset; the
 * tests check the resulting notification, the store's sessions and browser reports. The support
 * tests sign in as a support user, act for a found driver, and check the write right and how
 * leaving ends the session.
 */
using GalroVex.Backend;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Authentication;
using SkiaSharp;
using Xunit;

namespace GalroVex.Tests
{
    public class GuestAndLinksTests
    {
        /// <summary>
        /// The hash parameter of this link selects the guest transport L-1001.
        /// </summary>
        private const string GuestLink = "https://secure.freight-portal.example/guest/loads?hash=gv-guest-7Qm2Lp9T";
        /// <summary>
        /// Mail-link prefix; each test appends its own hash.
        /// </summary>
        private const string MailLink = "https://secure.freight-portal.example/en/public/HashLandingpage?hash=";

        [Fact]
        public async Task GuestLink_AfterConsentShowsTheOneTransportWithoutMenu_CloseGoesToLogin()
        {
            // The session is launched through the link, so privacy consent comes first.
            await using var app = await AppSession.Start(o => o.Link = GuestLink);
            await app.AcceptPrivacyPolicy();
            var transport = await OpenGuestTransport(app);
            Assert.Equal("4711-0001", transport.Title);
            Assert.IsNotType<FlyoutPage>(app.Host.Window.Page);
            // The store holds a guest session bound to L-1001, and the window's page is not a
            // flyout, so no menu is offered.
            Assert.Contains(app.Store.Sessions.Values, s => s.Guest && s.LeistungsId == "L-1001");

            await app.Run(transport.CloseGuestSessionCommand);
            // Without a session of one's own, closing the guest session ends on the login page.
            await app.WaitFor<LoginPageModel>();
        }

        [Fact]
        public async Task GuestLink_WhileSignedIn_CloseReturnsToOwnSession()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();

            // The link is opened on the host while signed in, and the guest flow then starts on
            // top of the existing session.
            await app.Host.Invoke(() => app.Host.OpenLink(GuestLink));
            var transport = await OpenGuestTransport(app);
            await app.Run(transport.CloseGuestSessionCommand);
            await app.WaitFor<DashboardPageModel>();
            // Closing returns to the user's own dashboard inside the flyout with its menu.
            Assert.IsAssignableFrom<FlyoutPage>(app.Host.Window.Page);
        }

        [Fact]
        public async Task InvalidGuestLink_ShowsTheErrorOnLogin()
        {
            // Replacing the last four characters of the hash with "xxxx" gives an unknown guest
            // hash.
            await using var app = await AppSession.Start(o => o.Link = GuestLink[..^4] + "xxxx");
            var login = await app.WaitFor<LoginPageModel>();
            Assert.True(await app.Host.WaitFor(() => login.TopNotification));
            Assert.Contains("no longer valid", login.TopNotificationDescription);
            // The login page reports that the link is no longer valid, and no guest session is
            // created.
            Assert.DoesNotContain(app.Store.Sessions.Values, s => s.Guest);
        }

        [Fact]
        public async Task MailLink_Valid_LogsOutAndShowsSuccessOnLogin()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();
            // A pending change for user 1001 is registered under the hash that the link below
            // carries.
            app.Store.PendingEmails.Add(new PendingEmail { UserId = 1001, NewEmail = "anna.new@driver.example", Hash = "gv-mail-1" });

            await app.Host.Invoke(() => app.Host.OpenLink(MailLink + "gv-mail-1"));
            var login = await app.WaitFor<LoginPageModel>();
            Assert.True(await app.Host.WaitFor(() => login.TopNotification));
            Assert.Equal("Your e-mail address has been changed.", login.TopNotificationDescription);
            // Opening the link applies the new address, ends every session and reports the
            // portal's confirmation page to the browser.
            Assert.Equal("anna.new@driver.example", app.Store.User(1001).Email);
            Assert.Empty(app.Store.Sessions);
            Assert.Contains("[browser] https://portal.example/en/public/email-confirmed", app.Host.Reports);
        }

        [Fact]
        public async Task MailLink_PasswordReset_LogsOutOnceThePortalHasPassedSetPassword()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();

            // The reset hash opens the activation page, which shows the portal's pages as web
            // lines.
            await app.Host.Invoke(() => app.Host.OpenLink(MailLink + "gv-reset-1001"));
            await app.WaitFor<GpmActivateUserPageModel>();
            foreach (var url in new[] { "https://portal.example/en/public/set-password", "https://portal.example/my.logout.php3" })
            {
                // The session is checked before each tap, so it must survive the set-password step
                // and end only on the portal's logout page.
                Assert.Single(app.Store.Sessions);
                await DashboardTests.TapLine(app, "web: ", url);
            }
            await app.WaitFor<LoginPageModel>();
            Assert.Empty(app.Store.Sessions);
        }

        [Fact]
        public async Task MailLink_Invalid_ShowsWarningOnLogin_OrTheActivationPage()
        {
            // An unknown mail hash at start-up ends on login with a warning-type notification
            // beginning with the confirmation text.
            await using var app = await AppSession.Start(o => o.Link = MailLink + "gv-unknown");
            var login = await app.WaitFor<LoginPageModel>();
            Assert.True(await app.Host.WaitFor(() => login.TopNotification));
            Assert.Equal(Mobile.App.Helpers.TopNotificationType.Warning, login.TopNotificationType);
            Assert.StartsWith("Your new e-mail address has been confirmed.", login.TopNotificationDescription);

            // An activation hash opened afterwards leads to the activation page.
            await app.Host.Invoke(() => app.Host.OpenLink(MailLink + "gv-activate-1002"));
            await app.WaitFor<GpmActivateUserPageModel>();
        }

        [Fact]
        public async Task Support_FindsAUserAndActsForThem_LeavingLogsOut()
        {
            await using var app = await AppSession.Start();
            await app.Login("sam.helper@support.example", "Help-Desk-24");
            var dashboard = await ActForAnna(app);
            Assert.True(dashboard.Impersonate);
            // The single session acts for user 1001, and the stored user carries the support write
            // right.
            Assert.Equal(1001, app.Store.Sessions.Values.Single().ActingUserId);
            Assert.True((await StartTests.Settings(app, s => s.GetUser())).Rights.HasFlag(UserRights.SUPPORTTOOL_LT_CN_WRITE));

            // Tapping the acting banner does not return to the support search; it logs out
            // completely and ends every session.
            await app.Run(dashboard.ImpersonateTappedCommand);
            await app.WaitFor<LoginPageModel>();
            Assert.Empty(app.Store.Sessions);
        }

        [Fact]
        public async Task Support_WithoutWriteRight_SendStaysDisabled()
        {
            await using var app = await AppSession.Start();
            // User 1003 is the support account used below, and it is given no write right before
            // signing in.
            app.Store.User(1003).SupportWrite = false;
            await app.Login("sam.helper@support.example", "Help-Desk-24");
            var dashboard = await ActForAnna(app);
            await app.Run(dashboard.Items[0].AddCommand);
            var overview = await app.WaitFor<TransportsOverviewPageModel>();
            await app.Run(overview.FetchTransportDetailsCommand, "L-1001");
            if (app.Host.CurrentPageModel is MessagePageModel message) await app.Run(message.ReadCommand);
            var transport = await app.WaitFor<TransportContainerPageModel>();
            await app.Run(transport.ShowActionMenuCommand);
            var menu = await app.WaitFor<ActionMenuPageModel>();
            await app.Run(menu.ActionMenuCommand, menu.ActionMenuItems.First(i => i.Id == 3));
            var lasi = await app.WaitFor<LasiPageModel>();

            var photo = Path.Combine(app.DataFolder, "photo.jpg");
            using (var bitmap = new SKBitmap(64, 48)) File.WriteAllBytes(photo, bitmap.Encode(SKEncodedImageFormat.Jpeg, 80).ToArray());
            app.Answer("2");
            app.Answer(photo);
            await app.Run(lasi.AddPhotoCommand);
            // The photo is accepted into the list, yet sending stays disabled, because the acting
            // support user may not write.
            Assert.Single(lasi.Items);
            Assert.False(lasi.SendingEnabled);
        }

        /// <summary>Support view: finds Anna and acts for her (through her company selection to the dashboard).</summary>
        private static async Task<DashboardPageModel> ActForAnna(AppSession app)
        {
            var support = await app.WaitFor<SupportPageModel>();
            // The search phrase must yield exactly one support cell, which Assert.Single enforces.
            await app.Set(() => support.SearchPhrase = "berger");
            await app.Run(support.SearchCommand);
            var anna = (SupportCellViewModel)Assert.Single(support.ListItems);
            // Tapping the cell starts acting for that driver and ends on their dashboard.
            await app.Run(anna.TapCommand);
            return await app.WaitFor<DashboardPageModel>();
        }

        /// <summary>Privacy (if asked) is done: the guest terms, then the transport and its unread notice.</summary>
        private static async Task<TransportContainerPageModel> OpenGuestTransport(AppSession app)
        {
            // The guest terms must be accepted, and the transport's unread notice read, before the
            // transport page appears.
            var terms = await app.WaitFor<TermsOfUsePageModel>();
            await app.Run(terms.AcceptCommand);
            var message = await app.WaitFor<MessagePageModel>();
            await app.Run(message.ReadCommand);
            return await app.WaitFor<TransportContainerPageModel>();
        }
    }
}
