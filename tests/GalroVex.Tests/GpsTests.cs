/*
 * Tests the app's GPS tracking end to end: each test starts a fresh backend and app through
 * AppSession, signs in or opens a guest link, and drives page models by running their commands on
 * the main thread. The Overview helper leads to the transports overview. SwitchOn opens the GPS
 * page, taps the switch and accepts the disclosure. Push makes the host's location service report
 * its configured position. The tests then check the backend store's received positions, the host's
 * Reports and Show text, and the settings repository. Host options, set at Start or changed on the
 * running host, choose each case.
 */
using System.Reflection;
using GalroVex.Host;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.HelpSupport;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.LocationPermissions;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.TrailerCheck;
using GalroVex.Mobile.App.PageModels.Transports;
using Xunit;

namespace GalroVex.Tests
{
    public class GpsTests
    {
        [Fact]
        public async Task GpsSwitch_OnAfterConsent_PushesPositionsForTodaysTransports_OffStopsThem()
        {
            // The host's configured location is what Push later reports, so the 48.1 and 11.5
            // checked below come from here.
            await using var app = await AppSession.Start(o => o.Location = new Location(48.1, 11.5));
            var overview = await Overview(app);
            Assert.False(overview.IsGpsTrackingOn);
            // SwitchOn returns only after the switch state reads on, so the asserts below see the
            // finished switch-on rather than a half-done one.
            var gps = await SwitchOn(app, overview.ShowGpsTrackingPageCommand);
            Assert.True(gps.GpsSwitchState);
            var settings = app.Host.Services.GetRequiredService<ISettingsRepository>();
            // Both the GPS flag and the telematics flag are expected to be stored once the switch
            // is on.
            Assert.True(await settings.GetGpsAllowed() && await settings.GetTelematicsForOrderDetailsAllowed());
            Assert.Contains("[location] updates started", app.Host.Reports);

            // The location service hands over the phone's position: pushed with plates and service ids.
            await Push(app);
            // The ^1 index takes the newest pushed position, the one Push just caused.
            var position = app.Store.GpsPositions[^1];
            Assert.Equal(("70001", "48.1", "11.5"), (position.PartnerNumber, position.Latitude, position.Longitude));
            Assert.Equal(new[] { "M-GV 1001" }, position.LicencePlateList);
            Assert.Equal(new[] { "L-1001", "L-1002", "L-1003" }, position.ServiceIdList);
            // Besides storing the position, the backend is expected to mark a transport of today
            // as having received a tracing signal.
            Assert.True(app.Store.Transport("L-1002").Story.TracingSignalEmpfangen);

            await app.Run(gps.CloseCommand);
            await app.WaitFor<TransportsOverviewPageModel>();
            // The overview's indicator is polled with WaitFor, because it may update after the
            // overview is back on top.
            Assert.True(await app.Host.WaitFor(() => overview.IsGpsTrackingOn));

            await app.Run(overview.ShowGpsTrackingPageCommand);
            gps = await app.WaitFor<GpsTrackingPageModel>();
            await app.Run(gps.GpsSwitchIconTappedCommand);
            Assert.False(gps.GpsSwitchState);
            // Switching off clears the telematics flag, which the next push is expected to
            // respect.
            Assert.False(await settings.GetTelematicsForOrderDetailsAllowed());
            // The count is taken before the second push, so an unchanged count afterwards shows
            // that the pushes have stopped.
            var pushed = app.Store.GpsPositions.Count;
            await Push(app);
            Assert.Equal(pushed, app.Store.GpsPositions.Count);
        }

        [Fact]
        public async Task GpsSwitch_PermissionDenied_StaysOff_AndOffersTheSettings()
        {
            // With permissions refused by the host, the flow goes through the disclosure and then
            // a prompt to open the device settings.
            await using var app = await AppSession.Start(o => o.PermissionsGranted = false);
            var overview = await Overview(app);
            await app.Run(overview.ShowGpsTrackingPageCommand);
            var gps = await app.WaitFor<GpsTrackingPageModel>();
            await app.Run(gps.GpsSwitchIconTappedCommand);
            await app.Run((await app.WaitFor<LocationPermissionPopUpPageModel>()).OkCommand);

            // Accepting this popup opens the location settings; the switch must stay off and
            // nothing may be stored.
            await app.Run((await app.WaitFor<FleetEnableGpsPopUpPageModel>()).OkCommand);
            Assert.Contains("[permission] LocationAlways: denied", app.Host.Reports);
            Assert.Contains("[settings] location settings opened", app.Host.Reports);
            Assert.False(gps.GpsSwitchState);
            Assert.False(await app.Host.Services.GetRequiredService<ISettingsRepository>().GetGpsAllowed());
        }

        [Fact]
        public async Task GpsSwitch_DeviceLocationOff_ShowsOff_AndOffersTheSettings()
        {
            await using var app = await AppSession.Start(o => o.Location = new Location(48.1, 11.5));
            var overview = await Overview(app);
            await app.Run((await SwitchOn(app, overview.ShowGpsTrackingPageCommand)).CloseCommand);
            // GPS is turned off on the running host after the switch-on, so opening the page again
            // sees device location off while consent is still stored.
            app.Host.Options.GpsEnabled = false;

            await app.Run(overview.ShowGpsTrackingPageCommand);
            var gps = await app.WaitFor<GpsTrackingPageModel>();
            // The test waits until the switch reads off and the label text is set, rather than
            // reading them as soon as WaitFor returns.
            Assert.True(await app.Host.WaitFor(() => !gps.GpsSwitchState && gps.WantToShareMyGpsDataWithLkwZalviviaLabelText != null));
            Assert.Contains(app.Text("warum_meine_gpsdaten_lkwnbspwalter_teilen"), await app.Host.Show());
            await app.Run(gps.GpsSwitchIconTappedCommand);
            await app.Run((await app.WaitFor<FleetEnableGpsPopUpPageModel>()).OkCommand);
            Assert.Contains("[settings] location settings opened", app.Host.Reports);
            Assert.False(gps.GpsSwitchState);
        }

        [Fact]
        public async Task GpsSwitch_DisclosureDeclined_StaysOff()
        {
            // No location option is given here, because the disclosure is declined before any
            // position is needed.
            await using var app = await AppSession.Start();
            var overview = await Overview(app);
            await app.Run(overview.ShowGpsTrackingPageCommand);
            var gps = await app.WaitFor<GpsTrackingPageModel>();
            await app.Run(gps.GpsSwitchIconTappedCommand);
            // Cancelling the disclosure returns to the GPS page with nothing stored.
            await app.Run((await app.WaitFor<LocationPermissionPopUpPageModel>()).CancelCommand);
            await app.WaitFor<GpsTrackingPageModel>();
            Assert.False(gps.GpsSwitchState);
            Assert.False(await app.Host.Services.GetRequiredService<ISettingsRepository>().GetGpsAllowed());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task GpsSwitch_Guest_FollowsTheServersTelematicsFlag(bool sendTelematics)
        {
            // A guest link start skips sign-in and instead goes through the terms of use and a
            // message page before the transport page.
            await using var app = await AppSession.Start(o => (o.Link, o.Location) = ("https://secure.freight-portal.example/guest/loads?hash=gv-guest-7Qm2Lp9T", new Location(50.1, 14.4)));
            // The guest link's telematics flag is changed in the store before the app loads it,
            // and it decides which branch below applies.
            app.Store.GuestLinks[0].SendTelematics = sendTelematics;
            await app.AcceptPrivacyPolicy();
            await app.Run((await app.WaitFor<TermsOfUsePageModel>()).AcceptCommand);
            await app.Run((await app.WaitFor<MessagePageModel>()).ReadCommand);
            var transport = await app.WaitFor<TransportContainerPageModel>();
            await app.Run(transport.ShowGpsTrackingPageCommand);
            var gps = await app.WaitFor<GpsTrackingPageModel>();
            await app.Run(gps.GpsSwitchIconTappedCommand);
            if (sendTelematics)
            {
                await app.Run((await app.WaitFor<LocationPermissionPopUpPageModel>()).OkCommand);
                Assert.True(await app.Host.WaitFor(() => gps.GpsSwitchState));
                await app.Run(gps.CloseCommand);
                await app.WaitFor<TransportContainerPageModel>();
                await Push(app);
                var position = app.Store.GpsPositions[^1];
                // For a guest, partner number 0 is expected, with exactly one plate and one
                // service id taken from the guest link.
                Assert.Equal(("0", "M-GV 1001", "L-1001"), (position.PartnerNumber, position.LicencePlateList.Single(), position.ServiceIdList.Single()));
            }
            else
            {
                // With telematics refused by the server, a notice popup appears instead of the
                // disclosure, and no position may reach the backend.
                var notice = await app.WaitFor<PopupBasePageModel>();
                Assert.Contains(app.Text("gpsortung_deaktiviert_bitte_aktivieren_bedarf"), await app.Host.Show());
                await app.Run(notice.OkCommand);
                Assert.False(gps.GpsSwitchState);
                Assert.Empty(app.Store.GpsPositions);
            }
        }

        [Fact]
        public async Task PositionPush_TheLastPushShowsInTheHelpRequest()
        {
            // The position set here is expected again in the help request, as 48.1 and 11.5.
            await using var app = await AppSession.Start(o => o.Location = new Location(48.1, 11.5));
            var overview = await Overview(app);
            await app.Run((await SwitchOn(app, overview.ShowGpsTrackingPageCommand)).CloseCommand);
            await Push(app);
            var last = app.Store.GpsPositions[^1];

            await app.WaitFor<TransportsOverviewPageModel>();
            // Back leaves the transports overview for the dashboard, where the help entry is.
            await app.Host.Back();
            await app.Run((await app.WaitFor<DashboardPageModel>()).HelpSupportCommand);
            var help = await app.WaitFor<HelpSupportPageModel>();
            await app.Run(help.TechnicalProblemSelectCommand);
            // The answer is queued before the command runs, because Run waits for the command to
            // finish and its choice dialog reads the queued input.
            app.Answer("3");
            await app.Run(help.WhatIsItAboutExactlySelectCommand);
            await app.Set(() => help.YourMessageText = "No GPS signal shown");
            await app.Run(help.SendCommand);
            var gps = app.Store.HelpRequests.Single().Gps;
            Assert.True(gps.AppEnabled);
            // The stored time is split at index 10: the first ten characters must equal the help
            // request's date and everything after index 10 its time.
            Assert.Equal(("M-GV 1001", last.Time[..10], last.Time[11..], 48.1, 11.5), (gps.LicensePlate, gps.LastDate, gps.LastTime, gps.LastLatitude, gps.LastLongitude));
        }

        // ---- helpers ----

        private static async Task<TransportsOverviewPageModel> Overview(AppSession app)
        {
            // Login first accepts the privacy policy, so every caller starts from a fresh app.
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // The transports tile is found by its automation id, not by its position among the
            // dashboard items.
            await app.Run(dashboard.Items.First(i => i.UiTestAutomationId == "transporte").AddCommand);
            return await app.WaitFor<TransportsOverviewPageModel>();
        }

        /// <summary>Opens the GPS page, taps the switch and allows the location disclosure.</summary>
        private static async Task<GpsTrackingPageModel> SwitchOn(AppSession app, System.Windows.Input.ICommand show)
        {
            await app.Run(show);
            var gps = await app.WaitFor<GpsTrackingPageModel>();
            await app.Run(gps.GpsSwitchIconTappedCommand);
            // Accepting the disclosure returns to the GPS page. The switch turns on afterwards,
            // which is why the state is polled below.
            await app.Run((await app.WaitFor<LocationPermissionPopUpPageModel>()).OkCommand);
            await app.WaitFor<GpsTrackingPageModel>();
            Assert.True(await app.Host.WaitFor(() => gps.GpsSwitchState));
            return gps;
        }

        /// <summary>
        /// Fleet resolves its services once per process, as a phone starts the app once; this test
        /// process starts many apps, so Fleet's guest-telematics client is pointed at this app's backend.
        /// </summary>
        /// <summary>The phone's location manager reports the next position.</summary>
        private static Task Push(AppSession app) => app.Host.RunOnDispatcher(() => app.Host.Services.GetRequiredService<HostLocationService>().Push());
    }
}
