/*
 * Exercises the transports part of the app against three seeded transports, L-1001, L-1002 and
 * L-1003, which fall on yesterday, today and tomorrow. OpenOverview signs in, opens the first
 * dashboard tile and waits until all three are loaded and today's entry shows its mandatory-action
 * status, so each test starts from a filled overview. Tests change app.Store under a lock to act
 * as the dispatcher or another device, then drive refreshes, navigation and Back through app.Run
 * and app.Host. Checks cover page models, the stored filter settings and host reports. The error
 * paths clear the server sessions or stop the backend.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>The transports overview and filter, a transport's detail and notice, its contact person, their error paths.</summary>
    public class TransportsTests
    {
        [Fact]
        public async Task Overview_FillsDayTabsWithOpenTaskBadges_NoticeOfMissingTimeRanges_AndRefreshes()
        {
            await using var app = await AppSession.Start();
            var overview = await OpenOverview(app);

            Assert.Equal(new[] { "L-1001" }, overview.YesterdayList.Select(x => x.LeistungsId));
            Assert.Equal(new[] { "L-1002" }, overview.TodayList.Select(x => x.LeistungsId));
            Assert.Equal(new[] { "L-1003" }, overview.TomorrowList.Select(x => x.LeistungsId));
            Assert.Equal(3, overview.AllList.Count);
            // L-1001: load securing, arrival/departure, rejected freight document; L-1002: trailer check, arrival/departure.
            Assert.Equal(3, overview.YesterdayList[0].NumberOfMandatoryActions);
            Assert.Equal(2, overview.TodayList[0].NumberOfMandatoryActions);
            // Tomorrow's transport shows no badge: tasks lying in the future are not counted.
            Assert.False(overview.TomorrowList[0].IsVisbleNumberOfMandatoryActions);

            // The checkpoint of L-1002 has no time range: the notice leads to the list of those transports.
            Assert.True(overview.IsVisibleTransportsMissingTimerangeNotification);
            await app.Run(overview.NavigateToTransportsMissingTimerangeOverviewPageCommand);
            var missing = await app.WaitFor<TransportsMissingTimerangeOverviewPageModel>();
            Assert.Equal("L-1002", Assert.Single(missing.MissingTimerangeNamServices).ServiceId);
            // Back returns to the overview; WaitFor fetches the page model now shown.
            await app.Host.Back();
            overview = await app.WaitFor<TransportsOverviewPageModel>();

            // The trailer check of L-1002 is done elsewhere, then asked for again; each pull on the tab asks the server again.
            foreach (var (required, open) in new[] { (false, 1), (true, 2) })
            {
                // First pass: the trailer check is no longer required, so L-1002 has one open
                // action. Second pass: it is required again, which gives two.
                lock (app.Store)
                    foreach (var m in app.Store.Transport("L-1002").Story.TransportMeilensteine.Where(m => m.TrailerCheck != null))
                        m.TrailerCheck.Required = required;
                // Pull-to-refresh is reached through the dashboard tests' line helper. The
                // parentheses are escaped because the label is passed as a pattern.
                await DashboardTests.TapLine(app, @"refresh \(pull\)");
                // Waits until the badge count matches and the today tab has stopped refreshing, so
                // the second pass cannot read the first pass's result.
                Assert.True(await app.Host.WaitFor(() => overview.TodayList.Single().NumberOfMandatoryActions == open && !overview.IsRefreshingToday), app.Output);
            }
        }

        [Fact]
        public async Task Filter_SwitchesAndTextSearch_NarrowTheList_AndAreStored()
        {
            await using var app = await AppSession.Start();
            var overview = await OpenOverview(app);

            var filter = await OpenFilter(app, overview);
            // Turns on the trailer-check filter, and the round button applies it and returns to
            // the overview.
            await app.Run(filter.TrailerCheckSwitchCommand);
            await app.Run(filter.TransportsRoundButtonCommand);
            overview = await app.WaitFor<TransportsOverviewPageModel>();
            // Only L-1002 has an open trailer check (L-1003 lies in the future: no open tasks are asked for).
            Assert.True(await app.Host.WaitFor(() => overview.AllList.Count == 1 && overview.AllList[0].LeistungsId == "L-1002" && overview.IsFilterActive), app.Output);
            // The button text counts the active filters: one switch gives "(1)".
            Assert.Equal("(1)", overview.ButtonFilterTextCount);

            var settings = app.Host.Services.GetRequiredService<ISettingsRepository>();
            // The choice is persisted through ISettingsRepository. Invoke runs the call on the
            // host, and Unwrap flattens the nested task it returns.
            Assert.True((await app.Host.Invoke(() => settings.GetTransportsFilter()).Unwrap()).IncludeTrailerCheck);

            // The page shows the stored choice again; the switch off and a text search instead.
            filter = await OpenFilter(app, overview);
            Assert.True(await app.Host.WaitFor(() => filter.TrailerCheckSwitchState), app.Output);
            await app.Run(filter.TrailerCheckSwitchCommand);
            await app.Set(() => filter.TextSearch = "Wien");
            await app.Run(filter.TransportsRoundButtonCommand);
            overview = await app.WaitFor<TransportsOverviewPageModel>();
            // "Wien" matches only L-1001, which lies yesterday, so the today tab is empty and
            // shows the no-results state.
            Assert.True(await app.Host.WaitFor(() => overview.AllList.Count == 1 && overview.AllList[0].LeistungsId == "L-1001"), app.Output);
            Assert.Empty(overview.TodayList);
            Assert.True(overview.IsVisibleNoResults);
            var stored = await app.Host.Invoke(() => settings.GetTransportsFilter()).Unwrap();
            Assert.Equal("Wien", stored.TextSearch);
            Assert.False(stored.IncludeTrailerCheck);
            Assert.Empty(app.Host.Errors);
        }

        [Fact]
        public async Task Detail_ShowsTimeline_NoticePopsUpOnceAndIsMarkedRead_ActionMenu_ReloadsOnReturn()
        {
            await using var app = await AppSession.Start();
            var overview = await OpenOverview(app);
            // The LeistungsId is passed as the command parameter.
            await app.Run(overview.FetchTransportDetailsCommand, "L-1001");

            // An unread notice pops up first, before the transport detail appears.
            var message = await app.WaitFor<MessagePageModel>();
            Assert.Equal("Please call the unloading point 30 minutes before arrival. Use gate 4.", message.NoticeText);
            await app.Run(message.ReadCommand);
            var detail = await app.WaitFor<TransportContainerPageModel>();
            var t = app.Store.Transport("L-1001");
            // Reading the notice stores the hash of its text with the transport on the backend.
            Assert.Equal(GalroVex.Backend.BackendStore.Hash(t.Notice), t.NoticeReadHash);

            var vm = detail.TransportDetailViewModel;
            Assert.Equal("4711-0001", detail.Title);
            Assert.Equal("M-GV 1001", vm.Zugmaschine.ZugmaschinenKennzeichen);
            Assert.Equal("M-TR 2001", vm.Trailer.TrailerKennzeichen);
            Assert.Equal(2, vm.MilestoneDetailItems.Count);
            Assert.Equal(FreightDocumentsStatus.Error, vm.FreightDocumentsStatus);
            Assert.EndsWith("(1)", detail.TabMessagesText);
            Assert.Equal(t.Notice, detail.NoticeText);

            await app.Run(detail.ShowActionMenuCommand);
            var menu = await app.WaitFor<ActionMenuPageModel>();
            Assert.Equal(5, menu.ActionMenuItems.Count);
            // Meanwhile the dispatcher swaps the trailer: the transport reloads when it shows again.
            lock (app.Store) t.Story.Trailer.TrailerKennzeichen = "M-TR 2099";
            // Closing the menu shows the detail again, which reloads the transport and picks up
            // the trailer changed in the store.
            await app.Run(menu.CloseCommand);
            detail = await app.WaitFor<TransportContainerPageModel>();
            Assert.True(await app.Host.WaitFor(() => detail.TransportDetailViewModel.Trailer.TrailerKennzeichen == "M-TR 2099"), app.Output);

            // Opened again, the read notice no longer pops up.
            await app.Host.Back();
            overview = await app.WaitFor<TransportsOverviewPageModel>();
            await app.Run(overview.FetchTransportDetailsCommand, "L-1001");
            await app.WaitFor<TransportContainerPageModel>();
            // After the host settles, the detail page is still current, so the notice already read
            // did not pop up again.
            await app.Host.Wait();
            Assert.IsType<TransportContainerPageModel>(app.Host.CurrentPageModel);

            // A trailer check the dispatcher no longer asks for, with none done, shows no status.
            await app.Host.Back();
            overview = await app.WaitFor<TransportsOverviewPageModel>();
            // The first milestone of L-1002 no longer asks for a trailer check, and none has been
            // done.
            lock (app.Store) app.Store.Transport("L-1002").Story.TransportMeilensteine[0].TrailerCheck.Required = false;
            await app.Run(overview.FetchTransportDetailsCommand, "L-1002");
            detail = await app.WaitFor<TransportContainerPageModel>();
            Assert.Equal(3, detail.TransportDetailViewModel.MilestoneDetailItems.Count);
            Assert.Equal(TrailerCheckStatus.None, detail.TransportDetailViewModel.MilestoneDetailItems[0].TrailerCheckStatus);
        }

        [Fact]
        public async Task Contact_CallsLandlineAndMobile_AndWritesAnEmail()
        {
            await using var app = await AppSession.Start();
            var overview = await OpenOverview(app);
            await app.Run(overview.FetchTransportDetailsCommand, "L-1002");
            var detail = await app.WaitFor<TransportContainerPageModel>();
            Assert.True(detail.IsVisibleToolbarItemContact);

            await app.Run(detail.ShowContactCommand);
            var contact = await app.WaitFor<ContactPageModel>();
            await app.Run(contact.LandlineDialCommand);
            await app.Run(contact.MobileDialCommand);
            await app.Run(contact.SendEmailCommand);
            // The host records dial and e-mail requests as reports instead of opening real apps.
            Assert.Contains("[dialer] +49 89 5550102", app.Host.Reports);
            Assert.Contains("[dialer] +49 170 5550102", app.Host.Reports);
            Assert.Contains(app.Host.Reports, r => r.StartsWith("[email] to jonas.wirth@dispatch.example"));

            // Closing the contact page returns to the transport, and back from there to the overview.
            await app.Run(contact.CloseCommand);
            // Closing the contact page returns to the same detail instance, and Back reaches the
            // same overview.
            Assert.Same(detail, await app.WaitFor<TransportContainerPageModel>());
            await app.Host.Back();
            Assert.Same(overview, await app.WaitFor<TransportsOverviewPageModel>());
        }

        [Fact]
        public async Task ExpiredSession_InOverviewAndInDetail_LogsOut()
        {
            await using var app = await AppSession.Start();
            var overview = await OpenOverview(app);
            // Clearing the server sessions invalidates the app's session, so the next request
            // sends the app to the login page.
            lock (app.Store) app.Store.Sessions.Clear();
            await app.Run(overview.RefreshAllCommand);
            await app.WaitFor<LoginPageModel>();

            var login = await app.WaitFor<LoginPageModel>();
            await app.Set(() => { login.Email = AppSession.Driver; login.Password = AppSession.DriverPassword; });
            await app.Run(login.LoginCommand);
            // Already signed in by hand above, so OpenOverview must skip its own login.
            overview = await OpenOverview(app, false);
            lock (app.Store) app.Store.Sessions.Clear();
            // Opening a detail with an expired session also ends on the login page.
            await app.Run(overview.FetchTransportDetailsCommand, "L-1002");
            await app.WaitFor<LoginPageModel>();
        }

        [Fact]
        public async Task NoInternet_ShowsTheConnectionPopup()
        {
            await using var app = await AppSession.Start();
            var overview = await OpenOverview(app);
            // Without a network the server cannot be reached.
            await app.Host.SetOnline(false);
            // The app is offline and the backend is stopped, so the refresh cannot reach the
            // server either way.
            await app.Backend.StopAsync();
            await app.Run(overview.RefreshAllCommand);

            var popup = await app.WaitFor<PopupBasePageModel>();
            Assert.Equal(popup.TranslationsService.Translate("verbindung", false), popup.Title);
            // The failed refresh keeps the three transports already loaded.
            Assert.Equal(3, overview.AllList.Count);
        }

        private static async Task<TransportsOverviewPageModel> OpenOverview(AppSession app, bool login = true)
        {
            if (login) await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // Dashboard tiles load asynchronously; Items[0] is the tile that leads to the
            // transports overview.
            await app.Host.WaitFor(() => dashboard.Items?.Count > 0);
            await app.Run(dashboard.Items[0].AddCommand);
            var overview = await app.WaitFor<TransportsOverviewPageModel>();
            // The wait covers both the full list and today's status indicator, so callers start
            // from fully loaded data.
            Assert.True(await app.Host.WaitFor(() => overview.AllList.Count == 3 && overview.TodayList.Any(x => x.IsVisbleMandatoryActionsStatus)), app.Output);
            return overview;
        }

        private static async Task<FilterPageModel> OpenFilter(AppSession app, TransportsOverviewPageModel overview)
        {
            // On the overview the round button opens the filter, while on the filter page a
            // command of the same name applies the filter.
            await app.Run(overview.TransportsRoundButtonCommand);
            return await app.WaitFor<FilterPageModel>();
        }
    }
}
