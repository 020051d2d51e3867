/*
 * Drives a support view where a support user searches accounts by a phrase, then either signs in
 * as one of the results or logs out. Search fills ListItems with one tappable cell per found user.
 * A tap calls SupportTool for that user, sets the app's impersonation and back-to-root flags,
 * clears the partner and restarts synchronization. TogglePower clears cached loads, logs out and
 * returns to the login container. Both flows reset the search phrase, the list and the title
 * label.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui.Controls;
using System;
using System.Collections.ObjectModel;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class SupportPageModel : BasePageModel
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsRepository _settingsRepository;

        public SupportPageModel(
            IAuthenticationService authenticationService,
            ISettingsRepository settingsRepository)
        {
            _authenticationService = authenticationService;
            _settingsRepository = settingsRepository;
        }

        /// <summary>
        /// Overridden with an empty body, so the base class's synchronous UI setup does not run for
        /// this page.
        /// </summary>
        protected override void InitializeUiSynch()
        {

        }

        protected override void PreinitializeTranslations()
        {
            // A fixed title that does not go through the translation service.
            Title = "Support-View";
        }

        #region expert commands

        private string _searchPhrase;

        /// <summary>
        /// Like the other bindable properties here, the setter returns early on an equal value, so
        /// no change notification is raised.
        /// </summary>
        public string SearchPhrase
        {
            get { return _searchPhrase; }
            set
            {
                if (string.Equals(_searchPhrase, value))
                {
                    return;
                }
                _searchPhrase = value;
                RaisePropertyChanged(() => SearchPhrase);
            }
        }

        private bool _searchFocused;

        public bool SearchFocused
        {
            get { return _searchFocused; }
            set
            {
                if (_searchFocused == value)
                {
                    return;
                }

                _searchFocused = value;
                RaisePropertyChanged(() => SearchFocused);
            }
        }

        private string _foundResultsSection;

        public string FoundResultsSection
        {
            get { return _foundResultsSection; }
            set
            {
                if (string.Equals(_foundResultsSection, value))
                {
                    return;
                }
                _foundResultsSection = value;
                RaisePropertyChanged(() => FoundResultsSection);
            }
        }

        private ObservableCollection<ICellViewModel> _listItems = new ObservableCollection<ICellViewModel>();
        public ObservableCollection<ICellViewModel> ListItems
        {
            get => _listItems;
            set
            {
                if (Equals(_listItems, value))
                {
                    return;
                }
                _listItems = value;
                RaisePropertyChanged(() => ListItems);
            }
        }

        private bool _isVisibleTitleLabel;
        public bool IsVisibleTitleLabel
        {
            get => _isVisibleTitleLabel;
            set
            {
                if (_isVisibleTitleLabel == value)
                {
                    return;
                }
                _isVisibleTitleLabel = value;
                RaisePropertyChanged(() => IsVisibleTitleLabel);
            }
        }

        private Command _togglePowerCommand;
        /// <summary>
        /// Created on first access and reused afterwards, so bindings always get the same command
        /// instance.
        /// </summary>
        public Command TogglePowerCommand => _togglePowerCommand ?? (_togglePowerCommand = new Command(TogglePower));

        private async void TogglePower()
        {
            // The service is taken from the container and cast to the concrete
            // LoadsOverviewService. If the registered instance is another type, the cast gives
            // null and the next call throws, which the catch below reports.
            var loadsOverviewService = App.ServiceProvider.GetService(typeof(ILoadsOverviewService)) as LoadsOverviewService;

            try
            {
                // remove loads from memory in order to have them fetched again
                await loadsOverviewService.InvalidateLoadsMemory();

                SearchPhrase = string.Empty;
                // Logout runs after the loads memory is cleared and before the UI and navigation
                // are reset. A failure at any step skips all later steps.
                await _authenticationService.Logout();
                ListItems = new ObservableCollection<ICellViewModel>();
                IsVisibleTitleLabel = false;
                App.RegisterNavigationContainer<LoginPageModel>();
                // Pops the stack without animation once the login container is registered, then
                // logs a screen-view event for the login screen.
                await CoreMethods.PopToRoot(false);
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "login"));
            }
            catch (System.Exception e)
            {
                await HandleException(e, true);
            }
        }

        private Command _searchCommand;
        public Command SearchCommand => _searchCommand ?? (_searchCommand = new Command(Search));

        private async void Search()
        {
            try
            {
                // Paired with FinishServiceCallUi in the finally block, so the busy state ends
                // whether the search succeeds or throws.
                PrepareServiceCallUi();

                var foundUsers = await _authenticationService.FindUsers(SearchPhrase);
                // A fresh collection replaces the old one, so earlier results disappear even when
                // nothing is found. The title label shows only when at least one user was found.
                ListItems = new ObservableCollection<ICellViewModel>();
                IsVisibleTitleLabel = foundUsers.Length != 0;

                foreach (var user in foundUsers)
                {
                    // The foreach variable is a new one on each iteration, so each cell's action
                    // captures its own user.
                    var tapCommand = new Action(async () =>
                    {
                        try
                        {
                            await _authenticationService.SupportTool(user.Id, user.Rights, user);

                            App.Impersonate = true;
                            App.BackToRoot = true;
                            // Clears the stored partner with two nulls before synchronization
                            // restarts for the impersonated user.
                            await _settingsRepository.SetPartner(null, null);

                            SearchPhrase = string.Empty;
                            ListItems = new ObservableCollection<ICellViewModel>();
                            IsVisibleTitleLabel = false;

                            // The synchronization page then decides the next page for the
                            // impersonated user.
                            App.RegisterNavigationContainer<SynchronizationPageModel>();
                        }
                        catch (System.Exception e)
                        {
                            await HandleException(e, true);
                        }
                    });

                    // The name joins title, first name and last name with single spaces, so a null
                    // title leaves a leading space.
                    ListItems.Add(new SupportCellViewModel
                    {
                        Name = $"{user.Title} {user.FirstName} {user.LastName}",
                        Email = user.Email,
                        Company = user.Company,
                        Status = user.Status,
                        TapCommand = new Command(tapCommand)
                    });
                }
            }
            catch (System.Exception e)
            {
                await HandleException(e, true);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }
        #endregion
    }
}
