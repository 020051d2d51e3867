/*
 * Shows points of interest on a map and tracks which of them the user has selected. InitialiseData
 * stores a response and the device location, then InitializeUi turns each poi into a pin with a
 * type-based marker, publishes the locations through App.PoisLocations, builds the map once or
 * refills it, and centres it on the device. Messenger messages carry either one poi id or
 * comma-joined ids: one id selects that poi plus its near neighbours, while a list selects exactly
 * those ids. The selection fills SelectedPois, which feeds the page model's details carousel, and
 * the commands either open directions or slide that panel away.
 */
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Views.Pois;
using GalroVex.Shared.Models.Pois;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;
using Microsoft.Maui.Maps;
using Pin = Microsoft.Maui.Controls.Maps.Pin;
using AppLocation = Microsoft.Maui.Devices.Sensors.Location;

namespace GalroVex.Mobile.App.ViewModels.Pois
{
    public class PoisMapViewModel : BaseViewModel
    {
        private readonly ITranslationService _translationService;
        /// <summary>
        /// Page model that owns the PoisDetails panel and its carousel; the selection and command
        /// code reach into it directly.
        /// </summary>
        private readonly PoisContainerPageModel _pageModel;
        private AppLocation _appLocation;
        private PointOfInterest _selectedPoi;
        /// <summary>
        /// Working list built by GetSelectedPois or GetSelectedPois2; SelectedPois, backed by
        /// _selectedPois1, is the observable copy bound to the UI.
        /// </summary>
        private List<PointOfInterest> _selectedPois;
        private PoisResponse _poisResponse;
        /// <summary>
        /// Grid that hosts the map; it is created together with Map the first time and reused as
        /// the PoisMapView content afterwards.
        /// </summary>
        private Microsoft.Maui.Controls.Grid _poisMapgrid;

        /// <summary>
        /// Rebuilt on every InitializeUi; selection looks ids up here, so an id can be selected
        /// only if a pin exists for it.
        /// </summary>
        public ObservableRangeCollection<CustomPin> Pins
        {
            get => _pins;
            set
            {
                if (Equals(_pins, value)) return;

                _pins = value;
                OnPropertyChanged();
            }
        }

        public ObservableRangeCollection<PointOfInterest> SelectedPois
        {
            get => _selectedPois1;
            set
            {
                if (Equals(_selectedPois1, value)) return;

                _selectedPois1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set when a selected id, or the first id of a list, matches a pin; cleared by any tap on
        /// the map.
        /// </summary>
        public CustomPin SelectedPin;


        private double _radius;

        /// <summary>
        /// Radius in kilometres used to frame the map around the device; it comes from the
        /// response, or is 75 when there is no response.
        /// </summary>
        public double Radius
        {
            get => _radius;
            set
            {
                if (_radius == value) return;

                _radius = value;
                OnPropertyChanged();
            }
        }

        public Microsoft.Maui.Controls.Maps.Map Map
        {
            get => _map;
            set
            {
                if (Equals(_map, value)) return;

                _map = value;
                OnPropertyChanged();
            }
        }
        public PoisMapView PoisMapView
        {
            get => _poisMapView;
            set
            {
                if (Equals(_poisMapView, value)) return;

                _poisMapView = value;
                OnPropertyChanged();
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsVisibleIndicatorViewPoisDetails
        {
            get => _isVisibleIndicatorViewPoisDetails;
            set
            {
                if (_isVisibleIndicatorViewPoisDetails == value)
                {
                    return;
                }
                _isVisibleIndicatorViewPoisDetails = value;
                OnPropertyChanged();
            }
        }

        public PoisMapViewModel(PoisContainerPageModel pageModel)
        {
            _pageModel = pageModel;
            // The as-cast yields null when the registered instance is not a TranslationService.
            _translationService = App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService;

            // The message value is either one id or ids joined by commas: "a,b,c" goes to
            // SelectPinOnMap2 with three ids, while "a" goes to SelectPinOnMap. A null message or
            // null value is ignored.
            WeakReferenceMessenger.Default.Register<SelectPinOnMapItem>(this, (r, m) =>
            {
                var poiId = m?.Value;
                if (poiId == null) return;

                if (poiId.Contains(","))
                {
                    SelectPinOnMap2(poiId);
                }
                else
                {
                    SelectPinOnMap(poiId);
                }
            });
            // The null checks let this hide request arrive before the page model has built its
            // details panel.
            WeakReferenceMessenger.Default.Register<RemoveBottomItem>(this, (r, m) =>
            {
                if (_pageModel?.PoisDetails != null)
                {
                    _pageModel.PoisDetails.IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Must run before any selection message arrives, because the selection code reads the
        /// stored response; each call rebuilds the pins and map contents from scratch.
        /// </summary>
        public void InitialiseData(PoisResponse poisResponse, AppLocation appLocation)
        {
            _poisResponse = poisResponse;
            _appLocation = appLocation;

            InitializeUi();
        }

        private void InitializeUi()
        {
            // Clearing first keeps repeated calls from stacking pins from an earlier response on
            // top of the new ones.
            Pins.Clear();
            var pois = _poisResponse?.Pois;
            // When pois is null, pois?.Length is null and the comparison is false, so a missing
            // response yields zero pins.
            for (var i = 0; i < pois?.Length; i++)
            {
                var pin = new CustomPin
                {
                    ID = pois[i].Id,
                    Location = new AppLocation(pois[i].Latitude, pois[i].Longitude),
                    Title = pois[i].Name.ToUpper(),
                };
                // The key picks the marker family; only for parking does the value refine it. For
                // example, PARKPLATZ with the SECURITY value gets the security marker, and an
                // unknown key falls back to the undefined marker.
                var keyValuePair = pois[i].Type;
                switch (keyValuePair.Key)
                {
                    case "TANKSTELLE":
                        pin.Image = "poi_marker_tankstelle";
                        break;
                    case "PARKPLATZ":
                        pin.Image = keyValuePair.Value == TruckParkings.SECURITY.ToString()
                            ? "poi_marker_parkplatz_security"
                            : "poi_marker_parkplatz";
                        break;
                    case "WERKSTATT":
                        pin.Image = "poi_marker_werkstatt";
                        break;
                    case "REIFENWERKSTATT":
                        pin.Image = "poi_marker_reifenwerkstatt";
                        break;
                    case "WASCHMOEGLICHKEIT":
                        pin.Image = "poi_marker_waschmoeglichkeit";
                        break;
                    case "DEPOT":
                        pin.Image = "poi_marker_depot";
                        break;
                    case "CHECKPOINT":
                        pin.Image = "poi_marker_checkpoint";
                        break;
                    case "HOTEL":
                        pin.Image = "poi_marker_hotel";
                        break;
                    default:
                        pin.Image = "poi_marker_undefined";
                        break;
                }

                Pins.Add(pin);
            }

            // The map displays this shared location list as its items; Pins itself is not bound to
            // the map here.
            App.PoisLocations = Pins.ToLocation();

            if (_poisResponse != null)
            {
                Radius = _poisResponse.Radius;
            }
            else
            {
                Radius = 75;
            }

            // The map and grid are built only on the first call, so the MapClicked handler is
            // attached once; later calls reuse the map and swap its items in place.
            if (Map is null)
            {
                Map = new MapWithClusters
                {
                    IsShowingUser = true,
                    ItemsSource = App.PoisLocations
                };
                Map.MapClicked += OnMapClicked;

                _poisMapgrid = new Microsoft.Maui.Controls.Grid();
                _poisMapgrid.Add(Map);
            }
            else
            {
                // Refilling the existing source, rather than assigning a new one, keeps the map on
                // the same collection object and adds the whole range in one call.
                var result = Map.ItemsSource as ObservableRangeCollection<PoisLocation>;
                result.Clear();
                result.AddRange(App.PoisLocations, NotifyCollectionChangedAction.Add);
            }

            PoisMapView.Content = _poisMapgrid;

            // Move Map to current Position from the device
            try
            {

                // A null _appLocation throws here; the exception is caught and the map keeps its
                // previous region. With the default radius, this frames 75 km around the device.
                Map.MoveToRegion(MapSpan.FromCenterAndRadius(new AppLocation(_appLocation.Latitude, _appLocation.Longitude), Distance.FromKilometers(Radius)));

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// A tap on the map only forgets the selected pin; the details panel is left as it is.
        /// </summary>
        private void OnMapClicked(object sender, MapClickedEventArgs e)
        {
            SelectedPin = null;
        }

        /// <summary>
        /// Selects the tapped poi and every other poi within the clustering radius, which is in
        /// metres. With a radius of 50, a poi 0.04 km away (40 m) joins the selection, while one
        /// 0.06 km away (60 m) does not.
        /// </summary>
        private void GetSelectedPois(string Id)
        {
            var pois = _poisResponse?.Pois;
            _selectedPoi = pois.FirstOrDefault(x => x.Id == Id);
            // An unknown id returns early, so SelectedPois keeps the previous selection.
            if (_selectedPoi == null) return;

            _selectedPois = new List<PointOfInterest>
            {
                _selectedPoi
            };
            
            var coordinates = new AppLocation
            {
                Latitude = _selectedPoi.Latitude,
                Longitude = _selectedPoi.Longitude
            };
            // Falls back to 50 m when there is no response.
            int clusteringRadius;
            if (_poisResponse != null)
            {
                clusteringRadius = _poisResponse.PoisClusteringRadius;
            }
            else
            {
                clusteringRadius = 50;
            }

            for (var i = 0; i < pois?.Length; i++)
            {

                // Skipping the selected poi stops it from being added twice, since it lies at
                // distance zero from itself.
                if (pois[i].Id == _selectedPoi.Id) continue;

                var airlinePoint = new AppLocation
                {
                    Latitude = pois[i].Latitude,
                    Longitude = pois[i].Longitude
                };

                var distance = Constants.GetAirDistance(coordinates, airlinePoint) * 1000; // km to m

                if (distance <= clusteringRadius)
                {
                    _selectedPois.Add(pois[i]);
                }
            }

            GetSelectedPoisCollection();
        }

        /// <summary>
        /// Selects the pois whose ids appear in the list, in the response's order rather than the
        /// list's; an id listed twice adds its poi twice, and unknown ids are dropped.
        /// </summary>
        private void GetSelectedPois2(string[] Ids)
        {
            _selectedPois = new List<PointOfInterest>();
            var pois = _poisResponse?.Pois;

            if (pois != null)
            {
                foreach (var poi in pois)
                {
                    foreach (var id in Ids)
                    {
                        if (poi.Id.Equals(id))
                        {
                            _selectedPois.Add(poi);
                        }
                            
                    }
                }
            }

            GetSelectedPoisCollection();
        }

        /// <summary>
        /// Copies the working list into a new observable collection so the carousel gets a fresh
        /// source.
        /// </summary>
        private void GetSelectedPoisCollection()
        {
            // Swipable Pois Bottom Items
            SelectedPois = new ObservableRangeCollection<PointOfInterest>(_selectedPois);

            // The page indicator is hidden only for exactly one item; an empty selection still
            // shows it.
            if (SelectedPois.Count == 1)
                IsVisibleIndicatorViewPoisDetails = false;
            else
                IsVisibleIndicatorViewPoisDetails = true;

            foreach (var item in SelectedPois)
            {
                // Button text is the translated start label followed by the poi's air distance to
                // two decimals, for example 3.456 becomes (3.46 km).
                item.ButtonTitle = $"{_translationService.Translate("start", false)} ({item.AirDistance:F2} km)";
            }
        }

        /// <summary>
        /// Single-id path: a pin must exist for the id; then the cluster selection is built, the
        /// panel is shown, and the carousel is reset to its first item on the main thread.
        /// </summary>
        private void SelectPinOnMap(string Id)
        {
            try
            {
                SelectedPin = Pins?.FirstOrDefault(x => x.ID == Id);
                if (SelectedPin == null) return;

                GetSelectedPois(Id);
                ShowPoisDetails(Id);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Clearing ItemsSource before setting it forces the carousel to reload even
                    // when it gets an equal source, and ScrollTo(0) shows the tapped poi, which
                    // GetSelectedPois always puts first.
                    _pageModel.PoisDetails.CarouselViewPoisDetails.ItemsSource = null;
                    _pageModel.PoisDetails.CarouselViewPoisDetails.ItemsSource = SelectedPois;
                    _pageModel.PoisDetails.CarouselViewPoisDetails.ScrollTo(0);
                });
            }
            catch (Exception e)
            {
                // Only exceptions thrown before the queued carousel update are caught here; that
                // update runs later, outside this try.
                Console.WriteLine("Error: " + e.Message);
            }
        }

        /// <summary>
        /// List path: only the first id has to match a pin, and all ids then go to the selection
        /// and panel logic.
        /// </summary>
        private void SelectPinOnMap2(string Ids)
        {
            var words = Ids.Split(',');
            try
            {
                SelectedPin = Pins?.FirstOrDefault(x => x.ID == words[0]);
                if (SelectedPin == null) return;

                GetSelectedPois2(words);
                ShowPoisDetails2(words);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Same reload as the single-id path; here the first item is the first matching
                    // poi in response order, not necessarily the first id in the list.
                    _pageModel.PoisDetails.CarouselViewPoisDetails.ItemsSource = null;
                    _pageModel.PoisDetails.CarouselViewPoisDetails.ItemsSource = SelectedPois;
                    _pageModel.PoisDetails.CarouselViewPoisDetails.ScrollTo(0);
                });
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }

        /// <summary>
        /// Only queues the page model's show step, and only when the id exists in the response; the
        /// caller supplies the carousel content.
        /// </summary>
        public void ShowPoisDetails(string Id)
        {
            _selectedPoi = _poisResponse.Pois.FirstOrDefault(x => x.Id == Id);
            if (_selectedPoi == null) return;

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await _pageModel.SetVisiblePoisDetails();
            });
        }

        public void ShowPoisDetails2(string[] Ids)
        {
            _selectedPoi = _poisResponse.Pois.FirstOrDefault(x => x.Id == Ids.First());

            // A list of ten or more ids hides the panel and returns before showing it, although
            // the caller still refills the carousel afterwards.
            if (Ids.Length > 9)
            {
                _pageModel.PoisDetails.IsVisible = false;

                var _ = Map?.VisibleRegion?.Radius.Kilometers ?? Radius;
                return;
            }

            if (_selectedPoi == null) return;

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await _pageModel.SetVisiblePoisDetails();
            });
        }

        Command _poisButtonCommand;
        /// <summary>
        /// Created lazily on first access and cached, so every binding gets the same Command
        /// instance.
        /// </summary>
        public Command PoisButtonCommand => _poisButtonCommand ?? (_poisButtonCommand = new Command(async () => await ExecutePoisButtonCommand()));

        /// <summary>
        /// Opens directions to the poi the carousel currently shows; Position indexes SelectedPois,
        /// because the selection code sets the carousel's source to that collection.
        /// </summary>
        async Task ExecutePoisButtonCommand()
        {
            var mapLocationHandlerService = App.ServiceProvider.GetService<IMapLocationHandlerService>();
            var index = _pageModel.PoisDetails.CarouselViewPoisDetails.Position;
            var poi = SelectedPois[index];
            mapLocationHandlerService.ShowDirectionsInMap(poi.Latitude, poi.Longitude);

            await Task.CompletedTask;
        }

        Command _poisSwipeDownCommand;
        /// <summary>
        /// Created eagerly, so InitializeUi can clear and fill it without a null check.
        /// </summary>
        private ObservableRangeCollection<CustomPin> _pins = new ObservableRangeCollection<CustomPin>();
        private Microsoft.Maui.Controls.Maps.Map _map;
        private PoisMapView _poisMapView;
        /// <summary>
        /// Starts true, so the map view is visible before any assignment.
        /// </summary>
        private bool _isVisible = true;
        private ObservableRangeCollection<PointOfInterest> _selectedPois1;
        private bool _isVisibleIndicatorViewPoisDetails;

        public Command PoisSwipeDownCommand => _poisSwipeDownCommand ?? (_poisSwipeDownCommand = new Command(async () => await ExecutePoisSwipeDownCommand()));

        async Task ExecutePoisSwipeDownCommand()
        {
            // Slides the panel down by its own height over 350 ms, hides it, then moves it back to
            // offset zero, so the next time it is shown it appears in place rather than off
            // screen.
            await _pageModel.PoisDetails.TranslateTo(0, _pageModel.PoisDetails.Height, 350, Easing.Linear);

            _pageModel.PoisDetails.IsVisible = false;

            await _pageModel.PoisDetails.TranslateTo(0, 0, 350, Easing.Linear);
        }
    }
}
