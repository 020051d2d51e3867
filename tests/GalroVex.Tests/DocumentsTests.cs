/*
 * End-to-end xUnit tests that drive the app's page models through an AppSession, as a user would,
 * and then check both the screen state and what reached the session's Store. Each test starts its
 * own session, opens a transport through login, the dashboard and the overview, and reaches a
 * document page either through the action menu or through the transport detail. Photos are real
 * 64×48 JPEGs written into the session's data folder, and answers to prompts are queued before the
 * command that asks for them runs. The upload-queue and connectivity tests write queue entries
 * straight into ISettingsRepository, then trigger processing through window lifecycle events or
 * network changes.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Documents;
using GalroVex.Mobile.App.PageModels.DocumentUpload;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Extensions.DependencyInjection;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using MR.Gestures;
using Newtonsoft.Json;
using SkiaSharp;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>Freight documents, load securing, damage, optional and trailer documents, the upload queue and connectivity.</summary>
    public class DocumentsTests
    {
        [Fact]
        public async Task LoadSecuring_PhotosFromCameraAndGallery_CropDeleteComment_SendUploadsAndShowsToast()
        {
            // The session is disposed asynchronously when the test ends, so every test gets a
            // fresh app and store.
            await using var app = await AppSession.Start();
            var lasi = await FromMenu<LasiPageModel>(app, await OpenTransport(app, "L-1001"), 3);

            // Three photos are added so that one can be deleted later. Two of them come from the
            // gallery source "2".
            await AddPhoto(app, lasi.AddPhotoCommand, "1", Photo(app, "camera.jpg"));
            await AddPhoto(app, lasi.AddPhotoCommand, "2", Photo(app, "gallery.jpg"));
            await AddPhoto(app, lasi.AddPhotoCommand, "2", Photo(app, "spare.jpg"));
            Assert.Equal(3, lasi.Items.Count);
            Assert.True(lasi.SendingEnabled);

            // The old path is kept to prove that cropping writes a new file instead of replacing
            // the photo in place.
            var original = lasi.Items[0].Path;
            await app.Run(lasi.CropPhotoCommand, lasi.Items[0]);
            var crop = await app.WaitFor<CropPageModel>();
            await app.Run(crop.RotatingCommand, new RotateEventArgs(90));
            await app.Run(crop.PinchingCommand, new PinchEventArgs(1.5));
            await app.Run(crop.ApplyCommand);
            await app.WaitFor<LasiPageModel>();
            Assert.NotEqual(original, lasi.Items[0].Path);
            // After a 90° rotation and a 1.5 pinch, the applied crop still decodes at the source
            // size of 64×48.
            using (var cropped = SKBitmap.Decode(lasi.Items[0].Path)) Assert.Equal((64, 48), (cropped.Width, cropped.Height));

            // Deleting the third entry leaves two photos, so the send below must carry exactly the
            // pictures numbered 1 and 2.
            await app.Run(lasi.DeletePhotoCommand, lasi.Items[2]);
            await app.Set(() => lasi.Comment = "Two straps, edge protection");
            await app.Run(lasi.SendCommand);

            var toast = await app.WaitFor<DocumentUploadToastPageModel>();
            // The toast names the transport by its display number, 4711-0001, and not by the
            // service id L-1001.
            Assert.Contains("4711-0001", toast.BodyLabelText);
            var sent = (LoadSecurityRequest)app.Store.Uploads.Single(u => u.Kind == "Lasi").Request;
            Assert.Equal("Two straps, edge protection", sent.Comment);
            // Picture names follow the pattern number_LASI_today_index, with indexes counted from
            // 1. After the deletion this gives 4711-0001_LASI_<today>_1.jpg and _2.jpg.
            Assert.Equal(new[] { 1, 2 }.Select(n => $"4711-0001_LASI_{DateTime.Now:yyyy-MM-dd}_{n}.jpg"), sent.Pictures.Select(p => p.Name));
            // Sending also stamps the load-securing time on the transport's first milestone, so a
            // default timestamp would mean it was not recorded.
            Assert.NotEqual(default, app.Store.Transport("L-1001").Story.TransportMeilensteine[0].LoadSecurity.Timestamp);
        }

        [Fact]
        public async Task LoadSecuring_AtMostEightPhotos_AndNoSendWithoutPhotos()
        {
            await using var app = await AppSession.Start();
            var lasi = await FromMenu<LasiPageModel>(app, await OpenTransport(app, "L-1001"), 3);
            // Sending with an empty list must leave sending disabled and store nothing; the final
            // Assert.Empty on uploads confirms it.
            await app.Run(lasi.SendCommand);
            Assert.False(lasi.SendingEnabled);

            var photo = Photo(app, "photo.jpg");
            // The same file is added eight times, so the limit counts list entries and not
            // distinct files.
            for (var i = 0; i < 8; i++) await AddPhoto(app, lasi.AddPhotoCommand, "2", photo);
            Assert.Equal(8, lasi.Items.Count);
            // The output length is taken here so that the slices below only see the text written
            // by the ninth tap.
            var before = app.Output.Length;
            await app.Run(lasi.AddPhotoCommand);
            // A ninth photo is refused with the maximum-count message, and the source choice is
            // never offered.
            Assert.Contains(app.Text("maximale_dokumentenanzahl_ueberschritten"), app.Output[before..]);
            Assert.DoesNotContain(app.Text("bildquelle_auswaehlen"), app.Output[before..]);
            // The answer "1" is queued ahead of the cancel, which must then lead back to the
            // transport page without any upload.
            app.Answer("1");
            await app.Run(lasi.CancelCommand);
            await app.WaitFor<TransportContainerPageModel>();
            Assert.Empty(app.Store.Uploads);
        }

        /// <summary>
        /// Menu entry 4 is the damage report, stored as "Wasch" with the name tag WASCH. Entry 5 is
        /// the optional documents, stored as "OptionaleDokumente" with the tag OPTIONALE.
        /// </summary>
        [Theory]
        [InlineData(4, "Wasch", "WASCH")]
        [InlineData(5, "OptionaleDokumente", "OPTIONALE")]
        public async Task DamageAndOptionalDocuments_SendUploadsToTheirRoutes(int menuEntry, string kind, string nameTag)
        {
            await using var app = await AppSession.Start();
            var transport = await OpenTransport(app, "L-1002");
            // The two pages have different types, so the page is held as dynamic and its members
            // are resolved at runtime. FromMenu's BasePageModel constraint accepts either page.
            dynamic report = await FromMenu<BasePageModel>(app, transport, menuEntry);
            // Only the damage page is checked for its fixed instruction text.
            if (kind == "Wasch") Assert.Equal("Please document the damage to the goods with at least 1 photo (max. 8 photos).", (string)report.StatusText1);
            // The casts to ICommand keep these helper calls statically bound rather than
            // dispatched through the dynamic value.
            await AddPhoto(app, (ICommand)report.AddPhotoCommand, "2", Photo(app, "damage.jpg"));
            await app.Set(() => report.Comment = "Pallet 3");
            await app.Run((ICommand)report.SendCommand);

            await app.WaitFor<DocumentUploadToastPageModel>();
            var stored = app.Store.Uploads.Single();
            // Each upload is keyed by its kind and by the service id L-1002, whose display number
            // is 4711-0002.
            Assert.Equal((kind, "L-1002"), (stored.Kind, stored.LeistungsId));
            // A JSON round trip into LoadSecurityRequest lets both routes be checked through the
            // same Comment and Pictures fields, whatever the stored request's own type is.
            var sent = JsonConvert.DeserializeObject<LoadSecurityRequest>(JsonConvert.SerializeObject(stored.Request));
            Assert.Equal("Pallet 3", sent.Comment);
            Assert.Equal($"4711-0002_{nameTag}_{DateTime.Now:yyyy-MM-dd}_1.jpg", sent.Pictures.Single().Name);
        }

        [Fact]
        public async Task TrailerDocuments_ListForThePlate_OpenPdfAndShare()
        {
            await using var app = await AppSession.Start();
            var documents = await FromMenu<TrailerDocumentsPageModel>(app, await OpenTransport(app, "L-1001"), 1);
            // The list loads asynchronously, so the test waits until it holds the two documents of
            // this trailer. The output is shown as the failure message.
            Assert.True(await app.Host.WaitFor(() => documents.ListItems.Count == 2), app.Output);
            // The page title is the trailer's plate and not the transport number.
            Assert.Equal("M-TR 2001", documents.Title);
            var inspection = documents.ListItems.Cast<GalroVex.Mobile.App.ViewModels.LoadDetails.LoadDetailsInfo.Cells.NavigationFleetDocumentCellViewModel>()
                .Single(d => d.DocumentTypeTitle == "Safety inspection");
            // The cell shows the file type and a rounded size label for the document.
            Assert.Equal(("PDF", "1 kB"), (inspection.FileType, inspection.FileSize));
            var screen = await app.Host.Show();
            // The model can be filled before the screen renders it. The loop polls the rendered
            // screen up to 50 times, 100 ms apart (about 5 s), until the label appears.
            for (var i = 0; i < 50 && !screen.Contains("label \"Safety inspection\""); i++)
            {
                await Task.Delay(100);
                screen = await app.Host.Show();
            }
            Assert.Contains("label \"Safety inspection\"", screen);

            await app.Run(documents.ItemTappedCommand, inspection);
            var pdf = await app.WaitFor<PdfDocumentPageModel>();
            // The PDF is shown through a viewer page that receives the file as its file query
            // parameter.
            Assert.Contains("viewer.html?file=", pdf.DocumentSource);
            await app.Run(pdf.ShareCommand);
            // The share report has the form "[share] … file <path>". Adding 6, the length of "
            // file ", moves the index to the start of the path.
            var shared = app.Host.Reports.Last(r => r.StartsWith("[share]"));
            var file = shared[(shared.IndexOf(" file ") + 6)..];
            // The shared file begins with the standard PDF header, so the real document was
            // written out and not just a reference to it.
            Assert.StartsWith("%PDF", File.ReadAllText(file));
        }

        [Fact]
        public async Task TrailerDocuments_ImageOpensInDocumentView_EmptyPlateShowsSorry()
        {
            await using var app = await AppSession.Start();
            var transport = await OpenTransport(app, "L-1002");
            var documents = await FromMenu<TrailerDocumentsPageModel>(app, transport, 1);
            // The trailer of L-1002 has a single document, and tapping it opens the image view
            // instead of the PDF viewer.
            Assert.True(await app.Host.WaitFor(() => documents.ListItems.Count == 1), app.Output);
            await app.Run(documents.ItemTappedCommand, documents.ListItems[0]);
            var image = await app.WaitFor<ImageDocumentPageModel>();
            Assert.NotNull(image.ImageSource);
            await app.Run(image.ShareCommand);
            Assert.Contains(app.Host.Reports, r => r.StartsWith("[share]") && r.Contains(".png"));

            // Emptying the store's trailer documents and refreshing shows the "no results" label
            // with the text for key "pech".
            app.Store.TrailerDocs.Clear();
            await app.Run(documents.RefreshCommand);
            Assert.True(documents.IsVisibleSorryNoSearchResultsLabel);
            Assert.Equal(app.Text("pech"), documents.SorryNoSearchResultsLabelText);
        }

        [Fact]
        public async Task FreightDocuments_ScannerLicenceIsRefused_AddAndCropEndInTheErrorPopup_CancelLeaves()
        {
            await using var app = await AppSession.Start();
            var transport = await OpenTransport(app, "L-1001");
            // Freight documents are reached through the transport detail command, not through the
            // action menu.
            await app.Run(transport.TransportDetailViewModel.OpenFreightDocumentsCommand);
            var freight = await app.WaitFor<FreightDocumentsPageModel>();

            // Adding a photo here goes through the scanner, whose licence is refused. This
            // surfaces as a service-error popup, and the source choice is never offered.
            await app.Run(freight.AddPhotoCommand);
            var popup = await app.WaitFor<PopupBasePageModel>();
            Assert.Equal("Service error. Please try again!", popup.Content);
            Assert.DoesNotContain(app.Text("bildquelle_auswaehlen"), app.Output);
            await app.Run(popup.OkCommand);
            await app.WaitFor<FreightDocumentsPageModel>();
            // After the popup is dismissed, the list stays empty and sending stays disabled.
            Assert.Empty(freight.Items);
            Assert.False(freight.SendingEnabled);

            // The photo is put into the list directly, bypassing the scanner, so that cropping can
            // be tried on it.
            var photo = new PhotoViewModel("page.jpg", "image/jpeg", Photo(app, "page.jpg"), 1);
            await app.Set(() => freight.Items.Add(photo));
            await app.Run(freight.CropPhotoCommand, photo);
            await app.Run((await app.WaitFor<PopupBasePageModel>()).OkCommand);
            // Cropping also ends in the error popup, and the photo keeps its original path in the
            // data folder.
            Assert.Equal(Path.Combine(app.DataFolder, "page.jpg"), photo.Path);

            await app.Run(freight.CancelCommand);
            await app.WaitFor<TransportContainerPageModel>();
            Assert.Empty(app.Store.Uploads);
            // Cancelling stores no upload, and the host recorded no errors during the whole flow.
            Assert.Empty(app.Host.Errors);
        }

        [Fact]
        public async Task FreightDocuments_StatusBoxFromTheBackend_DeleteAndSendPhotosInTheList()
        {
            await using var app = await AppSession.Start();
            var transport = await OpenTransport(app, "L-1001");
            await app.Run(transport.TransportDetailViewModel.OpenFreightDocumentsCommand);
            var freight = await app.WaitFor<FreightDocumentsPageModel>();
            // The status box for L-1001 comes from the backend: red, with the subtitle "Freight
            // document not readable", while uploading is still allowed.
            Assert.True(freight.StatusVisible);
            Assert.Equal(Constants.StatusColor.Red, freight.StatusColor);
            Assert.Equal("Freight document not readable", freight.StatusSubTitle1);
            Assert.True(freight.UploadAllowed);

            // Photos the scanner handed over earlier (the scan itself is refused without a licence).
            var photos = new[] { "page1.jpg", "page2.jpg", "page3.jpg" }.Select(n => new PhotoViewModel(n, "image/jpeg", Photo(app, n), 1)).ToList();
            await app.Set(() => freight.Items.AddRange(photos));
            Assert.True(freight.SendingEnabled);
            // Deleting the middle page of three leaves two pages, so the request must carry
            // exactly two freight documents.
            await app.Run(freight.DeletePhotoCommand, photos[1]);
            await app.Run(freight.SendCommand);

            await app.WaitFor<DocumentUploadToastPageModel>();
            var sent = (FrachtdokumenteRequest)app.Store.Uploads.Single(u => u.Kind == "Frachtdokumente").Request;
            Assert.Equal(2, sent.FreightDocuments.Length);
            // After the send, the transport's freight status in the store becomes "NEU".
            Assert.Equal("NEU", app.Store.Transport("L-1001").Freight);
        }

        [Fact]
        public async Task UploadQueue_DropsEntriesOlderThan48Hours_SendsAcceptedOnesOnlyOnce()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();
            // The two entries sit on either side of the 48-hour limit: the 49-hour-old one must be
            // dropped and the 47-hour-old one sent.
            await Queue(app, "old", DateTime.Now.AddHours(-49));
            await Queue(app, "recent", DateTime.Now.AddHours(-47));

            // Coming back to the app processes the queue. Only "recent" reaches the store, and the
            // queue ends empty because the dropped entry is removed as well.
            await Resume(app);
            Assert.Equal(new[] { "recent" }, app.Store.Uploads.Select(u => ((LoadSecurityRequest)u.Request).Comment));
            Assert.Equal(0, await QueueCount(app));

            // A second resume sends nothing more, so an accepted entry is not left behind to be
            // sent twice.
            await Resume(app);
            Assert.Single(app.Store.Uploads);
        }

        [Fact]
        public async Task Connectivity_TimesStored_FailedUploadStays_AndIsSentWhenTheConnectionReturns()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.WaitFor<DashboardPageModel>();
            var settings = app.Host.Services.GetService<ISettingsRepository>();

            await app.Host.SetOnline(false);
            // The wait lets the connectivity handlers finish before the stored disconnection time
            // is read.
            await app.Host.Wait();
            // Invoke hands back the repository's own task, so Unwrap is needed to await the stored
            // value itself.
            Assert.NotNull(await app.Host.Invoke(() => settings.GetLastDateWhenInteretConnectionDisconnected()).Unwrap());
            await Queue(app, "while offline", DateTime.Now);

            // The server refuses (maintenance): the upload stays queued.
            app.Store.Maintenance.Start = DateTime.Now.AddMinutes(-1);
            app.Store.Maintenance.End = DateTime.Now.AddHours(1);
            await app.Host.SetOnline(true);
            await app.Host.Wait();
            // Reconnecting records the connection time, but the refused upload is kept, so the
            // queue still holds one entry.
            Assert.NotNull(await app.Host.Invoke(() => settings.GetLastDateWhenInteretConnectionConnected()).Unwrap());
            Assert.Empty(app.Store.Uploads);
            Assert.Equal(1, await QueueCount(app));

            // With the window ended, going offline and online again raises a new reconnection,
            // which sends the queued entry and empties the queue.
            app.Store.Maintenance.End = DateTime.Now.AddMinutes(-1);
            await app.Host.SetOnline(false);
            await app.Host.SetOnline(true);
            Assert.True(await app.Host.WaitFor(() => app.Store.Uploads.Count == 1), app.Output);
            Assert.Equal(0, await QueueCount(app));
        }

        // ---- helpers: the user's way to the pages, photos and the upload queue ----

        internal static async Task<TransportContainerPageModel> OpenTransport(AppSession app, string leistungsId)
        {
            // The first dashboard item leads to the transports overview, where the transport is
            // fetched by its service id.
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            await app.Run(dashboard.Items[0].AddCommand);
            var overview = await app.WaitFor<TransportsOverviewPageModel>();
            await app.Run(overview.FetchTransportDetailsCommand, leistungsId);
            // An unread notice can be shown before the transport. It is marked read so that the
            // container page follows.
            if (app.Host.CurrentPageModel is MessagePageModel message) await app.Run(message.ReadCommand);
            return await app.WaitFor<TransportContainerPageModel>();
        }

        /// <summary>Opens the transport's action menu and taps entry id (1 trailer documents, 3 LASI, 4 damage, 5 optional).</summary>
        private static async Task<T> FromMenu<T>(AppSession app, TransportContainerPageModel transport, int id) where T : class
        {
            // The action menu opens as its own page model, and the entry is chosen by its Id and
            // not by its position.
            await app.Run(transport.ShowActionMenuCommand);
            var menu = await app.WaitFor<ActionMenuPageModel>();
            await app.Run(menu.ActionMenuCommand, menu.ActionMenuItems.First(i => i.Id == id));
            // T may be a base type such as BasePageModel, which the container and the menu also
            // match. Excluding both makes the wait end only on the newly opened page.
            Assert.True(await app.Host.WaitFor(() => app.Host.CurrentPageModel is T and not (TransportContainerPageModel or ActionMenuPageModel)), app.Output);
            return (T)app.Host.CurrentPageModel;
        }

        /// <summary>Taps "add photo", picks the camera ("1") or the gallery ("2") and hands over the file.</summary>
        private static async Task AddPhoto(AppSession app, ICommand add, string source, string path)
        {
            // Both answers are queued before the command runs: first the source choice, then the
            // file path.
            app.Answer(source);
            app.Answer(path);
            await app.Run(add);
        }

        /// <summary>A small JPEG in the session's data folder.</summary>
        private static string Photo(AppSession app, string name)
        {
            var path = Path.Combine(app.DataFolder, name);
            // A blank 64×48 bitmap filled with one colour and encoded as a JPEG at quality 80.
            // Reusing a name overwrites that file.
            using var bitmap = new SKBitmap(64, 48);
            bitmap.Erase(SKColors.SteelBlue);
            using var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 80);
            File.WriteAllBytes(path, data.ToArray());
            return path;
        }

        /// <summary>A load-securing report for L-1001 queued at the given time, as a send queues it.</summary>
        private static Task Queue(AppSession app, string comment, DateTime date) => app.Host.Invoke(() =>
            app.Host.Services.GetService<ISettingsRepository>().SetDocumentForUpload(new DocumentUpload
            {
                DocumentUploadType = DocumentUploadType.TransportsLasi, Date = date,
                Request = JsonConvert.SerializeObject(new LoadSecurityRequest
                {
                    OrderId = "L-1001", Comment = comment,
                    Pictures = new[] { new SeltarelTrailerCheckPicture { Name = comment + ".jpg", Data = Convert.ToBase64String(File.ReadAllBytes(Photo(app, "queued.jpg"))) } },
                }),
            })).Unwrap();

        /// <summary>
        /// Reads how many documents are still queued, so tests can check when the queue is emptied.
        /// </summary>
        private static Task<int> QueueCount(AppSession app) =>
            app.Host.Invoke(() => app.Host.Services.GetService<ISettingsRepository>().GetDocumentsUploadCount()).Unwrap();

        /// <summary>The user leaves the app and comes back (Android stops and restarts the activity).</summary>
        private static async Task Resume(AppSession app)
        {
            // The lifecycle calls run on the host in the order deactivate, stop, resume, activate,
            // which is the order of a real leave and return.
            await app.Host.Invoke(() =>
            {
                var window = (IWindow)app.Host.Window;
                window.Deactivated();
                window.Stopped();
                window.Resumed();
                window.Activated();
            });
            // Waiting afterwards lets the work started by the resume, such as sending the queue,
            // finish before anything is asserted.
            await app.Host.Wait();
        }
    }
}
