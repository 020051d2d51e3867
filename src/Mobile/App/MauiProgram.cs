using Acr.UserDialogs;
using CommunityToolkit.Maui;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Mobile.App.Views.Pois;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.LifecycleEvents;
using NativeMedia;
using Plugin.Firebase.Analytics;

#if ANDROID
using GalroVex.Mobile.App.Platforms.Android.Handlers;
using GalroVex.Mobile.App.Platforms.Android.Handlers.Map;
using Plugin.Firebase.Core.Platforms.Android;
using Android.Graphics.Drawables;
using Android.Widget;
using Microsoft.Maui.Platform;
using Platform = Microsoft.Maui.ApplicationModel.Platform;
#endif

namespace GalroVex.Mobile.App
{
    public static class MauiProgram
    {
        /// <summary>
        /// Builds the app with its services. The platform services (Interfaces/PlatformsServices)
        /// are registered by the platform that starts the app.
        /// </summary>
        public static MauiApp CreateMauiApp(Action<IServiceCollection> registerPlatformServices = null)
        {
            var builder = MauiApp.CreateBuilder();
            builder.UseMauiApp<App>().RegisterFirebaseServices();

            var services = builder.Services;
            services.AddSingleton<IUserDialogs>(_ => UserDialogs.Instance);
            services.AddSingleton<ISettingsRepository, SettingsRepository>();
            services.AddSingleton<ITransportsOverviewRepository, TransportsOverviewRepository>();
            services.AddSingleton<IFirebaseAnalytics, DataAccess.FirebaseAnalytics>();
            services.AddSingleton<IUnicodeToLatinConverter, UnicodeToLatinConverter>();
            services.AddSingleton<ITranslationService, TranslationService>();
            services.AddSingleton<IHttpClientService, HttpClientService>();
            services.AddSingleton<IAppStoreService, AppStoreService>();
            services.AddSingleton<IAuthenticationService, AuthenticationService>();
            services.AddSingleton<IContactsService, ContactsService>();
            services.AddSingleton<ICountryService, CountryService>();
            services.AddSingleton<ICustomerOrderService, CustomerOrderService>();
            services.AddSingleton<IFeedbackService, FeedbackService>();
            services.AddSingleton<IGpmService, GpmService>();
            services.AddSingleton<IGpsPushService, GpsPushService>();
            services.AddSingleton<IHelpSupportService, HelpSupportService>();
            services.AddSingleton<ILanguageService, LanguageService>();
            services.AddSingleton<ILasiAdminService, LasiAdminService>();
            services.AddSingleton<ILoadingTimesService, LoadingTimesService>();
            services.AddSingleton<ILoadsOverviewService, LoadsOverviewService>();
            services.AddSingleton<ILocationUpdateService, LocationUpdateService>();
            services.AddSingleton<IMaintenanceService, MaintenanceService>();
            services.AddSingleton<IPelraraFleetService, PelraraFleetService>();
            services.AddSingleton<IRalraliaPoisService, RalraliaPoisService>();
            services.AddSingleton<ISeltarelService, SeltarelService>();
            services.AddSingleton<ISyncronizationService, SynchronizationService>();
            services.AddSingleton<ITermsOfUseService, TermsOfUseService>();
            services.AddSingleton<ITrailerdokumenteService, TrailerdokumenteService>();
            services.AddSingleton<ITransportPlanService, TransportPlanService>();
            services.AddSingleton<ITransportsOverviewService, TransportsOverviewService>();
            services.AddSingleton<ITruckingOverviewService, TruckingOverviewService>();
            services.AddSingleton<IUserService, UserService>();
            services.AddSingleton<IVideosService, VideosService>();
            services.AddSingleton<IZalnorioTbsService, ZalnorioTbsService>();
            services.AddSingleton<IZalnorioTrsService, ZalnorioTrsService>();
            registerPlatformServices?.Invoke(services);

            return builder.Build();
        }

        private static MauiAppBuilder RegisterFirebaseServices(this MauiAppBuilder builder)
        {
            builder.ConfigureLifecycleEvents(events =>
            {
#if ANDROID
                events.AddAndroid(android => android.OnCreate((activity, _) =>
                {
                    CrossFirebase.Initialize(activity);
                    FirebaseAnalyticsImplementation.Initialize(activity);
                }));
#endif
            });

            return builder;
        }
    }
}
