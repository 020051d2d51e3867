/*
 * Runs the app's flyout navigation: a menu page listing registered screens and a Detail area
 * showing one NavigationPage per screen. AddPage resolves each page model, wraps its page and
 * records it in three collections that SwitchSelectedRootPageModel indexes and the menu handler
 * keys into. Init must build the menu before the page appears, because the Appearing handler fills
 * the user label and refreshes titles and the settings badge. FreshMvvm pushes and pops go to the
 * Detail stack or, when modal, to the container's own stack, and width changes reload the visible
 * page model.
 */
using FreshMvvm.Maui;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Mobile.App.Views.Cells;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Shared.Models.Authentication;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Navigation
{
    public sealed class MasterDetailNavigationContainer : FlyoutPage, IFreshNavigationService
    {
        /// <summary>
        /// Resolved in the constructor; each as cast leaves the field null when the registered
        /// service is a different class.
        /// </summary>
        readonly ITranslationService _translationService;
        readonly ITransportsOverviewService _transportsOverviewService;
        readonly ISettingsRepository _settingsRepository;
        private ListView _listView;
        ContentPage _menuPage;
        Label _userLabel;
        /// <summary>
        /// Last size seen by OnSizeAllocated, seeded by Init.
        /// </summary>
        double _width, _height;
        private UserRights _userRights;

        /// <summary>
        /// Raises a change notification only when == reports the new rights differ from the stored
        /// ones.
        /// </summary>
        public UserRights UserRights
        {
            get => _userRights;
            set
            {
                if (_userRights == value)
                {
                    return;
                }
                _userRights = value;
                OnPropertyChanged(nameof(UserRights));
            }
        }

        public event EventHandler<PageOrientationEventArgs> OnOrientationChanged;

        /// <summary>
        /// Menu rows bound as the list's ItemsSource; one per AddPage call except TruckerBonusShop.
        /// </summary>
        private readonly List<HamburgerMenuCellViewModel> _pageNames = new List<HamburgerMenuCellViewModel>();
        /// <summary>
        /// Every resolved page in registration order; SwitchSelectedRootPageModel finds an index
        /// here and reuses it for Pages and _pageNames, so the collections must stay in step.
        /// </summary>
        private readonly List<Page> _pagesInner = new List<Page>();
        /// <summary>
        /// Highlighted row; starts as a placeholder so the first selection has something to
        /// deselect.
        /// </summary>
        private HamburgerMenuCellViewModel _previous = new HamburgerMenuCellViewModel();

        /// <summary>
        /// Container pages keyed by the translation key from GetTitleKey.
        /// </summary>
        public Dictionary<string, Page> Pages { get; } = new Dictionary<string, Page>();

        public MasterDetailNavigationContainer()
        {
            _settingsRepository = App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;
            _translationService = App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService;
            _transportsOverviewService = App.ServiceProvider.GetService(typeof(ITransportsOverviewService)) as TransportsOverviewService;
            // Assigning with = replaces any earlier handlers. The handler reloads the model of the
            // page on top of the Detail stack, awaiting Reload1 before Reload2; other model types
            // are skipped.
            OnOrientationChanged = async (o, a) =>
            {
                var currentPage = (Detail as NavigationPage)?.CurrentPage;
                if (currentPage?.BindingContext is BasePageModel)
                {
                    await ((BasePageModel)currentPage.BindingContext).Reload1();
                    await ((BasePageModel)currentPage.BindingContext).Reload2();
                }
            };
            Appearing += MasterDetailNavigationContainer_Appearing;
        }

        protected override bool OnBackButtonPressed()
        {
            // An open flyout is closed first and the back press consumed.
            if (IsPresented)
            {
                IsPresented = false;
                return true;
            }
            else
            {
                // If the visible page is the root of any registered container other than the
                // dashboard, back switches to the dashboard instead. Matching uses simple type
                // names: on the Settings root a match is found; on a deeper pushed page none is,
                // and base handling pops it. The casts require every entry in Pages to be a
                // NavigationPage.
                var dashboardNavigationStack = "DashboardPage";
                var currentPageName = ((NavigationPage)Detail).CurrentPage;

                foreach (var pageKvp in Pages)
                {
                    var page = ((NavigationPage)pageKvp.Value).Navigation.NavigationStack.FirstOrDefault();

                    if (currentPageName.GetType().Name.Equals(page.GetType().Name) &&
                        !currentPageName.GetType().Name.Equals(dashboardNavigationStack))
                    {
                        SwitchSelectedRootPageModel<DashboardPageModel>();

                        return true;
                    }
                }
            }

            return base.OnBackButtonPressed();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Taken before the base call so the checks below see the prior width.
            double oldW = _width;

            base.OnSizeAllocated(width, height);

            if (_width == width && _height == height)
            {
                return;
            }

            _width = width;
            _height = height;

            // -1 means Init copied Width before the first layout, when MAUI still reports -1; that
            // first real size is stored without counting as a rotation.
            if (oldW == -1)
            {
                return;
            }

            // Only a width change counts, e.g. 400×800 to 800×400 reports Horizontal because width
            // now exceeds height; a height-only change raises nothing.
            if (oldW != width)
            {
                // Landscape <-> Portrait
                OnOrientationChanged?.Invoke(this, new PageOrientationEventArgs(width < height ? PageOrientation.Vertical : PageOrientation.Horizontal));
            }
        }

        /// <summary>
        /// On each appearance, consumes App.BackToRoot by switching to the dashboard, then
        /// refreshes the user header and menu titles.
        /// </summary>
        private async void MasterDetailNavigationContainer_Appearing(object sender, EventArgs e)
        {
            if (App.BackToRoot)
            {
                App.BackToRoot = false;
                await SwitchSelectedRootPageModel<DashboardPageModel>();
            }

            // UserRights and the header come from the user stored by the settings repository.
            var user = await _settingsRepository.GetUser();
            UserRights = user.Rights;

            // A bold full name ending in a line break, then the email, both at size 13.
            var fs = new FormattedString
            {
                Spans =
                {
                    new Span
                    {
                        Text = $"{user.FirstName} {user.LastName}{Environment.NewLine}",
                        FontSize = 13,
                        FontAttributes = FontAttributes.Bold,
                        FontFamily = "Roboto"
                    },
                    new Span
                    {
                        Text = user.Email,
                        FontSize = 13,
                        FontFamily = "Roboto"
                    }
                }
            };

            _userLabel.FormattedText = fs;

            SetTitles();
        }

        /// <summary>
        /// Selecting the first row fires ItemSelected, which shows that page and clears the
        /// selection; First throws if no page was added.
        /// </summary>
        public void SetSelection()
        {
            _listView.SelectedItem = _pageNames.First();
            // 50 per entry in _pagesInner plus 1, e.g. 8 pages give 401.
            _listView.HeightRequest = _pagesInner.Count * 50 + 1;
        }

        /// <summary>
        /// Builds the flyout and snapshots the size as OnSizeAllocated's baseline.
        /// </summary>
        public void Init(string imageSource)
        {
            CreateMenuPage(imageSource);
            _width = Width;
            _height = Height;
        }

        public Task PushPage(Page page, FreshBasePageModel model, bool modal = false, bool animate = true)
        {
            // An empty back title leaves pages pushed above this one with no text beside their
            // back arrow.
            NavigationPage.SetBackButtonTitle(page, string.Empty);

            // Modal pages go on the container's modal stack; others on the stack of the Detail
            // container now shown.
            return modal
                ? Navigation.PushModalAsync(page, animate)
                : ((NavigationPage)Detail).PushAsync(page, animate);
        }

        public Task PopPage(bool modal = false, bool animate = true)
        {
            return modal
                ? Navigation.PopModalAsync(animate)
                : ((NavigationPage)Detail).PopAsync(animate);
        }

        public Task PopToRoot(bool animate = true)
        {
            return ((NavigationPage)Detail).PopToRootAsync(false);
        }

        public void NotifyChildrenPageWasPopped()
        {
            // CreateMenuPage sets Flyout to a ContentPage, so this branch applies only if Flyout
            // was replaced by a NavigationPage.
            if (Flyout is NavigationPage navigationPage)
            {
                navigationPage.NotifyAllChildrenPopped();
            }

            foreach (var child in Pages.Values)
            {
                if (child is NavigationPage childNavPage)
                {
                    childNavPage.NotifyAllChildrenPopped();
                }
            }
        }

        /// <summary>
        /// Resolves page and model with optional init data, wraps the page and registers it under
        /// the screen's translation key; adding a screen twice makes Pages.Add throw.
        /// TruckerBonusShop is registered in Pages but gets no menu row, so the flyout cannot
        /// select it.
        /// </summary>
        public void AddPage<T>(MasterDetailNavigationContainerScreen screen, string iconPassive = "", string iconActive = "", object data = null) where T : FreshBasePageModel
        {
            var page = FreshPageModelResolver.ResolvePageModel<T>(data);
            _pagesInner.Add(page);
            var containerPage = CreateContainerPageSafe(page);
            var title = GetTitleKey(screen);
            Pages.Add(title, containerPage);

            if (screen == MasterDetailNavigationContainerScreen.TruckerBonusShop)
            {
                return;
            }

            _pageNames.Add(new HamburgerMenuCellViewModel()
            {
                TitleTranslationKey = title,
                PrimaryIconPassive = iconPassive,
                PrimaryIconActive = iconActive,
                Screen = screen
            });
        }

        /// <summary>
        /// Finds the page whose model type matches T by full name and shows the container at the
        /// same index in Pages.Values; an unregistered T yields -1 and ElementAt throws. The
        /// highlight then moves to that row. The returned model belongs to the top page of the
        /// chosen stack, which is not its root if pages were pushed there earlier.
        /// </summary>
        public Task<FreshBasePageModel> SwitchSelectedRootPageModel<T>() where T : FreshBasePageModel
        {
            var index = _pagesInner.FindIndex(o => o.GetModel().GetType().FullName == typeof(T).FullName);
            Detail = Pages.Values.ElementAt(index);

            HamburgerMenuCellViewModel item = _pageNames[index];
            _previous.Selected = false;
            _previous = item;
            item.Selected = true;

            return Task.FromResult(((NavigationPage)Detail).CurrentPage.GetModel());
        }

        /// <summary>
        /// NavigationPage and FlyoutPage instances are returned unwrapped; other pages get a styled
        /// NavigationPage.
        /// </summary>
        internal Page CreateContainerPageSafe(Page page)
        {
            NavigationPage.SetBackButtonTitle(page, string.Empty);

            if (page is NavigationPage or FlyoutPage)
            {
                return page;
            }

            return CreateContainerPage(page);
        }

        /// <summary>
        /// Translates every row's key into its display title, then refreshes the settings badge.
        /// </summary>
        public void SetTitles()
        {
            foreach (var item in _pageNames)
            {
                item.Title = _translationService.Translate(item.TitleTranslationKey, false);
            }

            ShowGetGpmUserDocuments();
        }

        private void ShowGetGpmUserDocuments()
        {
            // Acts only when App.IsGetGpmUserDocumentsChecked is set, and returns if no
            // "einstellungen" row exists.
            if (App.IsGetGpmUserDocumentsChecked)
            {
                var item = _pageNames.FirstOrDefault(x => x.TitleTranslationKey.Equals("einstellungen"));
                if (item == null)
                {
                    return;
                }

                // With zero saved documents the Settings row shows a bold "!" badge; otherwise the
                // badge is hidden and its number reset to "0".
                if (App.GpmSavedDocumentsCount == 0)
                {
                    item.SecondaryIcon = "badge_large";
                    item.ShowTodoBadge = true;
                    item.TodoItemsNumber = "!";
                    item.BadgeLabel.FontAttributes = FontAttributes.Bold;
                }
                else
                {
                    item.SecondaryIcon = string.Empty;
                    item.ShowTodoBadge = false;
                    item.TodoItemsNumber = 0.ToString();
                }
            }
        }

        /// <summary>
        /// Keys serve as translation keys, Pages keys and literals matched in the menu handler and
        /// ShowGetGpmUserDocuments, so renaming one here means updating those literals too;
        /// unlisted screens throw.
        /// </summary>
        private string GetTitleKey(MasterDetailNavigationContainerScreen screen)
        {
            switch (screen)
            {
                case MasterDetailNavigationContainerScreen.Support:
                    return "Support";
                case MasterDetailNavigationContainerScreen.ContactPerson:
                    return "ansprechpartner";
                case MasterDetailNavigationContainerScreen.Pois:
                    return "nuetzliche_pois";
                case MasterDetailNavigationContainerScreen.Settings:
                    return "einstellungen";
                case MasterDetailNavigationContainerScreen.Dashboard:
                    return "dashboard";
                case MasterDetailNavigationContainerScreen.TrailerCheck:
                    return "trailercheck";
                case MasterDetailNavigationContainerScreen.TruckerBonusShop:
                    return "truckerpoints";
                case MasterDetailNavigationContainerScreen.VideoTutorials:
                    return "videotutorials";
                case MasterDetailNavigationContainerScreen.TrainingDocuments:
                    return "schulungsunterlagen";
                case MasterDetailNavigationContainerScreen.Transports:
                    return "transporte";
                default:
                    throw new Exception($"Implement title and google analytics for screen: {screen}");
            }
        }

        private static Page CreateContainerPage(Page page)
        {
            NavigationPage.SetBackButtonTitle(page, string.Empty);
            var fdNavigationContainer = new NavigationPage(page)
            {
                BarBackgroundColor = Colors.Primary,
                BarTextColor = Colors.White,
            };

            SafeArea.SetHideNavigationBarSeparator(fdNavigationContainer);

            return fdNavigationContainer;
        }

        private void CreateMenuPage(string imageSource)
        {
            var navImage = new Image { Margin = new Thickness(10, 50, 10, 0), HeightRequest = 66, Source = (ImageSource)imageSource };
            // Starts empty; the Appearing handler fills in name and email.
            _userLabel = new Label { HeightRequest = 33, Margin = new Thickness(10, 0, 10, 0), TextColor = Colors.HamburgerBackgroundSelected, HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center };
            _menuPage = new ContentPage { BackgroundColor = Colors.HamburgerBackground };
            SafeArea.SetUseSafeArea(_menuPage);

            _listView = new FixedListView
            {
                BackgroundColor = Colors.HamburgerDivider,
                ItemsSource = _pageNames,
                ItemTemplate = new DataTemplate(typeof(HamburgerMenuCellView)),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.EndAndExpand
            };

            _listView.ItemSelected += (sender, args) =>
            {
                // Clearing SelectedItem at the end of this handler raises ItemSelected again with
                // null, which this guard ignores.
                if (args.SelectedItem == null)
                {
                    return;
                }

                var item = (HamburgerMenuCellViewModel)args.SelectedItem;
                _previous.Selected = false;
                _previous = item;
                item.Selected = true;
                // A key with no registered container only moves the highlight and closes the
                // flyout.
                if (Pages.ContainsKey(item.TitleTranslationKey))
                {
                    // The POIs screen is flagged as a first map load before it is shown.
                    if (item.TitleTranslationKey.Equals("nuetzliche_pois"))
                    {
                        App.IsPoisMapFirstLoad = true;
                    }

                    Detail = Pages[item.TitleTranslationKey];
                    // True only after choosing the trailer check row; every other row resets it to
                    // false.
                    App.FleetIsOnRoot = item.TitleTranslationKey.Equals("trailercheck");
                    LogFirebaseEvent(item.Screen);
                }

                // Closing the flyout and clearing the selection lets the same row be tapped again.
                IsPresented = false;
                ((ListView)sender).SelectedItem = null;
            };

            _menuPage.Content = new StackLayout { Spacing = 10, BackgroundColor = Colors.HamburgerBackground, Children = { navImage, _userLabel, _listView } };
            _menuPage.Title = "Menu";
            _menuPage.IconImageSource = DeviceInfo.Platform == DevicePlatform.iOS ? "header_burger" : null;

            Flyout = _menuPage;

            IsPresentedChanged += OnIsPresentedChanged;
        }

        /// <summary>
        /// Logs a screen_view per screen, with the parameter named WGS_screen or, for training
        /// documents and transports, WGS_screen_name; Support and Dashboard log nothing, and
        /// unlisted screens throw.
        /// </summary>
        private void LogFirebaseEvent(MasterDetailNavigationContainerScreen screen)
        {
            switch (screen)
            {
                case MasterDetailNavigationContainerScreen.ContactPerson:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "contact_search"));
                    break;
                case MasterDetailNavigationContainerScreen.Pois:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "pois"));
                    break;
                case MasterDetailNavigationContainerScreen.Settings:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "settings"));
                    break;
                case MasterDetailNavigationContainerScreen.Support:
                case MasterDetailNavigationContainerScreen.Dashboard:
                    break;
                case MasterDetailNavigationContainerScreen.TrailerCheck:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "trailer_check_overview"));
                    break;
                case MasterDetailNavigationContainerScreen.VideoTutorials:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "video_tutorial"));
                    break;
                case MasterDetailNavigationContainerScreen.TrainingDocuments:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "training_documents"));
                    break;
                case MasterDetailNavigationContainerScreen.Transports:
                    App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "transport_overview"));
                    break;
                default:
                    throw new Exception($"Implement title and google analytics for screen: {screen}");
            }
        }

        /// <summary>
        /// Logs two events each time the flyout opens; closing logs nothing.
        /// </summary>
        private async void OnIsPresentedChanged(object sender, EventArgs eventArgs)
        {
            if (IsPresented)
            {
                App.Firebase.LogEvent("WGS_open_burger");
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "burger_menu"));
            }
        }
    }
}
