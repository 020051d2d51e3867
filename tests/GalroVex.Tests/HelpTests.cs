/*
 * Tests for the help form, the video and training pages, the bonus shop and the bonus activities
 * created after a load-securing upload. Each test runs its own AppSession and checks what the
 * backend store received: the help request with its app, device, GPS and network data, shop
 * registrations, and bonus activities with their rewards. The bonus tests go through a shared
 * upload flow, and closing the upload toast requests the activity. Failed requests wait in a queue
 * in ISettingsRepository and are replayed through the same background method the timer runs, so
 * the queue count and the store show whether each retry took effect.
 */
using GalroVex.Backend;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels.BonusProgram;
using GalroVex.Mobile.App.PageModels.DocumentUpload;
using GalroVex.Mobile.App.PageModels.HelpSupport;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Videos;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>Help and support, videos, training documents and handbook, the bonus shop, bonus activities.</summary>
    public class HelpTests
    {
        [Fact]
        public async Task HelpSupport_TopicCategoryStarsMessage_StoredWithAppDeviceGpsNetwork_ThankYouThenHome()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.Run((await app.WaitFor<DashboardPageModel>()).HelpSupportCommand);
            var help = await app.WaitFor<HelpSupportPageModel>();

            // The topic is chosen by command and the category from a list prompt, where the answer
            // "3" selects "gps_verbindung".
            await app.Run(help.TechnicalProblemSelectCommand);
            app.Answer("3");
            await app.Run(help.WhatIsItAboutExactlySelectCommand);
            // Rating "4" lights star 4 and leaves star 5 off, as the tuple below checks.
            await app.Run(help.RatingChangeCommand, "4");
            await app.Set(() => help.YourMessageText = "GPS drops out near Brno");
            Assert.Equal(("gps_verbindung", "form_star_on", "form_star_off"), (help.WhatIsItAboutExactlySelected, help.Star4Image, help.Star5Image));
            await app.Run(help.SendCommand);

            Assert.True(help.IsVisibleThankYou);
            var sent = app.Store.HelpRequests.Single();
            // The stored request holds the topic and category keys, the message, the score as a
            // byte, and the partner number 70001.
            Assert.Equal(("technisches_problem", "gps_verbindung", "GPS drops out near Brno", (byte)4, 70001L), (sent.Topic, sent.Category, sent.Comment, sent.Score, sent.PartnerNumber));
            // The app name, operating system and language are sent with the request, along with
            // the device id, GPS, network access and screen width.
            Assert.Equal(("LT_APP", "Android", "EN"), (sent.App.Name, sent.Device.OperatingSystem, sent.App.Language));
            Assert.False(string.IsNullOrEmpty(sent.Device.Id));
            Assert.True(sent.Gps.DeviceEnabled);
            Assert.True(sent.Net.NetworkAccess);
            Assert.True(sent.Screen.Width > 0);

            // After the thank-you view, the back command returns to the dashboard.
            await app.Run(help.BackToHomeCommand);
            await app.WaitFor<DashboardPageModel>();
        }

        [Fact]
        public async Task HelpSupport_SendEnabledOnlyWithTopicCategoryAndMessage()
        {
            await using var app = await AppSession.Start();
            await app.Login();
            await app.Run((await app.WaitFor<DashboardPageModel>()).HelpSupportCommand);
            var help = await app.WaitFor<HelpSupportPageModel>();

            await app.Set(() => help.YourMessageText = "Hello");
            // A message and a topic without a category still leave the send button disabled.
            await app.Run(help.WantToGiveFeedbackSelectCommand);
            Assert.False(help.IsEnabledSendButton);
            // Choosing category "8" enables sending, and emptying the message disables it again,
            // so all three fields are required.
            app.Answer("8");
            await app.Run(help.WhatIsItAboutExactlySelectCommand);
            Assert.True(help.IsEnabledSendButton);
            await app.Set(() => help.YourMessageText = "");
            Assert.False(help.IsEnabledSendButton);
        }

        [Fact]
        public async Task Videos_LoginVideo_TutorialsFullScreen_TrainingDocumentsFromBackend_HandbookInBrowser()
        {
            await using var app = await AppSession.Start();
            await app.AcceptPrivacyPolicy();
            var login = await app.WaitFor<LoginPageModel>();
            // The login video can be opened before signing in, and its popup embeds the login
            // video for the English locale.
            await app.Run(login.LoginVideoCommand);
            var popup = await app.WaitFor<VideoTutorialsLoginPopUpPageModel>();
            Assert.Equal("How to log in", popup.LoginVideoName);
            Assert.Contains("youtube.com/embed/gvLoginEn01", popup.HtmlYouTubeVideoSource.Html);
            await app.Run(popup.CloseCommand);

            // Both fields are set in one tuple assignment before logging in with the driver's
            // credentials.
            await app.Set(() => (login.Email, login.Password) = (AppSession.Driver, AppSession.DriverPassword));
            await app.Run(login.LoginCommand);
            var dashboard = await app.WaitFor<DashboardPageModel>();
            await app.Run(dashboard.Items.Single(i => i.Title.ToString() == "Video-Tutorials").AddCommand);
            var videos = await app.WaitFor<VideoTutorialsContainerPageModel>();
            // The tutorial list keeps the backend's order of three videos.
            Assert.Equal(new[] { "Your transports at a glance", "Confirming milestones", "The trailer check" }, videos.Videos.Select(v => v.VideoName));
            // Playing the second video on Android hands its watch address to the host instead of
            // playing it inline.
            await app.Run(videos.Videos[1].PlayVideoOnAndroidCommand);
            Assert.Contains("[youtube] https://www.youtube.com/watch?v=gvTourEn002", app.Host.Reports);

            // Training documents are reached through the side menu by tapping its rendered lines.
            await DashboardTests.TapLine(app, "menu");
            await DashboardTests.TapLine(app, "item: Training documents\n");
            var training = await app.WaitFor<TrainingDocumentsContainerPageModel>();
            // The list loads asynchronously, and the test waits for its four entries.
            Assert.True(await app.Host.WaitFor(() => training.ListItems.Count == 4));
            Assert.Equal(new[] { "Driver handbook", "On the road", "Driver basics", "Load securing" }, training.ListItems.Select(i => i.Title));
            // The first entry, the handbook, opens in the browser with the English catalogue and
            // page anchor.
            await app.Run(training.ListItems[0].ItemCommand);
            Assert.Contains("[browser] https://catalog.example/catalog/HANDBOOK_CATALOG/EN/index.aspx?catalog=Fahrer-Handbuch#page_1EN", app.Host.Reports);
            // The fourth entry is a video and opens in the video popup instead of the browser.
            await app.Run(training.ListItems[3].ItemCommand);
            Assert.Equal("Load securing", (await app.WaitFor<VideoTutorialsLoginPopUpPageModel>()).LoginVideoName);
        }

        [Fact]
        public async Task Videos_NoneFromBackend_NoVideoEntries_HandbookAndDocumentsInTheUsersLanguage()
        {
            await using var app = await AppSession.Start();
            // The videos are removed before Launch, so the app never receives any and shows no
            // tutorial entry on the dashboard or in the menu.
            app.Store.Videos.Clear();
            await app.Launch();
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            Assert.True(await app.Host.WaitFor(() => dashboard.Items.Count > 0));
            Assert.DoesNotContain(dashboard.Items, i => i.Title.ToString() == "Video-Tutorials");
            await DashboardTests.TapLine(app, "menu");
            Assert.DoesNotContain("Video-Tutorials", await app.Host.Show());

            // The language the user chose is the stored language code.
            await app.Host.Invoke(() => app.Host.Services.GetService<ISettingsRepository>().SetLanguageCode("DE")).Unwrap();
            await DashboardTests.TapLine(app, "item: Training documents\n");
            var training = await app.WaitFor<TrainingDocumentsContainerPageModel>();
            Assert.True(await app.Host.WaitFor(() => training.ListItems.Count == 4));
            Assert.Equal("Grundlagen für Fahrer", training.ListItems[2].Title);
            await app.Run(training.ListItems[0].ItemCommand);
            Assert.Contains("[browser] https://catalog.example/catalog/HANDBOOK_CATALOG/DE/index.aspx?catalog=Fahrer-Handbuch#page_1DE", app.Host.Reports);
        }

        [Fact]
        public async Task BonusShop_WithTruckerId_OpensTheShopLogin()
        {
            await using var app = await AppSession.Start();
            await OpenBonusShop(app);
            // A driver with a trucker id goes straight to the shop login, and no registration is
            // created.
            Assert.Contains("[browser] https://truckerbonus.zalnorio.io/Login/TruckerBonusShopLogin?zalnorioTruckerId=TB-100100", app.Host.Reports);
            Assert.Empty(app.Store.BonusRegistrations);
        }

        [Fact]
        public async Task BonusShop_WithoutTruckerId_RegistersTheUser_OpensTheRegistration()
        {
            await using var app = await AppSession.Start();
            // An empty trucker id makes the app register the user first, sending the id, e-mail,
            // last name and language, and then open the registration with the token it receives.
            app.Store.Users.Single(u => u.Id == 1001).Trucker = "";
            await OpenBonusShop(app);
            var registration = app.Store.BonusRegistrations.Single();
            Assert.Equal((1001L, "anna.berger@driver.example", "Berger", "EN"), (registration.WurmId, registration.LtAppEmail, registration.LastName, registration.PreferredLanguage));
            Assert.Contains($"[browser] https://register.truckerbonus.zalnorio.io/user/autoconnect?id={registration.Token}", app.Host.Reports);
        }

        [Fact]
        public async Task BonusActivity_AfterLoadSecuringUpload_CreatedOnBackend_ToastShowsThePoints()
        {
            await using var app = await AppSession.Start();
            var toast = await UploadLoadSecuring(app);
            // A successful upload yields 20 points, and the toast shows both text lines for the
            // load-securing key.
            Assert.Equal(("20 TruckerPoints received", "for documenting the load securing"), (toast.ActivityKeyLabelText1, toast.ActivityKeyLabelText2));
            var activity = app.Store.Activities.Single();
            Assert.Equal(("LOAD_SECURITY", "TB-100100", "L-1001", 20), (activity.Key, activity.TruckerId, activity.JobId, activity.Rewards));
        }

        [Fact]
        public async Task BonusActivity_AlreadyRewarded_RefusedWithItsRule_ToastExplains()
        {
            await using var app = await AppSession.Start();
            // An activity with the same key, trucker and job already exists, so the backend
            // refuses the new one and the toast shows the refusal reason.
            app.Store.Activities.Add(new BonusActivity { Id = "ACT-00001", Key = "LOAD_SECURITY", TruckerId = "TB-100100", JobId = "L-1001", Rewards = 20, At = DateTime.Now });
            var toast = await UploadLoadSecuring(app);
            Assert.Equal(("Unfortunately no TruckerPoints received", "This action has already been rewarded for this transport."), (toast.ActivityKeyLabelText1, toast.ActivityKeyLabelText2));
            Assert.Single(app.Store.Activities);
        }

        [Fact]
        public async Task BonusActivity_FailureQueued_TimerReplaysItOnceWithRetryNumber()
        {
            await using var app = await AppSession.Start();
            var anna = app.Store.Users.Single(u => u.Id == 1001);
            // The trucker id is changed while the upload toast is still open, so the activity
            // request made on close fails and is queued.
            await UploadLoadSecuring(app, beforeClose: () => anna.Trucker = "TB-OTHER");
            // The queue is written in the background, so its count is polled until it reaches 1.
            Assert.True(await Eventually(async () => await ActivityQueueCount(app) == 1), app.Output);
            Assert.Empty(app.Store.Activities);

            // A replay that fails again goes back into the queue and waits for the next pass.
            await ReplayQueue(app);
            Assert.Equal(1, await ActivityQueueCount(app));

            // With the original trucker id restored, the next replay succeeds. The created
            // activity carries a retry number above zero, and the queue is emptied.
            anna.Trucker = "TB-100100";
            await ReplayQueue(app);
            Assert.True(await app.Host.WaitFor(() => app.Store.Activities.Count == 1), app.Output);
            Assert.Equal(("LOAD_SECURITY", "L-1001"), (app.Store.Activities[0].Key, app.Store.Activities[0].JobId));
            Assert.True(app.Store.Activities[0].Request.RetryNumber > 0);
            Assert.Equal(0, await ActivityQueueCount(app));

            // A further replay finds an empty queue and creates no duplicate.
            await ReplayQueue(app);
            Assert.Single(app.Store.Activities);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task BonusActivity_NoneForSupportUsersOrGuests(bool support)
        {
            // The support case starts without a link. The guest case starts with the guest link
            // and goes through consent, terms and the notice.
            await using var app = await AppSession.Start(o => o.Link = support ? null : "https://secure.freight-portal.example/guest/loads?hash=gv-guest-7Qm2Lp9T");
            if (support)
            {
                await app.Login("sam.helper@support.example", "Help-Desk-24");
                var finder = await app.WaitFor<SupportPageModel>();
                await app.Set(() => finder.SearchPhrase = "Berger");
                await app.Run(finder.SearchCommand);
                Assert.True(await app.Host.WaitFor(() => finder.ListItems?.Count > 0));
                await app.Run(((SupportCellViewModel)finder.ListItems[0]).TapCommand);
            }
            else
            {
                await app.AcceptPrivacyPolicy();
                await app.Run((await app.WaitFor<TermsOfUsePageModel>()).AcceptCommand);
                await app.Run((await app.WaitFor<MessagePageModel>()).ReadCommand);
            }

            // The support user is already signed in and acting, so the transport is opened without
            // logging in. The empty beforeClose skips waiting for a bonus toast.
            await UploadLoadSecuring(app, support ? await OpenTransport(app, login: false) : await app.WaitFor<TransportContainerPageModel>(), () => { });
            // The test waits up to 15 s for the upload toast to go, then waits on the host again
            // before checking the result.
            Assert.True(await app.Host.WaitFor(() => app.Host.CurrentPageModel is not DocumentUploadToastPageModel, TimeSpan.FromSeconds(15)));
            await app.Host.Wait(TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(1));
            // The upload arrives, but no activity is created and no bonus toast is shown for
            // support or guest sessions.
            Assert.Single(app.Store.Uploads);
            Assert.Empty(app.Store.Activities);
            Assert.IsNotType<BonusProgramToastPageModel>(app.Host.CurrentPageModel);
        }

        // ---- helpers ----

        private static async Task OpenBonusShop(AppSession app)
        {
            await app.Login();
            // The shop is reached from the settings page, through its "TruckerPoints" line.
            await app.Run((await app.WaitFor<DashboardPageModel>()).SettingsCommand);
            var settings = await app.WaitFor<SettingsPageModel>();
            await DashboardTests.TapLine(app, "item: TruckerPoints\n");
            // The test waits for any browser report, because the registration case first calls the
            // backend before it opens one.
            Assert.True(await app.Host.WaitFor(() => app.Host.Reports.Any(r => r.StartsWith("[browser]"))), app.Output);
        }

        private static async Task<TransportContainerPageModel> OpenTransport(AppSession app, bool login = true)
        {
            // Login is optional because the support flow reaches the dashboard while already
            // acting for a driver.
            if (login) await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // Dashboard items load asynchronously, and the first item is tapped only once it
            // exists.
            Assert.True(await app.Host.WaitFor(() => dashboard.Items.Count > 0));
            await app.Run(dashboard.Items[0].AddCommand);
            await app.Run((await app.WaitFor<TransportsOverviewPageModel>()).FetchTransportDetailsCommand, "L-1001");
            // Either the transport or its unread notice can come first. The notice is marked read
            // before the container page is awaited.
            Assert.True(await app.Host.WaitFor(() => app.Host.CurrentPageModel is TransportContainerPageModel or MessagePageModel), app.Output);
            if (app.Host.CurrentPageModel is MessagePageModel message) await app.Run(message.ReadCommand);
            return await app.WaitFor<TransportContainerPageModel>();
        }

        /// <summary>
        /// The transport's load securing with one gallery photo, sent; the upload toast is closed, which
        /// asks for the bonus activity. Returns the bonus toast (none is awaited after beforeClose).
        /// </summary>
        private static async Task<BonusProgramToastPageModel> UploadLoadSecuring(AppSession app, TransportContainerPageModel transport = null, Action beforeClose = null)
        {
            // The given transport is used when present; otherwise a driver session opens L-1001.
            await app.Run((transport ?? await OpenTransport(app)).ShowActionMenuCommand);
            var menu = await app.WaitFor<ActionMenuPageModel>();
            await app.Run(menu.ActionMenuCommand, menu.ActionMenuItems.First(i => i.Id == 3));
            var lasi = await app.WaitFor<LasiPageModel>();

            // The photo file is written fresh on each call.
            var photo = Path.Combine(app.DataFolder, "straps.jpg");
            using (var bitmap = new SKBitmap(64, 48))
            using (var jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 80))
                File.WriteAllBytes(photo, jpeg.ToArray());
            app.Answer("2");
            app.Answer(photo);
            await app.Run(lasi.AddPhotoCommand);
            await app.Run(lasi.SendCommand);

            var upload = await app.WaitFor<DocumentUploadToastPageModel>();
            // beforeClose runs while the upload toast is still open, so its changes apply to the
            // bonus request that closing triggers.
            beforeClose?.Invoke();
            await app.Run(upload.CloseCommand);
            // When beforeClose is given, null is returned without waiting, because success or
            // failure is checked by the caller.
            if (beforeClose != null) return null;
            Assert.True(await app.Host.WaitFor(() => app.Host.CurrentPageModel is BonusProgramToastPageModel, TimeSpan.FromSeconds(15)), app.Output);
            return (BonusProgramToastPageModel)app.Host.CurrentPageModel;
        }

        /// <summary>What the five-minute timer runs; its toast comes two minutes after a success, so it is not awaited.</summary>
        private static async Task ReplayQueue(AppSession app)
        {
            // The returned task is discarded inside Invoke; the host wait that follows lets the
            // replay finish.
            await app.Host.Invoke(() => { _ = BonusProgramHelpers.CreateTruckerBonusActivitiesInBackground(); });
            await app.Host.Wait();
        }

        private static async Task<bool> Eventually(Func<Task<bool>> condition)
        {
            // The condition is checked before the first 100 ms delay and then repeatedly until 15
            // s of UTC time have passed; on timeout the method returns false.
            for (var end = DateTime.UtcNow.AddSeconds(15); DateTime.UtcNow < end; await Task.Delay(100))
                if (await condition()) return true;
            return false;
        }

        /// <summary>
        /// Reads the number of bonus activities still queued for replay.
        /// </summary>
        private static Task<int> ActivityQueueCount(AppSession app) =>
            app.Host.Invoke(() => app.Host.Services.GetService<ISettingsRepository>().GetTruckerBonusActivitiesCount()).Unwrap();
    }
}
