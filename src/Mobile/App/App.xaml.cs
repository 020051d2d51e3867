/*
 * Hosts the application object and its app-wide static state, and decides the first page that is
 * shown. The constructor stores the service provider, starts the caching and tab libraries, adds
 * implicit styles, and sets the root page to the splash or synchronization page model. OnStart and
 * OnResume both sync the language and maintenance status through the synchronization service.
 * OnStart also starts a five-minute repeating timer for bonus activities, and OnResume also starts
 * a background upload. A guest-login message or a change to internet access can rebuild the root
 * page or start an upload. Other code reads and writes many static properties here as shared
 * session flags.
 */
using Akavache;
using CommunityToolkit.Mvvm.Messaging;
using FreshMvvm.Maui;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Navigation;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Shared.Models.Videos;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using Sharpnado.Tabs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Colors = GalroVex.Mobile.App.Helpers.Colors;


namespace GalroVex.Mobile.App
{
    public partial class App : Application
    {
        /// <summary>
        /// Static and null until RegisterMasterDetailNavigationContainer runs. Each call to that
        /// method replaces it with a new instance.
        /// </summary>
        public static MasterDetailNavigationContainer MasterDetailNavigationContainer;


        /// <summary>
        /// A single shared collection, created once when the type loads and never replaced by the
        /// code shown here.
        /// </summary>
        public static ViewModels.ObservableRangeCollection<Models.PoisLocation> PoisLocations { get; set; } = 
            new ViewModels.ObservableRangeCollection<Models.PoisLocation>();


        /// <summary>
        /// Starts at 2.0 and keeps that value until some code assigns it.
        /// </summary>
        public static double Density { get; set; } = 2.0;

        /// <summary>
        /// A public hex-encoded constant that any code can read through App.
        /// </summary>
        public const string SupportedPublicKey =
            "3082010A0282010100BF8AD1634DE118EA875DE8163C8F7FB6BE871737A40CF8313F9F45544021D79D079BCA03234ABD9BED8" +
            "502633F9F85B9EC28EFF28622DBF84D5441C5B4427FCF3317010E829052D3C734A4C1A101DA32A040AD1F59E433FCA0C396AC68" +
            "6CD3E899738C261077CBB73F3932E8D25928EE0786E2093B85F8AA69F6A96B9F58AD72C85B8766AE08E074FB2D534362833D8F85" +
            "4C1197DC1EFC5030B88308325E5C5CC4E175204AEBA5D6752DDC2D7D7CE0D0FE7C75A14E4002849AD90D5A2EA0ACF3358A2AEAD65" +
            "A5A6C8E2CABF6DEFD784726797AAA22EAA9E6711203D3F8BA53D2799CBD64ACF61B63BB4D8F3802F8F0575DC5AA255A0C5DC530FE" +
            "2053196CE9C30203010001";

        /// <summary>
        /// Holds exactly the same hex text as SupportedPublicKey.
        /// </summary>
        public const string SupportedPublicKey2 =
            "3082010A0282010100BF8AD1634DE118EA875DE8163C8F7FB6BE871737A40CF8313F9F45544021D79D079BCA03234ABD9BED8" +
            "502633F9F85B9EC28EFF28622DBF84D5441C5B4427FCF3317010E829052D3C734A4C1A101DA32A040AD1F59E433FCA0C396AC68" +
            "6CD3E899738C261077CBB73F3932E8D25928EE0786E2093B85F8AA69F6A96B9F58AD72C85B8766AE08E074FB2D534362833D8F85" +
            "4C1197DC1EFC5030B88308325E5C5CC4E175204AEBA5D6752DDC2D7D7CE0D0FE7C75A14E4002849AD90D5A2EA0ACF3358A2AEAD65" +
            "A5A6C8E2CABF6DEFD784726797AAA22EAA9E6711203D3F8BA53D2799CBD64ACF61B63BB4D8F3802F8F0575DC5AA255A0C5DC530FE" +
            "2053196CE9C30203010001";


        public static bool IsSupportUser { get; set; }
        public static bool SynchronizationFinished { get; set; }
        public static Size ScreenSize { get; set; }
        public static bool BackToRoot { get; set; }            // I'm using here the following cases: The user will navigate back to dashboard when the bool is true or Root Page when is false
        
        public static bool Impersonate { get; set; }           // True when the current User is impersonated
        public static bool FleetIsOnRoot { get; set; }         // Indicate if the current page is Root or not
        public static string Hash { get; set; }                // Current Hash
        public static bool IsGuestLinkValid { get; set; }      // Indicate if the link from guest mail to create password is valid
        public static DeepLinkType HashLinkType { get; set; }  // Indicate the hash type
        public static string HashLinkLandingPageUrl { get; set; }
        public static bool IsGuestLoginSession { get; set; }

        public static string TermsOfUseHeadline { get; set; }   // Terms of use headline appears only once
        public static bool IsIosGeolocationEnabled { get; set; } // Check if Geolocation is turned ON
        public static int GpmSavedDocumentsCount { get; set; } // Count of how many documents we have to upload
        public static bool IsGetGpmUserDocumentsChecked { get; set; } // Check if method to GetGpmUserDocument is executed
        
        // Rewards
        public static int ZalviviaPointsBalance { get; set; }                   // User's points
        public static bool IsEmailTokenLinkValid { get; set; }                // Email token validation link
        public static string NewEmailAddress { get; set; }                    // New email address
        public static bool IsNoValidRewardsUsername { get; set; }             // Check if the taped Rewards Username is valid
        
        // Poi messages
        public static bool IsPoisRefreshNeeded { get; set; } = false;

        // validation poi messages checks
        public static bool IsPoisMapFirstLoad { get; set; }

        // Fleet General Review
        public static bool IsFleetGeneralReview { get; set; } = false;

        // Videos
        public static bool IsLoginVideo {  get; set; }
        /// <summary>
        /// Only assigned when the fetched list has items. An empty or missing result leaves the
        /// previous value in place.
        /// </summary>
        public static List<Video> LoginVideoList{  get; set; }
        public static bool IsVideoTutorials {  get; set; }
        /// <summary>
        /// Follows the same rule as LoginVideoList. It keeps its old value when a sync returns no
        /// tutorials.
        /// </summary>
        public static List<Video> VideoTutorialsList{  get; set; }

        public static string ZalnorioTruckerId { get; set; }
        public static bool IsGpsTrackingOn { get; set; }

        public static List<string> GuestUserNotifiedAboutDeactivatedTelematics = new List<string>();

        /// <summary>
        /// The order of these steps matters. ServiceProvider must be set before anything resolves
        /// services from it. The styles must be added before Initialization builds the first page,
        /// so that page is created with them in place.
        /// </summary>
        public App(IServiceProvider serviceProvider)
        {
            InitializeComponent();

            ServiceProvider = serviceProvider;

            // Akavache's registration, which takes the application name, runs before any cache
            // use.
            Registrations.Start("GalroVex");

            Initializer.Initialize(false, false);

            DefineGeneralStyles();

            Initialization();

            // The cast uses "as", so Firebase stays null if the registered IFirebaseAnalytics is
            // not a DataAccess.FirebaseAnalytics.
            Firebase = ServiceProvider.GetService(typeof(Interfaces.DataAccess.IFirebaseAnalytics)) as DataAccess.FirebaseAnalytics;

            // The messenger holds this recipient weakly. On a guest-login message it rebuilds the
            // root page, but only after synchronization has finished. Messages that arrive earlier
            // are ignored.
            WeakReferenceMessenger.Default.Register<GuestLoginMessageItem>(this, (r, m) =>
            {
                if (App.SynchronizationFinished)
                {
                    Initialization();
                }
            });

            // Subscribes for the life of the app. Each change of network state records a timestamp
            // and may trigger an upload.
            Connectivity.ConnectivityChanged += OnConnectivityChanged;
        }

        /// <summary>
        /// Replaces MainPage with a new navigation container, which drops any existing navigation
        /// stack. The constant picks between the splash page and the synchronization page.
        /// </summary>
        private void Initialization()
        {
            if (Constants.IsRequiredSplashPageNavigation())
                RegisterNavigationContainer<SplashPageModel>();
            else
                RegisterNavigationContainer<SynchronizationPageModel>();
        }

        /// <summary>
        /// Because this is async void, the base class does not wait for it. The timer is started
        /// only after SynchronizeData completes.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();

            // The geolocation state is captured before the sync awaits, so later code that reads
            // the flag sees the state at startup.
            IsIosGeolocationEnabled = Fleet.IsGeolocationEnabled();

            await SynchronizeData();

            // A dispatcher timer whose callback returns true repeats on every tick. The first tick
            // fires five minutes after this call, not at once.
            await Task.Run(() =>
            {
               Dispatcher.StartTimer(new TimeSpan(0, 5, 0), SchedueledCreateTruckerBonusActivities);
            });
        }

        protected override void OnSleep()
        {
            base.OnSleep();
        }

        /// <summary>
        /// Runs the same language and maintenance sync as OnStart, then awaits a background upload
        /// of pending data.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            await SynchronizeData();
            await Upload.UploadInBackground();
        }

        /// <summary>
        /// Register the given page model as first page,
        ///  therefore it’s wrapped with Navigation Container
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="initData"></param>
        public static void RegisterNavigationContainer<T>(object initData = null) where T : FreshMvvm.Maui.FreshBasePageModel
        {
            // The resolved page model's page is wrapped in a new NavigationContainer. initData is
            // passed to the page model as it is resolved.
            var mainNav = new NavigationContainer(FreshPageModelResolver.ResolvePageModel<T>(initData));

            Application.Current.MainPage = mainNav;
        }

        // Its necessary to create a second Master Detail App Shell instead of Navigate to know the Nav state
        public static void RegisterMasterDetailNavigationContainer()
        {
            // Creating a new container here replaces the previous one. Code holding the old
            // reference will keep using the old container.
            MasterDetailNavigationContainer = new MasterDetailNavigationContainer();
            MasterDetailNavigationContainer.Init("brand");
        }

        /// <summary>
        /// Synchronize videos during the synchronization of the app
        /// </summary>
        /// <returns></returns>
        public static async Task SynchronizeVideoTutorials()
        {
            // The cast gives null if the registered IVideosService is not a VideosService, and the
            // next call would then throw.
            var videosService = ServiceProvider.GetService(typeof(IVideosService)) as VideosService;

            var resp = await videosService.GetVideoTutorials();

            // Uses a lifted comparison. A null response or null list gives null > 0, which is
            // false, and an empty list gives 0 > 0, which is also false. Only a list with items
            // sets the flag.
            IsLoginVideo = resp?.LoginVideoList?.Count > 0;

            if (IsLoginVideo)
            {
                LoginVideoList = resp?.LoginVideoList;
            }

            IsVideoTutorials = resp?.VideoTutorialsList?.Count > 0;

            if (IsVideoTutorials)
            {
                VideoTutorialsList = resp?.VideoTutorialsList;
            }

            // The result of this call is not used here.
            await videosService.GetAppSurvey();
        }

        private void DefineGeneralStyles()
        {
            // These styles have no key, so they apply implicitly by target type. An implicit style
            // applies only to its exact type, not to subclasses. That is why FlatButton,
            // LoginEntry and SearchEntry each get their own copy of the settings.
            var style1 = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15 },
                    new Setter { Property = Label.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Label.TextColorProperty, Value = Colors.TextPrimary },
                }
            };

            var style2 = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.FontSizeProperty, Value = 15 },
                    new Setter { Property = Button.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Button.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Button.TextColorProperty, Value = Colors.White },
                    new Setter { Property = Button.BackgroundColorProperty, Value = Colors.Primary },
                    new Setter { Property = Button.CornerRadiusProperty, Value = 0 },
                    new Setter { Property = Button.HeightRequestProperty, Value = 40 }
                }
            };
            // The same as the Button style, except the text uses the primary color on a
            // transparent background.
            var style3 = new Style(typeof(Views.CustomViews.FlatButton))
            {
                Setters =
                {
                    new Setter { Property = Button.FontSizeProperty, Value = 15 },
                    new Setter { Property = Button.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Button.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Button.TextColorProperty, Value = Colors.Primary },
                    new Setter { Property = Button.BackgroundColorProperty, Value = Colors.Transparent },
                    new Setter { Property = Button.CornerRadiusProperty, Value = 0 },
                    new Setter { Property = Button.HeightRequestProperty, Value = 40 }
                }
            };
            var style4 = new Style(typeof(Entry))
            {
                Setters =
                {
                    new Setter { Property = Entry.FontSizeProperty, Value = 15 },
                    new Setter { Property = Entry.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Entry.HeightRequestProperty, Value = 40 },
                    new Setter { Property = Entry.PlaceholderColorProperty, Value = Colors.PlaceholderText },
                    new Setter { Property = Entry.TextColorProperty, Value = Colors.TextPrimary }
                }
            };

            // An Editor style that sets the text color, font and a white background, with no
            // height request.
            var style9 = new Style(typeof(Editor))
            {
                Setters =
                {
                    new Setter { Property = Entry.TextColorProperty, Value = Colors.TextPrimary },
                    new Setter { Property = Entry.FontSizeProperty, Value = 15 },
                    new Setter { Property = Entry.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Entry.BackgroundColorProperty, Value = Colors.White }
                }
            };

            var style5 = new Style(typeof(LoginEntry))
            {
                Setters =
                {
                    new Setter { Property = Entry.FontSizeProperty, Value = 15 },
                    new Setter { Property = Entry.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Entry.HeightRequestProperty, Value = 40 },
                    new Setter { Property = Entry.PlaceholderColorProperty, Value = Colors.PlaceholderText },
                    new Setter { Property = Entry.TextColorProperty, Value = Colors.TextPrimary }
                }
            };


            var style10 = new Style(typeof(SearchEntry))
            {
                Setters =
                {
                    new Setter { Property = Entry.FontSizeProperty, Value = 15 },
                    new Setter { Property = Entry.FontFamilyProperty, Value = "Roboto" },
                    new Setter { Property = Entry.HeightRequestProperty, Value = 40 },
                    new Setter { Property = Entry.PlaceholderColorProperty, Value = Colors.PlaceholderText },
                    new Setter { Property = Entry.TextColorProperty, Value = Colors.TextPrimary }
                }
            };

            // Merged into the resources declared in App.xaml, which stay; these implicit styles
            // then apply app-wide by target type.
            Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                style1,
                style2,
                style3,
                style4,
                style9,
                style5,
                style10

            });
        }

        /// <summary>
        /// The language is synced before the maintenance status, and each call is awaited in turn.
        /// If the first call throws, the second does not run.
        /// </summary>
        private static async Task SynchronizeData()
        {
            var synchService = ServiceProvider.GetService(typeof(ISyncronizationService))
                as SynchronizationService;

            await synchService.SynchronizeLanguage();
            
            await synchService.SynchronizeMaintenaceStatus();
        }

        /// <summary>
        /// Runs on every connectivity change. Each change stores a UTC timestamp in the settings
        /// repository.
        /// </summary>
        private async void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var settingsRepository = ServiceProvider.GetService(typeof(ISettingsRepository))
                as SettingsRepository;

            // Only full internet access counts as connected. Constrained, local-only or no access
            // all take the disconnected branch.
            var hasAccess = Connectivity.NetworkAccess == NetworkAccess.Internet;
            // This gives the same instant as DateTime.UtcNow, so both timestamps are stored in
            // UTC.
            var date = DateTime.Now.ToUniversalTime();

            if (hasAccess)
            {
                await settingsRepository.SetLastDateWhenInteretConnectionConnected(date);
                // The background upload starts only when access is regained, after the connect
                // time has been saved.
                await Upload.UploadInBackground();
            }
            else
            {
                await settingsRepository.SetLastDateWhenInteretConnectionDisconnected(date);
            }
        }

        /// <summary>
        /// The timer callback for the five-minute tick started in OnStart. It posts the work to the
        /// main thread and returns right away. Returning true keeps the timer running, and the next
        /// tick does not wait for the posted work to finish.
        /// </summary>
        private bool SchedueledCreateTruckerBonusActivities()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await BonusProgramHelpers.CreateTruckerBonusActivitiesInBackground();
            });

            return true;
        }

        /// <summary>
        /// The IServiceProvider instance of the app
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// one common model for all messaging view which subscribe for messages
        /// </summary>
        public static BasePageModel BasePageModel { get; set; }

        /// <summary>
        /// need global reference to Navigation
        /// </summary>
        public static INavigation Navigation { get; set; }

        /// <summary>
        /// need global reference to Navigation of Modal Pages
        /// </summary>
        public static INavigation ModalNavigation { get; set; }

        /// <summary>
        /// when true the toast is visible
        /// </summary>
        public static bool IsVisibleDocumentUploadToast { get; set; }

        /// <summary>
        /// survey in app
        /// </summary>
        public static AppSurveyResponse AppSurveyResponse { get; set; }

        #region Android specific
        /// <summary>
        /// firebase class to raise firebase events
        /// </summary>
        public static IFirebaseAnalytics Firebase { get; set; }
        public static bool IsUserNewLoginSession { get; set; }
        #endregion
    }
}
