/*
 * Drives the mobile app end to end through an `AppSession` host. Each test starts a session and
 * reaches a transport's stop via `OpenStop`: sign-in, dashboard, transports overview, transport,
 * stop. It then runs page-model commands through `app.Run` and checks three things: the page
 * models, the rendered screen text from `Host.Show`, and the backend data in `app.Store`. Loads
 * finish asynchronously, so conditions are polled with `Host.WaitFor` rather than read at once.
 * Writes such as a confirmed arrival or a new ETA are checked in the store and in the transport
 * detail view model's copy of the stop.
 */
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Documents;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.PageModels.TransportDetail.DateTimePicker;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.DateTimePicker;
using GalroVex.Shared.Models.Seltarel;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>A transport's stop in detail, confirming its events, the ETA, the order conditions.</summary>
    public class MilestoneTests
    {
        /// <summary>
        /// Upper bound for each `Host.WaitFor` poll. Data arrives after commands return, so checks
        /// wait for it instead of reading immediately.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        [Fact]
        public async Task MilestoneDetails_ShowAddressHoursOrdersWithGoodsLasiFilesAndMap()
        {
            await using var app = await AppSession.Start();
            // Waits for LASI files to arrive. The default readiness check only needs the average
            // stop time, which could be set before the attachments load.
            var (_, md) = await OpenStop(app, "L-1001", 1, m => m.LasiFiles?.Length > 0);

            Assert.Equal(("Alpine Paper Example GmbH", "Beispielstraße 12"), (md.Company, md.StreetAddress));
            Assert.True(md.IsVisibleLoadingTimes);
            Assert.NotEmpty(md.LoadingTimesExtended);
            await app.Run(md.LoadingTimesHeaderTappedCommand);
            // Tapping the header expands the opening hours. The regex requires the day label to be
            // directly followed by its time label in the screen dump.
            Assert.Matches("label \"Saturday\"\\s+label \"07:00 - 12:00\"", await app.Host.Show());
            Assert.Contains("40", md.AverageStopTimeFormatted);
            Assert.Equal(("PO-88121", 2), (md.CustomerOrder.CustomerReference, md.LasiFiles.Length));
            // The suffix is the current order's position over the number of orders at this stop,
            // so this stop has two orders.
            Assert.EndsWith("1/2", md.ExtraNavigationBarText);

            // Next order: its goods, and no LASI file is tied to it; previous wraps back.
            await app.Run(md.ChangeOrderCommand, 1);
            // The order switch loads asynchronously, so the new reference and the hidden LASI
            // section are awaited together.
            Assert.True(await app.Host.WaitFor(() => md.CustomerOrder?.CustomerReference == "PO-88140" && !md.IsVisibleLasiFilesSection, Wait));
            Assert.Equal(new[] { "Cardboard", "Labels" }, md.CustomerOrder.Goods.Select(g => g.GoodsType));
            Assert.EndsWith("2/2", md.ExtraNavigationBarText);
            await app.Run(md.ChangeOrderCommand, -1);
            Assert.True(await app.Host.WaitFor(() => md.CustomerOrder?.CustomerReference == "PO-88121" && md.IsVisibleLasiFilesSection, Wait));

            // Opening a file navigates to the PDF page. `Back` must be followed by waiting for the
            // stop page before its commands are run again.
            await app.Run(md.OpenFileCommand, md.LasiFiles[0]);
            await app.WaitFor<PdfDocumentPageModel>();
            Assert.Contains("lasi_kantenschutz.pdf", await app.Host.Show());
            await app.Host.Back();
            await app.WaitFor<MilestoneDetailPageModel>();
            await app.Run(md.OpenExternalMapCommand);
            // The external map request is only reported in `app.Output` as the stop's coordinates.
            Assert.Contains("[maps] 48.1372,11.5756", app.Output);
        }

        [Fact]
        public async Task MilestoneDetails_TerminalStopShowsTrainBooking()
        {
            await using var app = await AppSession.Start();
            // This stop counts as loaded once `DepartureTimeValue` is set, which is when its train
            // booking data is present.
            var (_, md) = await OpenStop(app, "L-1003", 2, m => m.DepartureTimeValue != null);

            Assert.Contains("train", md.TabIcons);
            Assert.Equal(("PC-7781", "TK-55012"), (md.PickupCodeValue, md.TicketNumberValue));
            Assert.Contains("PC-7781", await app.Host.Show());
        }

        [Fact]
        public async Task ConfirmArrival_BackendStoresEventAndTimelineShowsIt()
        {
            await using var app = await AppSession.Start();
            // The stop with Id 3 is read back from the store as index 2 of
            // `TransportMeilensteine`.
            var (vm, md) = await OpenStop(app, "L-1002", 3);
            var picker = await OpenActionPicker(app, md, "eintritt");
            // OK is enabled because the start value is not in the future and lies within the
            // allowed month.
            Assert.True(picker.IsEnabledOkCommand); // starts at "now" in the stop's zone

            await app.Run(picker.OkCommand);
            // The test treats the first action of that milestone as the stored arrival event.
            var stored = app.Store.Transport("L-1002").Story.TransportMeilensteine[2].Aktionen[0];
            Assert.True(await app.Host.WaitFor(() => md.MilestoneActions.Single(a => a.ActionArt == "eintritt").IsAvailableTimestamp, Wait));
            // Allows two minutes before and one minute after now, to cover the picker's start
            // value and the round trip.
            Assert.InRange(stored.Timestamp, DateTimeOffset.Now.AddMinutes(-2), DateTimeOffset.Now.AddMinutes(1));
            // Confirming the arrival also moves the milestone's status to `IN_BEARBEITUNG`.
            Assert.Equal(Status.IN_BEARBEITUNG, app.Store.Transport("L-1002").Story.TransportMeilensteine[2].Status);
            // The transport detail view model's own copy of the stop must show the event too, not
            // only the stop page.
            Assert.True(vm.MilestoneDetailItems.Single(m => m.Id == 3).MilestoneActions.Single(a => a.ActionArt == "eintritt").IsAvailableTimestamp);
        }

        [Fact]
        public async Task DateTimePicker_RefusesFutureEventsPastEtasAndEventsOlderThanAMonth()
        {
            await using var app = await AppSession.Start();
            var (_, md) = await OpenStop(app, "L-1002", 3);

            await app.Run(md.OpenDateTimeMilestoneMetaCommand);
            var eta = (await app.WaitFor<DateTimePickerPopUpPageModel>()).CalendarViewModel;
            // `OkCommand` is only assigned once the picker has finished loading, so it is awaited
            // before `IsEnabledOkCommand` is read.
            Assert.True(await app.Host.WaitFor(() => eta.OkCommand != null, Wait));
            Assert.False(eta.IsEnabledOkCommand); // an ETA must lie in the future
            await app.Run(eta.CancelCommand);
            await app.WaitFor<MilestoneDetailPageModel>();

            var picker = await OpenActionPicker(app, md, "eintritt");
            // The earliest selectable date is one month back. A day of tolerance either side
            // absorbs time-of-day differences between the app's clock read and this one.
            Assert.InRange(picker.MinimumDate, DateTime.Now.AddMonths(-1).AddDays(-1), DateTime.Now.AddMonths(-1).AddDays(1));
            // One hour past the start value puts the event in the future, which must disable OK.
            await app.Set(() => picker.SelectedDate = picker.SelectedDate.AddHours(1));
            Assert.False(picker.IsEnabledOkCommand);
            // The screen dump lists tappable elements as "[n] tap: OK". The captured index is
            // tapped directly, and the host throws because the control is disabled.
            var ok = System.Text.RegularExpressions.Regex.Match(await app.Host.Show(), @"\[(\d+)\]\s+tap: OK");
            await Assert.ThrowsAsync<GalroVex.Host.HostException>(() => app.Host.Tap(int.Parse(ok.Groups[1].Value)));

            // A day before the range can't be tapped in the calendar; a time sent anyway is refused by the backend (400,
            // which the app shows no popup for) and the action stays open after the reload.
            await app.Set(() => picker.SelectedDate = picker.SelectedDate.AddDays(-40));
            // Running the command directly bypasses the calendar's range, so the out-of-range time
            // reaches the backend.
            await app.Run(picker.OkCommand);
            await app.WaitFor<MilestoneDetailPageModel>();
            // Lets the reload after the refused request settle before the store and page are
            // checked.
            await app.Host.Wait();
            // `default` means no timestamp was stored for the action.
            Assert.Equal(default, app.Store.Transport("L-1002").Story.TransportMeilensteine[2].Aktionen[0].Timestamp);
            Assert.False(md.MilestoneActions.Single(a => a.ActionArt == "eintritt").IsAvailableTimestamp);
        }

        [Fact]
        public async Task ExpectedArrival_SetInFutureThenReset_BackendStoresItAndStorylineShowsIt()
        {
            await using var app = await AppSession.Start();
            var (vm, md) = await OpenStop(app, "L-1002", 3);
            // The ETA assertions after both the set and the reset read this same `Details`
            // reference from the store.
            var eta = app.Store.Transport("L-1002").Story.TransportMeilensteine[2].Eta.Details;

            await app.Run(md.OpenDateTimeMilestoneMetaCommand);
            var picker = (await app.WaitFor<DateTimePickerPopUpPageModel>()).CalendarViewModel;
            Assert.True(await app.Host.WaitFor(() => picker.OkCommand != null, Wait));
            // Two hours past the picker's start value, so the ETA lies in the future and OK is
            // allowed.
            var at = picker.SelectedDate.AddHours(2);
            await app.Set(() => picker.SelectedDate = at);
            await app.Run(picker.OkCommand);

            Assert.True(await app.Host.WaitFor(() => md.IsVisibleMilestoneMetaReset, Wait));
            // A driver-set ETA is stored as `META`. Both sides are compared at minute precision,
            // so seconds cannot cause a mismatch.
            Assert.Equal((EtaType.META, at.ToString("dd.MM HH:mm")), (eta.EtaType, eta.MinEta.ToString("dd.MM HH:mm")));
            Assert.Equal(at.ToString("dd.MM HH:mm"), md.EtaTimeRange);
            // The stop row in the transport detail must show the same range as the stop page.
            Assert.Equal(md.EtaTimeRange, vm.MilestoneDetailItems.Single(m => m.Id == 3).EtaTimeRange);

            await app.Run(md.ResetMilestoneMetaCommand);
            Assert.True(await app.Host.WaitFor(() => !md.IsVisibleMilestoneMetaReset, Wait));
            Assert.Equal(EtaType.PETA, eta.EtaType);
            Assert.Equal(md.TimeRange, md.EtaTimeRange); // back to the planned time
        }

        [Fact]
        public async Task OrderConditions_RequestGoesToTheTermsSiteAndItsFailureShowsTheErrorPopup()
        {
            await using var app = await AppSession.Start();
            var (vm, _) = await OpenStop(app, "L-1002", 3);
            // The terms command lives on the transport detail view model, so the test returns from
            // the stop to the transport container first.
            await app.Host.Back();
            await app.WaitFor<TransportContainerPageModel>();

            // The conditions come from https://secure.carrier-portal.example/en/public/protected/agb, a site no stand-in serves.
            await app.Run(vm.DoOpenAgbCommand);
            // The request fails, so a generic error popup is expected instead of the terms.
            await app.WaitFor<PopupBasePageModel>();
            Assert.Contains("label \"Service error. Please try again!\"", await app.Host.Show());
        }

        [Fact]
        public async Task SupportUserWithoutWriteRight_CannotEditMilestones()
        {
            await using var app = await AppSession.Start();
            // The flag is cleared before login, so the support session starts without write
            // rights.
            app.Store.Users.Single(u => u.Id == 1003).SupportWrite = false;
            // These credentials sign in a support user, who lands on the support page rather than
            // the dashboard.
            await app.Login("sam.helper@support.example", "Help-Desk-24");
            var support = await app.WaitFor<SupportPageModel>();
            await app.Set(() => support.SearchPhrase = "Berger");
            await app.Run(support.SearchCommand);
            Assert.True(await app.Host.WaitFor(() => support.ListItems?.Count > 0, Wait));
            // Tapping the first search result leads to the dashboard that `OpenStop` waits for,
            // which is why it is called with `login: false`.
            await app.Run(((SupportCellViewModel)support.ListItems[0]).TapCommand);
            var (_, md) = await OpenStop(app, "L-1002", 3, login: false);

            Assert.False(md.IsAvailableMilestoneActionOpenIcon);
            // Both icons show their grey variants when editing is not allowed.
            Assert.Equal(("pencil", "reset_gray"), (md.MilestoneActionOpenIcon, md.MilestoneActionResetIcon));
            // Finds the arrival button's tap index by its localized label. The label is
            // regex-escaped because it is inserted into the pattern.
            var arrival = System.Text.RegularExpressions.Regex.Match(await app.Host.Show(), @"\[(\d+)\]\s+button """ + System.Text.RegularExpressions.Regex.Escape(app.Text("ankunft_erfassen")) + @"""");
            var refused = await Assert.ThrowsAsync<GalroVex.Host.HostException>(() => app.Host.Tap(int.Parse(arrival.Groups[1].Value)));
            // The host refuses taps on disabled controls, and its message names the reason.
            Assert.Contains("disabled", refused.Message);
        }

        /// <summary>Signs in (optionally), opens Transports from the dashboard, the transport and its stop.</summary>
        private static async Task<(Mobile.App.ViewModels.LoadDetails.TransportDetail.TransportDetailViewModel, MilestoneDetailPageModel)> OpenStop(
            AppSession app, string leistungsId, int stop, Func<MilestoneDetailPageModel, bool> loaded = null, bool login = true)
        {
            // Support-user flows are already signed in and pass `login: false`.
            if (login) await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // Dashboard items load asynchronously. The first item's `AddCommand` is taken as the
            // entry to the transports overview.
            Assert.True(await app.Host.WaitFor(() => dashboard.Items?.Count > 0, Wait));
            await app.Run(dashboard.Items[0].AddCommand);
            var overview = await app.WaitFor<TransportsOverviewPageModel>();
            await app.Run(overview.FetchTransportDetailsCommand, leistungsId);
            // Some transports first show an unread message page. Reading it continues to the
            // transport container.
            Assert.True(await app.Host.WaitFor(() => app.Host.CurrentPageModel is TransportContainerPageModel or MessagePageModel, Wait));
            if (app.Host.CurrentPageModel is MessagePageModel message) await app.Run(message.ReadCommand);
            var vm = (await app.WaitFor<TransportContainerPageModel>()).TransportDetailViewModel;
            // The stop argument is the milestone's `Id`, not a list index.
            await app.Run(vm.OpenMilestoneDetailCommand, stop);
            var md = await app.WaitFor<MilestoneDetailPageModel>();
            // By default the stop counts as loaded once the average stop time is formatted.
            // Callers pass `loaded` when they need some other part of the page to be ready.
            Assert.True(await app.Host.WaitFor(() => md.MilestoneActions != null && (loaded ?? (m => m.AverageStopTimeFormatted != null))(md), Wait));
            return (vm, md);
        }

        private static async Task<CalendarViewModel> OpenActionPicker(AppSession app, MilestoneDetailPageModel md, string actionArt)
        {
            // `Single` throws if the stop has no action of that kind, or more than one.
            await app.Run(md.OpenDateTimeMilestoneActionCommand, md.MilestoneActions.Single(a => a.ActionArt == actionArt).Id);
            var picker = (await app.WaitFor<DateTimePickerPopUpPageModel>()).CalendarViewModel;
            // As with the ETA picker, `OkCommand` appears only after loading, so callers get a
            // ready picker.
            Assert.True(await app.Host.WaitFor(() => picker.OkCommand != null, Wait));
            return picker;
        }
    }
}
