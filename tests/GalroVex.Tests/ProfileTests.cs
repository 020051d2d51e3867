/*
 * Drives the mobile app's profile screens end to end through an AppSession, then checks both the
 * page models and the backend store. Each test starts its own session, signs in, and reaches one
 * Settings entry through OpenFromSettings, so tests share only constants. Taps and typing go
 * through app.Run and app.Set. app.Answer is called before a command to supply, in order, the
 * replies for the dialogs that command opens: date pickers, a choice, a file path. Outcomes are
 * read from page properties and from app.Store collections such as GpmPersons, PendingEmails,
 * Outbox, Activities and GpmDocuments.
 */
using GalroVex.Backend;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.BonusProgram;
using GalroVex.Mobile.App.PageModels.DocumentUpload;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.ViewModels.Cells;
using SkiaSharp;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>Personal details, e-mail, password and ID documents, reached from Settings.</summary>
    public class ProfileTests
    {
        /// <summary>
        /// Key of the signed-in driver's person record in app.Store.GpmPersons and
        /// app.Store.GpmDocuments.
        /// </summary>
        private const string AnnaPerson = "5b1e6f0a-2c4d-4e8f-9a10-3b7c1d2e4f01";

        /// <summary>Signed in, Settings opened from the dashboard, then the entry with that title tapped.</summary>
        private static async Task<T> OpenFromSettings<T>(AppSession app, string title) where T : class
        {
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            await app.Run(dashboard.SettingsCommand);
            var settings = await app.WaitFor<SettingsPageModel>();
            // The settings list fills asynchronously, so the test waits for the entry first; the
            // Single on the next line would throw if the list were still empty.
            Assert.True(await app.Host.WaitFor(() => settings.ListItems.Any(c => c.Title == app.Text(title))));
            await app.Run(settings.ListItems.Single(c => c.Title == app.Text(title)).ItemCommand);
            var page = await app.WaitFor<T>();
            // Lets the host finish outstanding work after the page appears, so callers read a
            // settled page.
            await app.Host.Wait();
            return page;
        }

        /// <summary>
        /// Single throws unless exactly one stored user has the driver's address, so a duplicated
        /// or missing user fails the test here.
        /// </summary>
        private static UserRec Anna(AppSession app) => app.Store.Users.Single(u => u.Email == AppSession.Driver);

        /// <summary>Save tapped with a new e-mail address typed: the password popup asks, and that password is confirmed.</summary>
        private static async Task SaveWithPassword(AppSession app, GpmUserPersonalDetailsPageModel details, string password = AppSession.DriverPassword)
        {
            // Changing the e-mail needs the password popup; a popup that never opens makes WaitFor
            // fail instead of the test passing silently.
            await app.Run(details.SendButtonCommand);
            var popup = await app.WaitFor<GpmCheckPasswordPopUpPageModel>();
            await app.Set(() => popup.Password = password);
            await app.Run(popup.OkCommand);
        }


        [Fact]
        public async Task PersonalDetails_BirthDateAndNationalitySaved_SuccessBannerAndProfileBonus()
        {
            await using var app = await AppSession.Start();
            var details = await OpenFromSettings<GpmUserPersonalDetailsPageModel>(app, "persoenliche_daten");
            Assert.Equal("Anna", details.FirstName);
            Assert.True(details.IsMsIconSelected);

            // Supplies the date the birth-date picker opened by the next command returns.
            app.Answer("1988-05-14");
            await app.Run(details.BirthdateCommand);
            await app.Run(details.SelectCountryCommand);
            var countries = await app.WaitFor<GpmSelectNationalityCountryPageModel>();
            await app.Run(countries.ItemTappedCommand, countries.ListItems.Single(c => c.Data == "DE"));
            // Picking a country returns to the same details instance rather than a new page, so
            // the earlier reference stays valid.
            Assert.Same(details, await app.WaitFor<GpmUserPersonalDetailsPageModel>());
            // A save refused while a name is too short does not block the next one.
            await app.Set(() => details.FirstName = "A");
            // The one-letter name must be refused, so this save writes nothing and the store keeps
            // its old values.
            await app.Run(details.SendButtonCommand);
            await app.Set(() => details.FirstName = "Annabel");
            await app.Run(details.SendButtonCommand);

            // The accepted save completes the profile, which shows the bonus toast and records a
            // PROFILE_COMPLETION activity for Anna's trucker.
            var toast = await app.WaitFor<BonusProgramToastPageModel>();
            Assert.Equal(details.TranslationsService.Translate("fuer_das_vervollstaendigen_des_profils"), toast.ActivityKeyLabelText2);
            Assert.Contains(app.Store.Activities, a => a.Key == "PROFILE_COMPLETION" && a.TruckerId == Anna(app).Trucker);
            Assert.Equal(TopNotificationType.Success, details.TopNotificationType);
            Assert.Equal(details.TranslationsService.Translate("ihre_daten_wurden_erfolgreich_geaendert"), details.TopNotificationTitle);
            var person = app.Store.GpmPersons[AnnaPerson];
            // Title "F" matches the Ms icon selected on entry. Version "2" is what the store holds
            // after the one accepted save.
            Assert.Equal(("Annabel", "1988-05-14", "DE", "F", "2"), (person.FirstName, person.BirthDate, person.Nationality, person.Title, person.Version));
        }

        [Fact]
        public async Task PersonalDetails_ProfileAlreadyComplete_SaveShowsAlreadyRewarded()
        {
            // The birth date and nationality are filled in before the page opens, so the profile
            // already counts as complete.
            await using var app = await AppSession.Start();
            (app.Store.GpmPersons[AnnaPerson].BirthDate, app.Store.GpmPersons[AnnaPerson].Nationality) = ("1988-05-14", "AT");
            var details = await OpenFromSettings<GpmUserPersonalDetailsPageModel>(app, "persoenliche_daten");
            await app.Run(details.MrSelectCommand);
            await app.Run(details.SendButtonCommand);

            var toast = await app.WaitFor<BonusProgramToastPageModel>();
            Assert.Equal(details.TranslationsService.Translate("aktion_belohnt_gratuliere_vollstaendiges_profil"), toast.ActivityKeyLabelText2);
            // No activity is stored: the completion bonus is not granted again, even though the Mr
            // title change is saved.
            Assert.Empty(app.Store.Activities);
            Assert.Equal("H", app.Store.GpmPersons[AnnaPerson].Title);
        }

        [Fact]
        public async Task ChangeEmail_PasswordConfirmed_BackendRecordsPendingAddress_ResendMailsAgain()
        {
            await using var app = await AppSession.Start();
            var details = await OpenFromSettings<GpmUserPersonalDetailsPageModel>(app, "persoenliche_daten");
            // Only the new address is typed, so the save has to pass through the password popup.
            await app.Set(() => details.NewEmail = "anna.new@driver.example");
            await SaveWithPassword(app, details);

            Assert.Same(details, await app.WaitFor<GpmUserPersonalDetailsPageModel>());
            Assert.True(await app.Host.WaitFor(() => details.IsResendConfirmMailButtonVisible));
            Assert.Equal("anna.new@driver.example", details.NewEmail);
            Assert.Equal(TopNotificationType.Success, details.TopNotificationType);
            Assert.Contains("anna.new@driver.example", details.TopNotificationDescription);
            // The address is only held as pending for Anna's user id, and the login address stays
            // unchanged until it is confirmed.
            Assert.Equal("anna.new@driver.example", app.Store.PendingEmails.Single(p => p.UserId == Anna(app).Id).NewEmail);
            Assert.Equal(AppSession.Driver, Anna(app).Email);

            await app.Run(details.ResendConfirmMailButtonCommand);
            // One mail comes from the save and one from the resend, giving two mails to the new
            // address.
            Assert.Equal(2, app.Store.Outbox.Count(m => m.To == "anna.new@driver.example"));
            await app.WaitFor<DashboardPageModel>();
        }

        /// <summary>
        /// The first row uses another driver's address with the right password, and the second uses
        /// a free address with a wrong password. Both must end in the same error text, with no
        /// pending address and no mail.
        /// </summary>
        [Theory]
        [InlineData("milan.novak@driver.example", AppSession.DriverPassword)]
        [InlineData("anna.new@driver.example", "Wrong-2024")]
        public async Task ChangeEmail_AddressInUseOrWrongPassword_ShowsErrorAndRecordsNothing(string email, string password)
        {
            await using var app = await AppSession.Start();
            var details = await OpenFromSettings<GpmUserPersonalDetailsPageModel>(app, "persoenliche_daten");
            await app.Set(() => details.NewEmail = email);
            await SaveWithPassword(app, details, password);

            Assert.Same(details, await app.WaitFor<GpmUserPersonalDetailsPageModel>());
            Assert.True(await app.Host.WaitFor(() => details.TopNotification));
            Assert.Equal(TopNotificationType.Error, details.TopNotificationType);
            Assert.StartsWith(details.TranslationsService.Translate("eingegebene_email_adresse_benutzername_verwendet"), details.TopNotificationDescription);
            Assert.Empty(app.Store.PendingEmails);
            Assert.Empty(app.Store.Outbox);
        }

        [Fact]
        public async Task ChangeEmail_DetailsRefusedOrMaintenance_ShowsNoSuccess()
        {
            // The version bump below makes the stored record newer than the one the page loaded.
            // The save is then refused with no banner, and the typed address stays in the form.
            await using var app = await AppSession.Start();
            var details = await OpenFromSettings<GpmUserPersonalDetailsPageModel>(app, "persoenliche_daten");
            // Another device saved the details meanwhile: the new address is taken, the new name refused.
            lock (app.Store) app.Store.GpmPersons[AnnaPerson].Version = "2";
            await app.Set(() => (details.FirstName, details.NewEmail) = ("Anne", "anna.new@driver.example"));
            await SaveWithPassword(app, details);
            Assert.Same(details, await app.WaitFor<GpmUserPersonalDetailsPageModel>());
            Assert.False(details.TopNotification);
            Assert.Equal("anna.new@driver.example", details.NewEmail);
            Assert.Equal("Anna", app.Store.GpmPersons[AnnaPerson].FirstName);

            // Saved again during maintenance: the maintenance page shows.
            lock (app.Store) (app.Store.Maintenance.Start, app.Store.Maintenance.End) = (DateTime.Now.AddMinutes(-1), DateTime.Now.AddHours(1));
            // The maintenance window set above spans the current time, so the same save now leads
            // to the maintenance page.
            await SaveWithPassword(app, details);
            await app.WaitFor<MaintanancePageModel>();
        }

        [Fact]
        public async Task ChangePassword_CurrentTypedFirst_BackendStoresNewPassword_FormCleared()
        {
            await using var app = await AppSession.Start();
            // The current password is typed first, then the new one twice.
            var page = await OpenFromSettings<GpmChangePasswordPageModel>(app, "passwort");
            await app.Set(() => page.Password = AppSession.DriverPassword);
            await app.Set(() => page.NewPassword = "Lorry-2025");
            await app.Set(() => page.RepeatPassword = "Lorry-2025");
            Assert.True(page.IsSendButtonEnabled);
            await app.Run(page.SendButtonCommand);

            Assert.Equal("Lorry-2025", Anna(app).Password);
            Assert.Equal(TopNotificationType.Success, page.TopNotificationType);
            Assert.Equal(page.TranslationsService.Translate("ihr_passwort_wurde_erfolgreich_geaendert"), page.TopNotificationTitle);
            // After success all three fields are emptied, which disables Send again.
            Assert.Equal(("", "", ""), (page.Password, page.NewPassword, page.RepeatPassword));
            Assert.False(page.IsSendButtonEnabled);
            // The host reports no errors during the flow.
            Assert.Empty(app.Host.Errors);
        }

        [Fact]
        public async Task ChangePassword_SaveEnabledOnlyForCurrentAndStrongMatchingNewPassword()
        {
            await using var app = await AppSession.Start();
            var page = await OpenFromSettings<GpmChangePasswordPageModel>(app, "passwort");
            // Sets all three fields in one step and returns the resulting Send state.
            async Task<bool> Enabled(string current, string next, string repeat)
            {
                await app.Set(() => (page.Password, page.NewPassword, page.RepeatPassword) = (current, next, repeat));
                return page.IsSendButtonEnabled;
            }
            // Eight characters with an upper-case letter, a lower-case letter and a digit,
            // matching twice, with any non-empty current password, enable Send. Each following row
            // breaks one rule: empty current, seven characters, no upper case, no lower case, no
            // digit, repeat differs.
            Assert.True(await Enabled("x", "Abcdefg1", "Abcdefg1"));
            Assert.False(await Enabled("", "Abcdefg1", "Abcdefg1"));
            Assert.False(await Enabled("x", "Abcdef1", "Abcdef1"));
            Assert.False(await Enabled("x", "abcdefg1", "abcdefg1"));
            Assert.False(await Enabled("x", "ABCDEFG1", "ABCDEFG1"));
            Assert.False(await Enabled("x", "Abcdefgh", "Abcdefgh"));
            Assert.False(await Enabled("x", "Abcdefg1", "Abcdefg2"));
        }

        /// <summary>
        /// Rows: a wrong current password, and a new password equal to the current one. Both are
        /// refused by the backend.
        /// </summary>
        [Theory]
        [InlineData("Wrong-2024", "Lorry-2025")]
        [InlineData(AppSession.DriverPassword, AppSession.DriverPassword)]
        public async Task ChangePassword_WrongCurrentOrReusedPassword_ErrorBannerAndPasswordKept(string current, string next)
        {
            await using var app = await AppSession.Start();
            var page = await OpenFromSettings<GpmChangePasswordPageModel>(app, "passwort");
            await app.Set(() => (page.Password, page.NewPassword, page.RepeatPassword) = (current, next, next));
            await app.Run(page.SendButtonCommand);

            Assert.Equal(TopNotificationType.Error, page.TopNotificationType);
            // The banner shows the backend's text rather than a translation, the stored password
            // is unchanged and the form keeps its input.
            Assert.Equal("An unexpected error has occurred.", page.TopNotificationDescription); // the backend's text
            Assert.Equal(AppSession.DriverPassword, Anna(app).Password);
            Assert.Equal(next, page.NewPassword);
        }

        /// <summary>The documents list, Add, the passport (the only other missing type besides the DID card), its details and a gallery photo, then Save.</summary>
        private static async Task<GpmDocumentsPageModel> AddPassport(AppSession app, Action<GpmDocumentsPageModel> beforeSend = null)
        {
            // beforeSend runs on the documents list before Add, so callers can check the initial
            // list or go offline first.
            var list = await OpenFromSettings<GpmDocumentsPageModel>(app, "ausweisdokumente");
            beforeSend?.Invoke(list);
            await app.Run(list.AddCommand);
            var step1 = await app.WaitFor<GpmDocumentsAdd1PageModel>();
            // Only the two missing types are offered, in this order; index 1 below is the
            // passport.
            Assert.Equal(new[] { "samsung_did_karte", "reisepass" }.Select(k => step1.TranslationsService.Translate(k)), step1.ListItems.Select(c => c.Title));
            await app.Run(step1.ListItems[1].ItemCommand);
            var step2 = await app.WaitFor<GpmDocumentsAdd2PageModel>();

            await app.Set(() => step2.DocumentNumber = "P1234567");
            // Each Answer is the date the next picker command returns: issue date, then expiry.
            app.Answer("2020-03-01");
            await app.Run(step2.IssuedOnCommand);
            app.Answer("2030-02-28");
            await app.Run(step2.ValidUntilCommand);
            var photo = Path.Combine(app.DataFolder, "passport.jpg");
            // Writes a real 40×30 JPEG so the chosen photo is a decodable image file.
            using (var bitmap = new SKBitmap(40, 30))
            using (var jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 80))
                File.WriteAllBytes(photo, jpeg.ToArray());
            // The photo item opens two dialogs: "2" answers the first and the file path answers
            // the second.
            app.Answer("2");
            app.Answer(photo);
            await app.Run(step2.Items[0].ItemCommand);
            // Number, both dates and the photo are all set, so Send is enabled.
            Assert.True(step2.IsSendButtonEnabled);
            await app.Run(step2.SendButtonCommand);
            return list;
        }

        /// <summary>
        /// Keeps only the document cells and skips list items of any other type.
        /// </summary>
        private static IEnumerable<GpmDocumentsCellViewModel> Cells(GpmDocumentsPageModel list) => list.ListItems.OfType<GpmDocumentsCellViewModel>();

        [Fact]
        public async Task IdDocuments_AddPassport_UploadedAndListRefreshed()
        {
            await using var app = await AppSession.Start();
            // Before Add, the list holds the two existing documents in this order.
            var list = await AddPassport(app, list => Assert.Equal(new[] { "B072RRE2I55", "L01X00T47" }, Cells(list).Select(c => c.DocumentNumber)));
            await app.WaitFor<DocumentUploadToastPageModel>();

            var stored = app.Store.GpmDocuments[AnnaPerson].Single(d => d.Type == "Reisepass");
            Assert.Equal(("P1234567", "2020-03-01", "2030-02-28"), (stored.DocumentNbr, stored.IssuedOnDate, stored.ExpiryDate));
            // The refresh after upload runs asynchronously; app.Output is attached to explain a
            // timeout.
            Assert.True(await app.Host.WaitFor(() => Cells(list).Any(c => c.DocumentNumber == "P1234567")), app.Output);
            var passport = Cells(list).Single(c => c.DocumentNumber == "P1234567");
            Assert.EndsWith("2030-02-28", passport.ValidUntil);
            // An uploaded passport is no longer marked as pending.
            Assert.False(passport.IsUploadPending);
        }

        [Fact]
        public async Task IdDocuments_AddedOffline_ShownAsInTransferUntilUploaded()
        {
            await using var app = await AppSession.Start();
            // Going offline before Add means the save cannot reach the backend. Wait() blocks
            // because beforeSend is a synchronous Action.
            var list = await AddPassport(app, _ => app.Host.SetOnline(false).Wait());
            Assert.Same(list, await app.WaitFor<GpmDocumentsPageModel>());

            Assert.True(await app.Host.WaitFor(() => Cells(list).Any(c => c.IsUploadPending)), app.Output);
            // While pending, the cell shows the translated in-transfer text in place of a document
            // number, and the backend still has no passport.
            Assert.Equal(list.TranslationsService.Translate("uebermittlung_laeuft"), Cells(list).Single(c => c.IsUploadPending).DocumentNumber);
            Assert.DoesNotContain(app.Store.GpmDocuments[AnnaPerson], d => d.Type == "Reisepass");

            // Coming back online lets the queued upload go through, after which the list shows the
            // real number and the store holds the passport.
            await app.Host.SetOnline(true);
            Assert.True(await app.Host.WaitFor(() => Cells(list).Any(c => c.DocumentNumber == "P1234567")), app.Output);
            Assert.Contains(app.Store.GpmDocuments[AnnaPerson], d => d.Type == "Reisepass");
        }
    }
}
