/*
 * Guides the app through location permission and device geolocation checks, then turns on location
 * updates or shows popups that send the user to the device or app settings. EnableGpsLocation is
 * the entry point. On Android it first asks for a compliance consent, which is stored in settings,
 * before the per-platform permission flow runs. IsAvailableGpsSwitchState combines the
 * permissions, the geolocation state and two stored settings flags, and caches the answer in
 * App.IsGpsTrackingOn. The push-list methods use that answer to decide whether to store licence
 * plates and service ids for GPS pushes. The guest checks read the telematics status from the GPS
 * push service. They record in App.GuestUserNotifiedAboutDeactivatedTelematics which session
 * hashes have already been warned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.LocationPermissions;
using GalroVex.Mobile.App.PageModels.TrailerCheck;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Transports;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;

namespace GalroVex.Mobile.App.Helpers
{
    /// <summary>
    /// Static helper for location permission, GPS tracking and guest telematics checks; its
    /// services are resolved from App.ServiceProvider on each use.
    /// </summary>
    public static class Fleet
    {
        /// <summary>
        /// Each accessor casts with as to the concrete class. If anything else is registered under
        /// the interface, the accessor returns null.
        /// </summary>
        private static ISettingsRepository _settingsRepository =>
            App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;
        private static ILocationUpdateService _locationUpdateService =>
            App.ServiceProvider.GetService(typeof(ILocationUpdateService)) as LocationUpdateService;
        private static ITranslationService _translationService =>
            App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService;
        private static ITransportsOverviewRepository _transportsOverviewRepository =>
            App.ServiceProvider.GetService(typeof(ITransportsOverviewRepository)) as TransportsOverviewRepository;

        private static IGpsPushService _gpsPushService =>
            App.ServiceProvider.GetService(typeof(IGpsPushService)) as GpsPushService;
        
        /// <summary>
        /// On Android, as long as the stored compliance flag is false, only the consent popup is
        /// shown and the permission flow does not run from here. Its OK button stores the flag and
        /// executes gpsRequestCommand. On other platforms, or once consent is stored, the call goes
        /// straight to the permission flow.
        /// </summary>
        public static async Task EnableGpsLocation(Command gpsRequestCommand)
        {
            if(Microsoft.Maui.Devices.DeviceInfo.Platform == DevicePlatform.Android && !await _settingsRepository.GetIsAllowedGoogleComplianceLocationAsync())
            {
                await App.BasePageModel.CoreMethods.PushPageModel<LocationPermissionPopUpPageModel>(
                    new ConfigurePopup
                    {
                        OkCommand = new Command(async () =>
                        {
                            await AllowGoogleComplianceLocationAsync(gpsRequestCommand);
                        }),
                    }, true, true);
            }
            else
            {
                await EnableGpsLocationPermissions();
            }
        }
        
        private static async Task AllowGoogleComplianceLocationAsync(Command gpsRequestCommand)
        {
            await _settingsRepository.SetIsAllowedGoogleComplianceLocationAsync(true);
            // Null-conditional, so with no command, accepting the popup only saves the consent.
            gpsRequestCommand?.Execute(null);
        }
        /// <summary>
        /// Works out a single locationStatus in three platform branches. If permission and
        /// geolocation are already on, it returns, first enabling updates when the GPS setting is
        /// off. Otherwise it asks for Always permission once more, shows the Android or iOS
        /// settings popups for failures, and ends by enabling updates if a grant arrived.
        /// </summary>
        private static async Task EnableGpsLocationPermissions()
        {
            // Starts as Denied, so every branch that ends without a grant falls through to the
            // request and popup steps below.
            var locationStatus = PermissionStatus.Denied;
            // Android 10 and later: Always is requested when not granted. If it is still refused,
            // a When-in-use grant also counts as Granted. When-in-use is only checked here, never
            // requested.
            if (Constants.IsAndroid10OrLater())
            {
                var status = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                
                if(status != PermissionStatus.Granted)
                {
                   status = await Permissions.RequestAsync<Permissions.LocationAlways>();
                   
                }
                if(status == PermissionStatus.Granted)
                {
                    locationStatus = PermissionStatus.Granted;
                }
                else
                {
                    status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>(); 
                    if(status == PermissionStatus.Granted)
                    {
                        locationStatus = PermissionStatus.Granted;
                    }
                }
            }
            else if (Constants.IsIOS14OrLater())
            {
                // iOS 14 and later: only a missing Always grant triggers the request and wait
                // below. An existing grant leaves locationStatus at Denied until the request
                // further down.
                var status = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                if (status != PermissionStatus.Granted)
                {
                    // The request goes through the platform location manager instead of
                    // Permissions.RequestAsync, and its answer is not awaited, hence the polling
                    // loop.
                    App.ServiceProvider.GetService<ILocationManagerService>().RequestAlwaysAuthorization();
                    var isAuthorizationChanged = false;
                    // Polls the statuses every 100 ms and stops at the first value other than
                    // Unknown. Granted or Disabled is kept, while any other decided value, such as
                    // Denied, leaves locationStatus at Denied.
                    while (!isAuthorizationChanged)
                    {
                        var innerStatus = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                        if (innerStatus != PermissionStatus.Granted) // if not always chosen so far , check other modes
                        {
                            innerStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>(); // check if when in use granted
                        }
                        if (innerStatus != PermissionStatus.Unknown) // once the user has decided, handle it
                        {
                            isAuthorizationChanged = true;
                            if (innerStatus == PermissionStatus.Granted || innerStatus == PermissionStatus.Disabled)
                            {
                                locationStatus = innerStatus;
                            }
                        }
                        // The delay also runs after a decision, so leaving the loop always costs
                        // one more 100 ms wait.
                        await Task.Delay(100);
                    }
                }
            }
            else
            {
                // Other platforms and older versions take the current Always status as it is. The
                // request for them happens further down.
                locationStatus = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
            }

            // Example: Granted, geolocation on and the GPS setting already true returns at once,
            // with no popup and no second Enable call.
            if(locationStatus == PermissionStatus.Granted && IsGeolocationEnabled() && await _settingsRepository.GetGpsAllowed())
            {
                return;
            }
            
            // Same conditions with the GPS setting false: location updates are turned on and every
            // popup below is skipped.
            if(locationStatus == PermissionStatus.Granted && IsGeolocationEnabled() && !await _settingsRepository.GetGpsAllowed())
            {
                await _locationUpdateService.Enable();
                return;
            }

            // Runs only when no grant was found above. An answer other than Granted keeps the
            // earlier status, such as Denied from the start value or Disabled from the iOS loop.
            if (locationStatus != PermissionStatus.Granted)
            {
                var requestResult = await Permissions.RequestAsync<Permissions.LocationAlways>();
                if (requestResult == PermissionStatus.Granted)
                {
                    locationStatus = requestResult;
                }
            }
            
            //If android and Location permissions isn't allowed or geolocation is not available
            if(Microsoft.Maui.Devices.DeviceInfo.Platform == DevicePlatform.Android && 
                ((locationStatus == PermissionStatus.Granted && !IsGeolocationEnabled()) ||
                locationStatus == PermissionStatus.Denied))
            {
                // Queued on the main thread without waiting, so the iOS checks and the final
                // enable step below run on right away. The button opens the device location
                // settings.
                MainThread.BeginInvokeOnMainThread(async () => await App.BasePageModel.CoreMethods.PushPageModel<FleetEnableGpsPopUpPageModel>(
                                                    new FleetEnableGpsConfigurePopup
                                                    {
                                                        Title = _translationService.Translate("standortfreigabe_erforderlich"),
                                                        Content = _translationService.Translate("bitte_einstellungen_app_zugriff_ihren") + " " + _translationService.Translate("waehlen_dabei_option_immer"),
                                                        OkText = _translationService.Translate("einstellungen_oeffnen"),
                                                        OkCommand = new Command(() =>
                                                        {
                                                            App.ServiceProvider.GetService<ILocationSettingsService>().OpenDeviceLocationSettings();
                                                        }),
                                                    }, true, true));
            }
            
            if(Microsoft.Maui.Devices.DeviceInfo.Platform == DevicePlatform.iOS)
            {

                // Records the geolocation state of this run. EnableGpsLocationService compares it
                // later to rerun this flow once the user returns with geolocation switched on.
                App.IsIosGeolocationEnabled = IsGeolocationEnabled();
                // Holds the stored flag for whether the device location settings were already
                // opened from here.
                var isAuthorizationChanged = await _settingsRepository.GetIsIOSLocationSettingsLaunched();
                var isIOSFirstPermissionRequest = await _settingsRepository.GetIsIOSFirstPermissionRequest();
                //EnableGPS when location disabled
                if (locationStatus == PermissionStatus.Disabled)
                {
                    // The first Disabled result opens the device location settings directly and
                    // stores that it happened. Later Disabled results only show a popup without an
                    // OK button.
                    if (isAuthorizationChanged)
                    {
                        MainThread.BeginInvokeOnMainThread(async () => await App.BasePageModel.CoreMethods.PushPageModel<FleetEnableGpsPopUpPageModel>(
                                                                     new FleetEnableGpsConfigurePopup
                                                                     {
                                                                         Title = _translationService.Translate("standortfreigabe_erforderlich"),
                                                                         Content = _translationService.Translate("bitte_einstellungen_app_zugriff_ihren") + " " + _translationService.Translate("waehlen_dabei_option_immer"),
                                                                         OkIsVisible = false
                                                                     }, true, true));
                    }
                    else
                    {
                        App.ServiceProvider.GetService<ILocationSettingsService>().OpenDeviceLocationSettings();
                        await _settingsRepository.SetIsIOSLocationSettingsLaunched(true);
                    }
                }
                //Validate ios app permission setting, in case when location permission is denied
                if (locationStatus == PermissionStatus.Denied)
                {
                    // While the first-request flag is true, a Denied result only clears that flag.
                    // Every later Denied result shows a popup whose button opens the app's own
                    // settings page.
                    if(isIOSFirstPermissionRequest)
                    {
                        await _settingsRepository.SetIsIOSFirstPermissionRequest(false);
                    }
                    else
                    {
                        // Unlike the Android and Disabled popups, this one is pushed and awaited
                        // directly, not queued on the main thread.
                        await App.BasePageModel.CoreMethods.PushPageModel<FleetEnableGpsPopUpPageModel>(
                                                                  new FleetEnableGpsConfigurePopup
                                                                  {
                                                                      Title = _translationService.Translate("standortfreigabe_erforderlich"),
                                                                      Content = _translationService.Translate("bitte_einstellungen_app_zugriff_ihren") + " " + _translationService.Translate("waehlen_dabei_option_immer"),
                                                                      OkText = _translationService.Translate("einstellungen_oeffnen"),
                                                                      OkCommand = new Command(() =>
                                                                      {
                                                                          App.ServiceProvider.GetService<IAppPermissionsService>().OpenAppSettings();
                                                                      }),
                                                                  }, true, true);
                    }
                }
            }

            // Only a grant from the request above, or an iOS loop result of Granted with
            // geolocation on, reaches this line. Every Granted-and-enabled case seen earlier has
            // already returned.
            if (locationStatus == PermissionStatus.Granted && IsGeolocationEnabled())
            {
                await _locationUpdateService.Enable();
            }
        }


        /// <summary>
        /// With Always granted, geolocation on and the GPS setting false, it turns on updates
        /// directly. Nothing happens when the GPS setting is already true, except through the iOS
        /// branch.
        /// </summary>
        public static async Task EnableGpsLocationService()
        {
            if (await Permissions.CheckStatusAsync<Permissions.LocationAlways>() == PermissionStatus.Granted && IsGeolocationEnabled()
                                                                                 && !await _settingsRepository.GetGpsAllowed())
            {
                await _locationUpdateService.Enable();
            }
            else if (Microsoft.Maui.Devices.DeviceInfo.Platform == DevicePlatform.iOS && !App.IsIosGeolocationEnabled && IsGeolocationEnabled())
            //Re-requesting Fleet Tracking (the first attempt) after opening settings.
            //This block of code will launch, if for IOS user selected IosFirstPermissionRequest as false,
            //so the settings application was opened and location and background location were enabled OR
            //if the first iOS request was .requestAlwaysAuthorization and the user just comes back from the settings
            {
                // The platform is iOS here, so EnableGpsLocation skips the Android consent popup
                // and the null command is never used.
                await EnableGpsLocation(null);
            }
        }
        /// <summary>
        /// True only when both stored flags are true, Always or When-in-use is granted, and
        /// geolocation is available and on. Each call also overwrites App.IsGpsTrackingOn with the
        /// result. Because of short-circuiting, the GPS setting is not read when the telematics
        /// flag is false.
        /// </summary>
        public static async Task<bool> IsAvailableGpsSwitchState()
        {
            var locationStatusAlways = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
            var locationStatusWhenInUse = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            // Any grant counts. Every other pair, Denied included, becomes Unknown, which only
            // matters as "not Granted".
            var locationStatus = locationStatusAlways == PermissionStatus.Granted || locationStatusWhenInUse == PermissionStatus.Granted ?
                PermissionStatus.Granted : PermissionStatus.Unknown;
            var isGpsAllowed = await _settingsRepository.GetTelematicsForOrderDetailsAllowed() && await _settingsRepository.GetGpsAllowed();
            var result = isGpsAllowed && locationStatus == PermissionStatus.Granted && IsGeolocationEnabled();
            App.IsGpsTrackingOn = result;
            return result;
        }

        public static bool IsGeolocationEnabled()
        {
            // The provider service is resolved twice. Geolocation counts as enabled only when it
            // is both available and switched on.
            var isLocationAvailable = App.ServiceProvider.GetService<IGpsProviderService>().IsGeolocationAvailable();
            var isLocationEnabled = App.ServiceProvider.GetService<IGpsProviderService>().IsGeolocationEnabled();

            return isLocationAvailable && isLocationEnabled;
        }

        public static async Task SetListsForPushGps()
        {
            await SetListsForTransportsPushGps();
        }

        /// <summary>
        /// Stores the plates and service ids of transports planned from yesterday to tomorrow. When
        /// there is no overview or the GPS switch check fails, nothing is written and the old lists
        /// stay.
        /// </summary>
        public static async Task SetListsForTransportsPushGps()
        {
            var transports = _transportsOverviewRepository.TransportsOverview;
            var IsAvailableGpsSwitch = await IsAvailableGpsSwitchState();
            if (transports != null && IsAvailableGpsSwitch)
            {
                var licencePlates = new List<string>();
                var serviceIds = new List<string>();
                var date = DateTime.Today;
                foreach (var transport in transports)
                {
                    // A missing milestone or plan milestone gives null, and the transport is
                    // skipped.
                    var planningDate = transport.VonTransportMeilenstein?.Meilenstein?.PlanZeitVon.Date;
                    // Example: on the 10th, planned dates on the 9th, 10th and 11th pass, and
                    // dates on the 8th or 12th are skipped. Only the date part is compared,
                    // because PlanZeitVon.Date drops the time.
                    if (!planningDate.HasValue || 
                        (!planningDate.Equals(date.AddDays(-1).Date) &&
                            !planningDate.Equals(date.Date) && 
                            !planningDate.Equals(date.AddDays(1).Date)))
                        continue;

                    // Empty plates are left out, while service ids are only checked for null, so
                    // an empty id is kept.
                    if (!string.IsNullOrEmpty(transport.Zugmaschine?.ZugmaschinenKennzeichen))
                    {
                        licencePlates.Add(transport.Zugmaschine?.ZugmaschinenKennzeichen);
                    }
                    if (transport.LeistungsId != null)
                    {
                        serviceIds.Add(transport.LeistungsId);
                    }
                }
                // Overwrites both stored lists, with empty ones when no transport falls in the
                // three-day window.
                await _settingsRepository.SetTransportsLicencePlateList(licencePlates);
                await _settingsRepository.SetTransportsServiceIdList(serviceIds);
            }
        }

        /// <summary>
        /// Guest variant: stores one plate and one service id instead of lists. Without a
        /// Zugmaschine only the service id is written, so a plate stored earlier stays.
        /// </summary>
        public static async Task SetListsForTransportsPushGps(LeistungStorylineResponse transportFullInfo)
        {
            var IsAvailableGpsSwitch = await IsAvailableGpsSwitchState();
            if (transportFullInfo == null || !IsAvailableGpsSwitch)
                return;
            
            if(transportFullInfo.Zugmaschine != null)
                await _settingsRepository.SetGuestLicencePlate(transportFullInfo.Zugmaschine.ZugmaschinenKennzeichen);
            
            await _settingsRepository.SetGuestServiceId(transportFullInfo.LeistungsId);
        }

        public static async Task NotifyGuestUserAboutDeactivatedTelematics()
        {
            // Awaits an info popup with a translated title, text and OK label and no command
            // attached.
            await App.BasePageModel.CoreMethods.PushPageModel<PopupBasePageModel>(
            new ConfigurePopup
            {
                Title = _translationService.Translate("wichtiger_hinweis"),
                Content = _translationService.Translate("gpsortung_deaktiviert_bitte_aktivieren_bedarf"),
                OkText = _translationService.Translate("ok")
            }, true, true);
        }
        

        /// <summary>
        /// Non-guest sessions always pass. For a guest, an unknown status fails. A disabled status
        /// also fails and shows the warning at most once per App.Hash.
        /// </summary>
        public static async Task<bool> CheckGuestTelematicsStatusOnIosLocationChanged()
        {
            if (!App.IsGuestLoginSession) return true;
            var isGuestSendTelematicsEnabled = await _gpsPushService.GetGuestSendTelematicsStatus();
            if (!isGuestSendTelematicsEnabled.HasValue) return false;
            if (!isGuestSendTelematicsEnabled.Value)
            {
                // SingleOrDefault compared with null works as a contains check. Since a hash is
                // only added after a miss, each hash is in the list once, which keeps
                // SingleOrDefault from finding duplicates.
                if (App.GuestUserNotifiedAboutDeactivatedTelematics.SingleOrDefault(x => x == App.Hash) == null)
                {
                    App.GuestUserNotifiedAboutDeactivatedTelematics.Add(App.Hash);
                    await NotifyGuestUserAboutDeactivatedTelematics();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as the iOS variant, but a guest who switches GPS on with telematics disabled
        /// gets the warning every time. The hash is still recorded, so the iOS check stays silent
        /// afterwards.
        /// </summary>
        public static async Task<bool> CheckGuestTelematicsStatusOnGpsSwitchOn()
        {
            if (!App.IsGuestLoginSession) return true;
            var isGuestSendTelematicsEnabled = await _gpsPushService.GetGuestSendTelematicsStatus();
            if (!isGuestSendTelematicsEnabled.HasValue) return false;
            if (!isGuestSendTelematicsEnabled.Value)
            {
                if (App.GuestUserNotifiedAboutDeactivatedTelematics.SingleOrDefault(x => x == App.Hash) == null)
                {
                    App.GuestUserNotifiedAboutDeactivatedTelematics.Add(App.Hash);
                }
                await NotifyGuestUserAboutDeactivatedTelematics();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the last known location if location permission is granted and geolocation is enabled
        /// </summary>
        public static async Task<Location> GetLastKnownLocationAsync()
        {
            var locationStatusAlways = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
            var locationStatusWhenInUse = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            var locationStatus = locationStatusAlways == PermissionStatus.Granted || locationStatusWhenInUse == PermissionStatus.Granted ?
                PermissionStatus.Granted : PermissionStatus.Unknown;
            // Either grant counts, as in IsAvailableGpsSwitchState. Otherwise null is returned
            // without asking the platform.
            if (locationStatus == PermissionStatus.Granted && IsGeolocationEnabled())
            {
                Location location = null;
                // If the platform call throws, the message goes to the console and null is
                // returned, since location is still unset. Without a cached fix the call itself
                // can also return null.
                try
                {
                    location = await Geolocation.GetLastKnownLocationAsync();
                    return location;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                    return location;
                }
            }

            return null;
        }

    }
}
