/*
 * Runs the contact-person feature end to end through AppSession. Each test starts a fresh app and
 * backend and signs in through OpenContacts. From then on it works only through page-model
 * commands and properties, as taps and typing would. Route and PickCountry fill the search form
 * through the country picker. The assertions read page models, the host's Reports and Output, and
 * the backend store. Conditions checked through Host.WaitFor are waited for until they hold,
 * within its timeout, instead of being read once.
 */
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.ContactPerson;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Search;
using GalroVex.Mobile.App.ViewModels.Cells;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>Contact persons for a route, my saved routes.</summary>
    public class ContactsTests
    {
        [Fact]
        public async Task SearchContacts_ListsTheRoutesContactPersons_CallMailAndSaveReachThePhone()
        {
            // await using disposes the session when the test ends, which stops the app and the
            // backend and deletes the session's data folder.
            await using var app = await AppSession.Start();
            var search = await OpenContacts(app);

            // Picks Germany and Austria through the picker searches "germ" and "aus", with zip
            // codes 80331 and 1010; the details header below echoes these values.
            await Route(app, search, "germ", "80331", "aus", "1010");
            await app.Run(search.SearchCommand);

            var details = await app.WaitFor<ContactDetailsPageModel>();
            // The header shows the source zip in parentheses with a leading space, so the
            // comparison includes that formatting.
            Assert.Equal(" (80331)", details.Header.SourceZipCode);
            Assert.Equal("Austria", details.Header.DestinationCountryName);
            Assert.False(details.Header.IsAlreadySaved);
            // OfType keeps only the contact-person cells out of ResultsList; the expected order of
            // the two names is the order the backend returns.
            var people = details.ResultsList.OfType<ContactPersonCellViewModel>().ToList();
            Assert.Equal(new[] { "Lena Hofer", "Jonas Wirth" }, people.Select(p => p.FirstName + " " + p.LastName));

            // The answer is queued before the call command runs, so the dialog that the call opens
            // is answered with button 1.
            app.Answer("1");
            await app.Run(people[0].CallContactPersonCommand);
            await app.Run(people[0].MailContactPersonCommand);
            await app.Run(people[0].SaveContactPersonCommand);
            // Each action leaves a line in Host.Reports, tagged by the phone feature it reached
            // (dialer, email, contacts). Mail and save are matched by prefix because their lines
            // carry more text.
            Assert.Contains("[dialer] +49 89 5550101", app.Host.Reports);
            Assert.Contains(app.Host.Reports, r => r.StartsWith("[email] to lena.hofer@dispatch.example"));
            Assert.Contains(app.Host.Reports, r => r.StartsWith("[contacts] saved Lena Hofer, phone +49 89 5550101"));
            // The save toast is written to Output in the text that app.Text gives for its key, so
            // this check follows the app's current language.
            Assert.Contains("[toast] " + app.Text("kontakt_gespeichert"), app.Output);

            // The picker now offers the chosen countries under "last used", in the order of use.
            await app.Host.Back();
            // Reopens the source picker from the search page. The list is awaited until it has 12
            // entries, and on failure the message lists the titles that were found.
            await app.Run(search.SourceCountry.ItemCommand);
            var picker = await app.WaitFor<SelectCountryPageModel>();
            Assert.True(await app.Host.WaitFor(() => picker.ListItems.Count == 12), string.Join(",", picker.ListItems.Select(i => i.Title)));
            // Entries 1 and 2 must be the two countries just used, source first; entry 0 is
            // skipped by this check.
            Assert.Equal(new[] { "Germany (DE)", "Austria (AT)" }, picker.ListItems.Skip(1).Take(2).Select(i => i.Title));
        }

        [Fact]
        public async Task Search_WithoutCountryOrRequiredZip_MarksTheFieldsRedAndShowsTheBanner()
        {
            await using var app = await AppSession.Start();
            var search = await OpenContacts(app);

            // Searching with an empty form raises the top banner and marks both country fields as
            // failed.
            await app.Run(search.SearchCommand);
            Assert.True(search.TopNotification);
            Assert.True(search.SourceCountry.ValidationFailed && search.DestinationCountry.ValidationFailed);

            // Both countries chosen, zip codes left empty: Germany needs one, Hungary does not.
            await Route(app, search, "germ", "", "hung", "");
            await app.Run(search.SearchCommand);
            Assert.True(search.TopNotification);
            Assert.False(search.SourceCountry.ValidationFailed || search.DestinationCountry.ValidationFailed);
            Assert.True(search.SourceZipCode.ValidationFailed);
            Assert.False(search.DestinationZipCode.ValidationFailed);
            // A failed validation leaves the search page on top; no details page opens.
            Assert.IsType<SearchContactsPageModel>(app.Host.CurrentPageModel);
        }

        [Fact]
        public async Task MyContacts_AddOpenAndDeleteARoute_TheBackendKeepsTheList()
        {
            await using var app = await AppSession.Start();
            var search = await OpenContacts(app);
            // AnimationVisible is true while there are no saved routes; the end of this test
            // checks it again after the list empties.
            await app.Run(search.SelectTabContactsCommand);
            Assert.True(search.AnimationVisible);
            await app.Run(search.SelectTabSearchCommand);

            await Route(app, search, "germ", "80331", "aus", "1010");
            await app.Run(search.SearchCommand);
            var details = await app.WaitFor<ContactDetailsPageModel>();
            // Adding takes the header's RelationInfo as the command parameter and opens a
            // confirmation popup, and the popup's OkCommand completes the add.
            await app.Run(details.Header.AddContactPersonCommand, details.Header.RelationInfo);
            await app.Run((await app.WaitFor<PopupBasePageModel>()).OkCommand);
            // Once IsAlreadySaved turns true, the store must hold exactly one route with the
            // country codes and zips picked above.
            Assert.True(await app.Host.WaitFor(() => details.Header.IsAlreadySaved));
            var saved = Assert.Single(app.Store.SavedRoutes);
            Assert.Equal(("DE", "80331", "AT", "1010"), (saved.From, saved.ZipFrom, saved.To, saved.ZipTo));

            // Deleted on the same page, the route goes with the id that saving gave it; then saved again.
            await app.Run(details.Header.DeleteContactPersonCommand, details.Header.RelationInfo);
            await app.Run((await app.WaitFor<PopupBasePageModel>()).OkCommand);
            // Both conditions are awaited together, and on timeout the failure message shows the
            // phone's Output.
            Assert.True(await app.Host.WaitFor(() => !details.Header.IsAlreadySaved && app.Store.SavedRoutes.Count == 0), app.Output);
            await app.Run(details.Header.AddContactPersonCommand, details.Header.RelationInfo);
            await app.Run((await app.WaitFor<PopupBasePageModel>()).OkCommand);
            Assert.True(await app.Host.WaitFor(() => details.Header.IsAlreadySaved && app.Store.SavedRoutes.Count == 1));

            // Back on the search page, the contacts tab now lists the one saved route and hides
            // the animation.
            await app.Host.Back();
            await app.WaitFor<SearchContactsPageModel>();
            await app.Run(search.SelectTabContactsCommand);
            Assert.True(await app.Host.WaitFor(() => search.ContactsList.Count == 1));
            Assert.False(search.AnimationVisible);

            // Opening the saved route from the list gives a details page that is already marked
            // saved and shows the same two persons.
            await app.Run(search.ItemTappedCommand, search.ContactsList[0]);
            details = await app.WaitFor<ContactDetailsPageModel>();
            Assert.True(details.Header.IsAlreadySaved);
            Assert.Equal(2, details.ResultsList.OfType<ContactPersonCellViewModel>().Count());
            await app.Run(details.Header.DeleteContactPersonCommand, details.Header.RelationInfo);
            await app.Run((await app.WaitFor<PopupBasePageModel>()).OkCommand);
            Assert.True(await app.Host.WaitFor(() => !details.Header.IsAlreadySaved));
            Assert.Empty(app.Store.SavedRoutes);

            await app.Host.Back();
            await app.WaitFor<SearchContactsPageModel>();
            // After the delete on the details page and the Back step, the list is empty again and
            // the animation returns.
            Assert.True(await app.Host.WaitFor(() => search.ContactsList.Count == 0 && search.AnimationVisible));
        }

        /// <summary>Signs in and opens "Contact person" from the dashboard.</summary>
        private static async Task<SearchContactsPageModel> OpenContacts(AppSession app)
        {
            await app.Login();
            var dashboard = await app.WaitFor<DashboardPageModel>();
            // Items can still be null or empty right after the dashboard appears; with ?. a null
            // list counts as not ready.
            Assert.True(await app.Host.WaitFor(() => dashboard.Items?.Count > 0));
            // The tile is chosen by its automation id and not by its position, because the set of
            // tiles shown depends on the user's rights.
            await app.Run(dashboard.Items.First(i => i.UiTestAutomationId == "ansprechpartner").AddCommand);
            return await app.WaitFor<SearchContactsPageModel>();
        }

        /// <summary>Picks both countries through the picker's search and types the zip codes.</summary>
        private static async Task Route(AppSession app, SearchContactsPageModel search, string from, string zipFrom, string to, string zipTo)
        {
            // Each country is picked before its zip is typed. PickCountry returns only after the
            // search page is back on top, so each zip is set on that page's model.
            await PickCountry(app, search.SourceCountry.ItemCommand, from);
            await app.Set(() => search.SourceZipCode.Title = zipFrom);
            await PickCountry(app, search.DestinationCountry.ItemCommand, to);
            await app.Set(() => search.DestinationZipCode.Title = zipTo);
        }

        private static async Task PickCountry(AppSession app, System.Windows.Input.ICommand open, string phrase)
        {
            await app.Run(open);
            var picker = await app.WaitFor<SelectCountryPageModel>();
            await app.Run(picker.ToggleSearchCommand);
            await app.Set(() => picker.SearchPhrase = phrase);
            // The search phrase must narrow the list to exactly two entries. The entry at index 1
            // is tapped, and the picker then returns to the search page.
            Assert.Equal(2, picker.ListItems.Count);
            await app.Run(picker.ItemTappedCommand, picker.ListItems[1]);
            await app.WaitFor<SearchContactsPageModel>();
        }
    }
}
