/*
 * Drives a points-of-interest screen that has a map tab and a list tab, both fed from one POI
 * response. LoadData checks the GPS state and, when it is on, builds a PoisDetails overlay into
 * GridContent. It then fetches POIs near the last known location, filters them by the stored
 * category settings in GetPois, and hands the result to the map and list view models. Position (0
 * for map, 1 for list) sets the tab button colors, and the container commands switch which child
 * view model is visible. GridContent, GpsLayout and YellowLayout are dereferenced without null
 * checks, so they must be assigned before LoadData or the icon command runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels.Pois;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Shared.Models.Pois;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.Pois
{
    public class PoisContainerPageModel : BasePageModel
    {
        private readonly IRalraliaPoisService _ralraliaPoisService;
        private readonly ISettingsRepository _settingsRepository;
        private Location _appLocation;
        private Command _showFilterCommand;
        private Command _listViewContainerCommand;
        private Command _mapViewContainerCommand;
        /// <summary>
        /// Filtered copy that the map and list tabs receive; GetPois rebuilds it from
        /// _poisResponseInitial on every load.
        /// </summary>
        private PoisResponse _poisResponse;
        /// <summary>
        /// Unfiltered service result, kept so the category filter can be reapplied without another
        /// service call.
        /// </summary>
        private PoisResponse _poisResponseInitial;
        private Grid _gridContent;
        private string _gpsLabel;
        private StackLayout _gpsLayout;
        private bool _gpsSwitchStateOn;
        /// <summary>
        /// Re-entry guard for IconTappedCommand, so a second tap is ignored while the first is
        /// still awaiting.
        /// </summary>
        private bool _iconIsTapped;
        private string _infoText;
        private Color _listViewBtnColor;
        private string _listViewTitle;
        private Color _mapViewBtnColor;
        private string _mapViewTitle;
        private PoisListViewModel _poisListViewModel;
        private PoisMapViewModel _poisMapViewModel;
        private PoisDetails _poisDetails;
        private int _position;
        private StackLayout _yellowLayout;

        public PoisContainerPageModel(ISettingsRepository settingsRepository, IRalraliaPoisService ralraliaPoisService)
        {
            _settingsRepository = settingsRepository;
            _ralraliaPoisService = ralraliaPoisService;

            PoisMapViewModel = new PoisMapViewModel(this);
            PoisListViewModel = new PoisListViewModel(this);

            // Sets the initial button colors for Position 0: map button Accent, list button
            // Primary.
            OnPositionChanged();
        }

        public Grid GridContent
        {
            get => _gridContent;
            set
            {
                if (Equals(_gridContent, value))
                {
                    return;
                }

                _gridContent = value;
                RaisePropertyChanged(nameof(GridContent));
            }
        }

        public Command ShowFilterCommand => _showFilterCommand ??= new Command(ShowFilter);

        public string GpsIcon => GpsSwitchStateOn ? "gps_active" : "gps_inactive";

        public string GpsLabel
        {
            get => _gpsLabel;
            set
            {
                if (string.Equals(_gpsLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                _gpsLabel = value;
                RaisePropertyChanged(nameof(GpsLabel));
            }
        }

        public StackLayout GpsLayout
        {
            get => _gpsLayout;
            set
            {
                if (Equals(_gpsLayout, value)) return;
                _gpsLayout = value;
                RaisePropertyChanged(nameof(GpsLayout));
            }
        }

        /// <summary>
        /// GpsIcon, GpsSwitchStateOff and SwitchIcon are computed from this value and have no
        /// setters, so the setter raises their change notifications as well.
        /// </summary>
        public bool GpsSwitchStateOn
        {
            get => _gpsSwitchStateOn;
            set
            {
                if (_gpsSwitchStateOn == value)
                {
                    return;
                }

                _gpsSwitchStateOn = value;
                RaisePropertyChanged(nameof(GpsIcon));
                RaisePropertyChanged(nameof(GpsSwitchStateOff));
                RaisePropertyChanged(nameof(SwitchIcon));
                RaisePropertyChanged(nameof(GpsSwitchStateOn));
            }
        }

        public bool GpsSwitchStateOff => !GpsSwitchStateOn;

        public bool IconIsTapped
        {
            get => _iconIsTapped;
            set
            {
                if (_iconIsTapped == value)
                {
                    return;
                }

                _iconIsTapped = value;
                RaisePropertyChanged(nameof(IconIsTapped));
            }
        }

        /// <summary>
        /// A new Command is built on every get and passes itself to Fleet.EnableGpsLocation.
        /// IconIsTapped is set at the start and cleared at the end, including after a handled
        /// exception and on the early compliance return.
        /// </summary>
        public Command IconTappedCommand => new Command(async () =>
        {
            if (IconIsTapped)
            {
                return;
            }

            IconIsTapped = true;
            try
            {
                if (!GpsSwitchStateOn)
                {
                    await Fleet.EnableGpsLocation(IconTappedCommand);
                    // On Android only, a false compliance setting stops the flow before the
                    // GPS-allowed setting is read.
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        var gpsCompliance = await _settingsRepository.GetIsAllowedGoogleComplianceLocationAsync();
                        if (!gpsCompliance)
                        {
                            IconIsTapped = false;
                            return;
                        }
                    }

                    var gpsAllowed = await _settingsRepository.GetGpsAllowed();
                    if (gpsAllowed)
                    {
                        await _settingsRepository.SetTelematicsForOrderDetailsAllowed(true);

                        // The switch state comes from the actual availability check rather than
                        // being assumed on, so the animation and reload only run if GPS really
                        // became available.
                        var available = await Fleet.IsAvailableGpsSwitchState();
                        GpsSwitchStateOn = available;
                        if (GpsSwitchStateOn)
                        {
                            // Both layouts slide up 60 units and fade out together over 750 ms
                            // before the reload.
                            await Task.WhenAll(
                                YellowLayout.TranslateTo(0, -60, 750, Easing.Linear),
                                YellowLayout.FadeTo(0, 750, Easing.Linear),
                                GpsLayout.TranslateTo(0, -60, 750, Easing.Linear),
                                GpsLayout.FadeTo(0, 750, Easing.Linear));

                            await LoadData();

                            // A zero duration snaps both layouts back to their original offset and
                            // opacity at once, so the next animation starts from the resting
                            // state.
                            await Task.WhenAll(
                                YellowLayout.TranslateTo(0, 0, 0, Easing.Linear),
                                YellowLayout.FadeTo(1, 0, Easing.Linear),
                                GpsLayout.TranslateTo(0, 0, 0, Easing.Linear),
                                GpsLayout.FadeTo(1, 0, Easing.Linear));

                            App.Firebase.LogEvent("WGS_gps_tracker", new Parameter("WGS_gps_status", "on"));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                await HandleException(e, true);
            }

            IconIsTapped = false;
        });

        public string InfoText
        {
            get => _infoText;
            set
            {
                if (string.Equals(_infoText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _infoText = value;
                RaisePropertyChanged(nameof(InfoText));
            }
        }

        public Color ListViewBtnColor
        {
            get => _listViewBtnColor;
            set
            {
                if (Equals(_listViewBtnColor, value))
                {
                    return;
                }

                _listViewBtnColor = value;
                RaisePropertyChanged(nameof(ListViewBtnColor));
            }
        }

        public Command ListViewContainerCommand
        {
            get
            {
                return _listViewContainerCommand ??= new Command(() =>
                {
                    ShowListViewContainer();
                });
            }
        }

        public string ListViewTitle
        {
            get => _listViewTitle;
            set
            {
                if (string.Equals(_listViewTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _listViewTitle = value;
                RaisePropertyChanged(nameof(ListViewTitle));
            }
        }

        public Color MapViewBtnColor
        {
            get => _mapViewBtnColor;
            set
            {
                if (Equals(_mapViewBtnColor, value))
                {
                    return;
                }

                _mapViewBtnColor = value;
                RaisePropertyChanged(nameof(MapViewBtnColor));
            }
        }

        public Command MapViewContainerCommand
        {
            get
            {
                return _mapViewContainerCommand ??= new Command(() =>
                {
                    ShowMapViewContainer();
                });
            }
        }

        public string MapViewTitle
        {
            get => _mapViewTitle;
            set
            {
                if (string.Equals(_mapViewTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _mapViewTitle = value;
                RaisePropertyChanged(nameof(MapViewTitle));
            }
        }

        /// <summary>
        /// These three child-model setters also raise change notifications for both container
        /// commands, so bindings query them again. The cached command instances themselves do not
        /// change.
        /// </summary>
        public PoisListViewModel PoisListViewModel
        {
            get => _poisListViewModel;
            set
            {
                if (Equals(_poisListViewModel, value))
                {
                    return;
                }

                _poisListViewModel = value;

                RaisePropertyChanged(nameof(ListViewContainerCommand));
                RaisePropertyChanged(nameof(MapViewContainerCommand));
                RaisePropertyChanged(nameof(PoisListViewModel));
            }
        }

        public PoisMapViewModel PoisMapViewModel
        {
            get => _poisMapViewModel;
            set
            {
                if (Equals(_poisMapViewModel, value))
                {
                    return;
                }

                _poisMapViewModel = value;

                RaisePropertyChanged(nameof(ListViewContainerCommand));
                RaisePropertyChanged(nameof(MapViewContainerCommand));
                RaisePropertyChanged(nameof(PoisMapViewModel));
            }
        }

        public PoisDetails PoisDetails
        {
            get => _poisDetails;
            set
            {
                if (Equals(_poisDetails, value))
                {
                    return;
                }

                _poisDetails = value;
                RaisePropertyChanged(nameof(ListViewContainerCommand));
                RaisePropertyChanged(nameof(MapViewContainerCommand));
                RaisePropertyChanged(nameof(PoisDetails));
            }
        }

        public int Position
        {
            get => _position;
            set
            {
                if (_position == value)
                {
                    return;
                }

                // The button colors are updated before Position's own notification is raised.
                _position = value;
                OnPositionChanged();
                RaisePropertyChanged(nameof(Position));
            }
        }

        public string SwitchIcon => GpsSwitchStateOn ? "form_radio_on" : "form_radio_off";

        public StackLayout YellowLayout
        {
            get => _yellowLayout;
            set
            {
                if (Equals(_yellowLayout, value))
                    return;

                _yellowLayout = value;
                RaisePropertyChanged(nameof(YellowLayout));
            }
        }

        /// <summary>
        /// isRefreshing only suppresses PrepareServiceCallUi and FinishServiceCallUi; the fetch,
        /// filter and tab setup run either way.
        /// </summary>
        public async Task LoadData(bool isRefreshing = false)
        {
            Title = TranslationsService.Translate("pois", false);

            var gpsSwitchStateOn = await Fleet.IsAvailableGpsSwitchState();
            GpsSwitchStateOn = gpsSwitchStateOn;

            // With GPS off, the method sets the info and label texts and returns before the try
            // block, so no service call is made and FinishServiceCallUi does not run.
            if (!GpsSwitchStateOn)
            {
                InfoText =
                    $"{TranslationsService.Translate("damit_points_interest_naehe_koennen", false)} {TranslationsService.Translate("bitte_einstellungen_app_zugriff_ihren", false)}";
                GpsLabel = TranslationsService.Translate("ortungsdienste", false);
                return;
            }
            else
            {
                MapViewTitle = TranslationsService.Translate("kartenansicht", false).ToUpper(); ;
                ListViewTitle = TranslationsService.Translate("listenansicht", false).ToUpper(); ;
                // Each call that reaches this branch creates a new PoisDetails bound to the map
                // view model and adds it at column 0, row 3 of GridContent, hidden until
                // SetVisiblePoisDetails runs.
                PoisDetails = new PoisDetails(PoisMapViewModel);
                PoisDetails.VerticalOptions = LayoutOptions.End;
                PoisDetails.IsVisible = false;
                GridContent.Add(PoisDetails, 0, 3);
            }

            try
            {
                if (!isRefreshing)
                {
                    PrepareServiceCallUi();
                }

                var currentLocation = await Fleet.GetLastKnownLocationAsync();

                var locationLatitude = currentLocation?.Latitude;
                var locationLongitude = currentLocation?.Longitude;

                // If either coordinate is missing, both become 0.0, so the POI query goes to
                // latitude 0, longitude 0 rather than failing.
                if (locationLatitude == null || locationLongitude == null)
                {
                    locationLatitude = 0.0d;
                    locationLongitude = 0.0d;
                }

                _appLocation = new Location
                {
                    Latitude = locationLatitude.Value,
                    Longitude = locationLongitude.Value
                };

                _poisResponseInitial = await _ralraliaPoisService.GetPoiListAt(_appLocation.Latitude, _appLocation.Longitude);

                // GetPois must run after _poisResponseInitial is set, because it copies from that
                // field.
                await GetPois();

                InitializeMapViewTab(_poisResponse, _appLocation);
                await InitializeListViewTab(_poisResponse, _appLocation);
            }
            catch (Exception e)
            {
                await HandleException(e, true);
                // After an error the map tab is still initialized with whatever _poisResponse
                // holds, which is the previous load's data or null. With null, the Id loop in
                // InitializeMapViewTab is skipped.
                InitializeMapViewTab(_poisResponse, _appLocation);
            }
            finally
            {
                if (!isRefreshing)
                {
                    FinishServiceCallUi();
                }
            }
        }

        /// <summary>
        /// The overlay's ZIndex is raised first, and it is shown only after a 300 ms delay.
        /// </summary>
        public async Task SetVisiblePoisDetails()
        {
            PoisDetails.ZIndex = 99;
            await Task.Delay(300);
            PoisDetails.IsVisible = true;
        }

        protected override async Task OnViewAppeared()
        {
            // On iOS the flyout swipe gesture is turned off while this page is shown;
            // ViewIsDisappearing turns it back on.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                if (Application.Current?.MainPage is FlyoutPage { } flyoutPage)
                {
                    flyoutPage.IsGestureEnabled = false;
                }
            }

            if (PoisDetails != null)
            {
                PoisDetails.IsVisible = false;
            }

            // The page reloads on the first appearance, or when a refresh was requested and a
            // response already exists. The refresh flag is cleared only in that second branch.
            if (App.IsPoisMapFirstLoad)
            {
                await LoadData();
            }
            else if (App.IsPoisRefreshNeeded && _poisResponse != null)
            {
                await LoadData();
                App.IsPoisRefreshNeeded = false;
            }

            // A pin that stayed selected has its details shown again, after the reload and after
            // the overlay was hidden above.
            if (PoisMapViewModel?.SelectedPin != null)
            {
                PoisMapViewModel.ShowPoisDetails(PoisMapViewModel.SelectedPin.ID);
            }

            App.IsPoisMapFirstLoad = false;
            GridContent.IsVisible = true;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Mirrors OnViewAppeared by turning the iOS flyout gesture back on before the base
                // handling.
                if (Application.Current?.MainPage is FlyoutPage { } flyoutPage)
                {
                    flyoutPage.IsGestureEnabled = true;
                }
            }

            base.ViewIsDisappearing(sender, e);
        }

        /// <summary>
        /// Returns Accent for the active tab index and Primary for the other. For example, with
        /// Position 1, index 0 gives Primary and index 1 gives Accent.
        /// </summary>
        private Color GetMenuBtnColor(int i)
        {
            return Position == i ? Colors.Accent : Colors.Primary;
        }

        private async Task GetPois()
        {
            // The new response starts with the same Pois array reference as the initial one. Each
            // filter below assigns a new array from ToArray, so the initial array itself is never
            // shrunk.
            _poisResponse = new PoisResponse
            {
                Radius = _poisResponseInitial.Radius,
                PoisClusteringRadius = _poisResponseInitial.PoisClusteringRadius,
                Pois = _poisResponseInitial.Pois
            };

            // Only categories stored as false remove POIs; a null collection leaves the list
            // unfiltered.
            var poisCategories = await _settingsRepository.GetPoisCategories();
            if (poisCategories != null)
            {
                foreach (var poiKeyValue in poisCategories)
                {
                    if (!poiKeyValue.Value)
                    {
                        // The special key removes only POIs whose Type.Key is PARKPLATZ and whose
                        // Type.Value is the SECURITY parking type. Any other disabled key removes
                        // POIs of that Type.Key, but keeps security parking even when the key is
                        // PARKPLATZ. For example, with PARKPLATZ false and SICHERHEITSPARKPLATZ
                        // true, plain parking is dropped and security parking stays; with both
                        // false, both are dropped.
                        if (poiKeyValue.Key == "SICHERHEITSPARKPLATZ")
                            _poisResponse.Pois = _poisResponse.Pois.Where(x =>
                                !(x.Type.Key == "PARKPLATZ" &&
                                  x.Type.Value == TruckParkings.SECURITY.ToString())).ToArray();
                        else
                            _poisResponse.Pois = _poisResponse.Pois.Where(
                                    x => x.Type.Key != poiKeyValue.Key ||
                                         (x.Type.Key == "PARKPLATZ" &&
                                          x.Type.Value == TruckParkings.SECURITY.ToString()))
                                .ToArray();
                    }
                }
            }
        }

        private void InitializeMapViewTab(PoisResponse poisResponse, Location appLocation)
        {
            // This call expects PoisDetails to have been created by LoadData.
            PoisDetails.IsVisible = false;

            // Every POI gets a fresh random Id on each load, so Ids do not carry over between
            // reloads. The null-conditional bound ends the loop at once when the response or its
            // array is null.
            for (var i = 0; i < poisResponse?.Pois?.Length; i++)
            {
                poisResponse.Pois[i].Id = Guid.NewGuid().ToString();
            }

            PoisMapViewModel.InitialiseData(poisResponse, appLocation);

            // The map screen view is logged only when the map tab is active and GPS is on.
            if (Position == 0 && GpsSwitchStateOn)
            {
                // Firebase log
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "pois_map_view"));
            }
        }

        private async Task InitializeListViewTab(PoisResponse poisResponse, Location appLocation)
        {
            // The list tab's initialization is awaited, and the list screen view is logged only
            // when the list tab is active.
            await PoisListViewModel.InitialiseData(poisResponse, appLocation);

            if (Position == 1)
            {
                // Firebase log
                App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "pois_map_list"));
            }
        }

        private void OnPositionChanged()
        {
            MapViewBtnColor = GetMenuBtnColor(0);
            ListViewBtnColor = GetMenuBtnColor(1);
        }

        private async void ShowFilter()
        {
            // Runs as async void because Command takes a plain Action. The analytics event is
            // logged only after the push completes.
            await CoreMethods.PushPageModel<PoisFilterPageModel>(true);

            // Firebase log
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "pois_filter"));
        }

        /// <summary>
        /// Setting Position first updates both button colors through its setter. The details
        /// overlay is hidden on every tab switch.
        /// </summary>
        private void ShowListViewContainer()
        {
            Position = 1;
            PoisMapViewModel.IsVisible = false;
            PoisListViewModel.IsVisible = true;

            PoisDetails.IsVisible = false;

            // Firebase log
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "pois_map_list"));
        }

        /// <summary>
        /// Mirror of ShowListViewContainer: Position 0 makes the map button Accent, and the map
        /// view model becomes the visible one.
        /// </summary>
        private void ShowMapViewContainer()
        {
            Position = 0;
            PoisListViewModel.IsVisible = false;
            PoisMapViewModel.IsVisible = true;

            PoisDetails.IsVisible = false;

            // Firebase log
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen", "pois_map_view"));
        }
    }
}
