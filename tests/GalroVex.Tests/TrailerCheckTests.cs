/*
 * Tests the trailer check: an OK report with photos, a damage report with photos per category, and
 * a check started from a license plate, each stored as an upload of kind "Trailercheck" in the
 * backend store. The private helpers follow the user's taps. Report opens a transport's action
 * menu and picks the check type, Consent passes the location disclosure, and Photo writes a PNG
 * into the app's data folder. AddPhoto queues the prompt answers before it runs the add command,
 * and Send runs the send command and then closes the upload toast. Sent looks up the stored
 * request by upload kind and LeistungsId for the asserts.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.BonusProgram;
using GalroVex.Mobile.App.PageModels.DocumentUpload;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.LocationPermissions;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Shared.Models.Search;
using GalroVex.Shared.Models.Seltarel;
using SkiaSharp;
using Xunit;

namespace GalroVex.Tests
{
    public class TrailerCheckTests
    {
        [Fact]
        public async Task TrailerOk_FromActionMenu_TwoPhotos_StoredWithPositionPlateAndPartner_BackWithReportType()
        {
            // The device location set at start is what the request later carries as the GPS
            // position.
            await using var app = await AppSession.Start(o => o.Location = new Location(48.1, 11.5));
            var ok = await Report<TrailercheckOkPageModel>(app, "L-1002", false);
            // Two photos are the least the OK report accepts.
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            await app.Set(() => ok.Comment = "All fine");
            await Send(app, ok.SendCommand);
            // After sending, the bonus toast appears and a TRAILER_CHECK activity is recorded for
            // the job.
            await app.Run((await app.WaitFor<BonusProgramToastPageModel>()).CloseCommand);
            Assert.Contains(app.Store.Activities, a => a.Key == "TRAILER_CHECK" && a.JobId == "L-1002");

            await app.WaitFor<TransportContainerPageModel>(30);
            var sent = Sent(app, "L-1002");
            Assert.Equal(SeltarelCheckType.Ok, sent.SeltarelTrailerCheckResult.Type);
            Assert.Equal("All fine", sent.SeltarelTrailerCheckResult.Remarks);
            Assert.Equal(2, sent.SeltarelTrailerCheckResult.OkReport.Pictures.Length);
            Assert.Equal((48.1, 11.5), (sent.SeltarelTrailerCheckGpsPosition.Latitude, sent.SeltarelTrailerCheckGpsPosition.Longitude));
            // The plate, partner number and position number come from the transport and the
            // signed-in company, not from the page's input.
            Assert.Equal(("M-TR 2002", 70001, "4711-0002"), (sent.TrailerLicensePlate, sent.TransportPartnerPnr, sent.PositionNumber));
            // A stored OK report clears the Required flag of the first milestone's trailer check.
            Assert.False(app.Store.Transport("L-1002").Story.TransportMeilensteine[0].TrailerCheck.Required);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task TrailerOk_FromMilestone_ConfirmsTheOpenTrailerPickupOrLeavesItForLater(bool confirm)
        {
            await using var app = await AppSession.Start();
            app.Store.Users.First(u => u.Id == 1001).Trucker = ""; // no bonus toast over the popup
            var transport = await DocumentsTests.OpenTransport(app, "L-1003");
            var vm = transport.TransportDetailViewModel;
            // The test opens the first milestone's detail, where the trailer check action is open.
            await app.Run(vm.OpenMilestoneDetailCommand, vm.MilestoneDetailItems[0].Id);
            var detail = await app.WaitFor<MilestoneDetailPageModel>();
            await app.Run(detail.OpenTrailerCheckCommand, detail.MilestoneActions.First(a => a.IsTrailerCheckOpen));
            var reports = await app.WaitFor<ReportsPopupPageModel>();
            await app.Run(reports.OpenTrailerOkReportCommand);
            var ok = await Consent<TrailercheckOkPageModel>(app);
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            await Send(app, ok.SendCommand);

            // A check sent from a milestone asks whether to confirm the open trailer pickup. OK
            // gives the pickup action a timestamp, Cancel leaves it at its default.
            var pickup = await app.WaitFor<ConfirmTrailerPickupPopUpPageModel>(30);
            await app.Run(confirm ? pickup.OkCommand : pickup.CancelCommand);
            await app.WaitFor<TransportContainerPageModel>();
            Assert.Equal(SeltarelCheckType.Ok, Sent(app, "L-1003").SeltarelTrailerCheckResult.Type);
            var pickedUp = app.Store.Transport("L-1003").Story.TransportMeilensteine[0].Aktionen[0];
            Assert.Equal("trailer aufnehmen", pickedUp.AktionsArt);
            Assert.Equal(confirm, pickedUp.Timestamp != default);
        }

        [Fact]
        public async Task TrailerOk_TakesTwoToFourPhotos()
        {
            await using var app = await AppSession.Start();
            var ok = await Report<TrailercheckOkPageModel>(app, "L-1002", false);
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            // With one photo, sending stays disabled and running the command leaves the page in
            // place.
            Assert.False(ok.SendingEnabled);
            await app.Run(ok.SendCommand);
            Assert.Same(ok, app.Host.CurrentPageModel);
            // Three more photos give four, which enables sending.
            for (var i = 0; i < 3; i++) await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            Assert.True(ok.SendingEnabled);

            // A fifth photo is refused with the maximum-count text in the output, and the list
            // stays at four. Nothing is uploaded, since nothing was sent.
            app.Answer("1");
            await app.Run(ok.AddPhotoCommand);
            Assert.Contains(app.Text("maximale_dokumentenanzahl_ueberschritten"), app.Output);
            Assert.Equal(4, ok.Items.Count);
            Assert.DoesNotContain(app.Store.Uploads, u => u.Kind == "Trailercheck");
        }

        [Fact]
        public async Task TrailerDamage_PhotosPerCategoryAndCannotContinue_StoredPerCategory()
        {
            await using var app = await AppSession.Start();
            var damage = await Report<TrailercheckDamagePageModel>(app, "L-1002", true);
            // The damage page offers ten categories, and sending stays off until a category has a
            // photo.
            Assert.Equal(10, damage.Categories.Count);
            Assert.False(damage.SendingEnabled);

            var tyres = await Category(app, damage, TrailerCheckCategoryType.Tyres);
            // The tyres category has one add command per tyre. A photo for tyre 3 is reported as
            // DamageType.Tire3.
            await AddPhoto(app, tyres.AddPhotoTyre3Command, Photo(app));
            await app.Run(tyres.CancelCommand);
            var doors = await Category(app, damage, TrailerCheckCategoryType.Doors);
            await AddPhoto(app, doors.AddPhotoCommand, Photo(app));
            await AddPhoto(app, doors.AddPhotoCommand, Photo(app));
            await app.Run(doors.CancelCommand);
            await app.WaitFor<TrailercheckDamagePageModel>();
            // Sending becomes possible only after the return to the damage page, so the test polls
            // for it.
            Assert.True(await app.Host.WaitFor(() => damage.SendingEnabled));
            // Marking the transport as unable to continue is stored as ContinueTransport false,
            // both in the request and on the milestone.
            await app.Set(() => damage.ContinueTransportImpossible = true);
            await Send(app, damage.SendCommand);
            await app.Run((await app.WaitFor<BonusProgramToastPageModel>()).CloseCommand);
            await app.WaitFor<TransportContainerPageModel>(30);
            var sent = Sent(app, "L-1002").SeltarelTrailerCheckResult;
            Assert.Equal(SeltarelCheckType.Damage, sent.Type);
            Assert.False(sent.DamageReport.ContinueTransport);
            // Each category with photos gives one damage entry with its picture count.
            Assert.Equal(new[] { (DamageType.Tire3, 1), (DamageType.Doors, 2) }, sent.DamageReport.DamageReports.Select(r => (r.DamageType, r.Pictures.Length)));
            Assert.False(app.Store.Transport("L-1002").Story.TransportMeilensteine[0].TrailerCheck.Data.ContinueTransport);
        }

        [Fact]
        public async Task TrailerDamage_WithoutPhotoSendsNothing()
        {
            await using var app = await AppSession.Start();
            var damage = await Report<TrailercheckDamagePageModel>(app, "L-1002", true);
            // The brakes category is opened and left without a photo, so it counts for nothing.
            var brakes = await Category(app, damage, TrailerCheckCategoryType.Brakes);
            await app.Run(brakes.CancelCommand);
            await app.WaitFor<TrailercheckDamagePageModel>();
            Assert.False(damage.SendingEnabled);
            await app.Run(damage.SendCommand);
            Assert.Same(damage, app.Host.CurrentPageModel);
            Assert.DoesNotContain(app.Store.Uploads, u => u.Kind == "Trailercheck");
        }

        [Fact]
        public async Task TrailerCheckByPlate_NormalisedKnownPlate_CheckStoredForThePlate_BackOnInfoPage()
        {
            await using var app = await AppSession.Start();
            var plate = await PlateEntry(app);
            // The entered plate is normalised: letters are upper-cased and spaces and hyphens
            // removed, as in "m-tr 2099" becoming "MTR2099".
            await app.Set(() => plate.LicensePlate = "m-tr 2099");
            Assert.Equal("MTR2099", plate.LicensePlate);
            await app.Run(plate.TransportsButtonCommand);
            var check = await app.WaitFor<TrailercheckPageModel>();
            await app.Run(check.NavigateToTrailerOkCommand);
            var ok = await Consent<TrailercheckOkPageModel>(app);
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            await AddPhoto(app, ok.AddPhotoCommand, Photo(app));
            await Send(app, ok.SendCommand);

            await app.WaitFor<TrailercheckInfoPageModel>(30);
            var stored = app.Store.Uploads.First(u => u.Kind == "Trailercheck");
            // A check started from a plate has no transport, so it is stored with LeistungsId null
            // and the normalised plate.
            Assert.Null(stored.LeistungsId);
            Assert.Equal("MTR2099", stored.Plate);
        }

        [Fact]
        public async Task TrailerCheckByPlate_UnknownPlate_ShowsTheErrorBanner()
        {
            await using var app = await AppSession.Start();
            var plate = await PlateEntry(app);
            // An unknown plate keeps the user on the entry page and shows the error text on
            // screen.
            await app.Set(() => plate.LicensePlate = "xx 99 zz");
            await app.Run(plate.TransportsButtonCommand);
            Assert.Same(plate, app.Host.CurrentPageModel);
            Assert.Contains(app.Text("trailerkennzeichen_ist_nicht_vorhanden"), await app.Host.Show());
        }

        // ---- helpers: the user's way to the pages ----

        private static SeltarelTrailerCheckDataRequest Sent(AppSession app, string leistungsId) =>
            (SeltarelTrailerCheckDataRequest)app.Store.Uploads.First(u => u.Kind == "Trailercheck" && u.LeistungsId == leistungsId).Request;

        /// <summary>Action menu → trailer check → OK or damaged, past the location disclosure.</summary>
        private static async Task<T> Report<T>(AppSession app, string leistungsId, bool damaged) where T : class
        {
            // The transport page is reached through the documents tests' helper. Action menu item
            // Id 2 opens the trailer check page.
            var transport = await DocumentsTests.OpenTransport(app, leistungsId);
            await app.Run(transport.ShowActionMenuCommand);
            var menu = await app.WaitFor<ActionMenuPageModel>();
            await app.Run(menu.ActionMenuCommand, menu.ActionMenuItems.First(i => i.Id == 2));
            var check = await app.WaitFor<TrailercheckPageModel>();
            await app.Run(damaged ? check.NavigateToTrailerDamagedCommand : check.NavigateToTrailerOkCommand);
            return await Consent<T>(app);
        }

        private static async Task<TrailercheckDamageCategoryPageModel> Category(AppSession app, TrailercheckDamagePageModel damage, TrailerCheckCategoryType type)
        {
            await app.Run(damage.SelectCategoryCommand, damage.Categories.First(c => c.Type == type));
            return await app.WaitFor<TrailercheckDamageCategoryPageModel>();
        }

        /// <summary>Dashboard tile "trailer check" → info page → "document a trailer check".</summary>
        private static async Task<TrailercheckLicensePlatePageModel> PlateEntry(AppSession app)
        {
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // The trailer check tile is found by its UI test automation id.
            await app.Run(dashboard.Items.First(i => i.UiTestAutomationId == "trailercheck").AddCommand);
            var info = await app.WaitFor<TrailercheckInfoPageModel>();
            await app.Run(info.TransportsLinkNextCommand);
            return await app.WaitFor<TrailercheckLicensePlatePageModel>();
        }

        /// <summary>The first report page asks for the location disclosure: the user allows it.</summary>
        private static async Task<T> Consent<T>(AppSession app) where T : class
        {
            // The location disclosure popup comes before the report page. Confirming it with OK
            // lets the requested page model appear.
            var consent = await app.WaitFor<LocationPermissionPopUpPageModel>();
            await app.Run(consent.OkCommand);
            return await app.WaitFor<T>();
        }

        /// <summary>A small image in the phone's data folder.</summary>
        private static string Photo(AppSession app)
        {
            // A GUID file name keeps each photo distinct within the data folder. The image is a 40
            // by 30 PNG filled with one colour.
            var path = Path.Combine(app.DataFolder, Guid.NewGuid().ToString("N") + ".png");
            using var bitmap = new SKBitmap(40, 30);
            bitmap.Erase(SKColors.SteelBlue);
            using var data = bitmap.Encode(SKEncodedImageFormat.Png, 90);
            File.WriteAllBytes(path, data.ToArray());
            return path;
        }

        /// <summary>Taps "send"; the upload toast shows and the user closes it.</summary>
        private static async Task Send(AppSession app, ICommand send)
        {
            await app.Run(send);
            await app.Run((await app.WaitFor<DocumentUploadToastPageModel>()).CloseCommand);
        }

        /// <summary>Taps "add photo", picks the gallery and hands over the file.</summary>
        private static async Task AddPhoto(AppSession app, ICommand add, string path)
        {
            // Both answers are queued before the command runs, because the command first asks for
            // the source ("2") and then for the file path.
            app.Answer("2");
            app.Answer(path);
            await app.Run(add);
        }
    }
}
