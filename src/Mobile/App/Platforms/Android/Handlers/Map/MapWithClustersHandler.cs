/*
 * Displays a MAUI map on Android through Google Maps, grouping PoisLocation pins into clusters and
 * swapping marker icons to show a selection. Once the native map is ready, the handler builds a
 * ClusterManager and renderer, loads pins from the map's ItemsSource and follows that collection's
 * changes; the virtual view must already be set, because the ready callback reads it. Selection
 * goes through SelectMarker, which restores the previous marker's normal icon, shows the active
 * icon and sends a SelectPinOnMapItem message. A TapOnPinItem message selects a marker by title
 * from outside. Map clicks and camera moves send RemoveBottomItem messages.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Maps.Utils.Clustering;
using Android.Gms.Maps.Utils.UI;
using Android.Graphics;
using Android.Widget;
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.Droid.Handlers.Map;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Maps;
using Microsoft.Maui.Maps.Handlers;
using MapView = Android.Gms.Maps.MapView;


namespace GalroVex.Mobile.App.Platforms.Android.Handlers.Map
{
    /// <summary>
    /// The map handler.
    /// </summary>
    public class MapWithClustersHandler : MapHandler
    {
        #region Private Properties
        /// <summary>
        /// Set in SetVirtualView and read in the map-ready callback to reach ItemsSource.
        /// </summary>
        private Microsoft.Maui.Controls.Maps.Map _virtualMap;
        /// <summary>
        /// These three stay null until the GetMapAsync callback runs; the collection handler is
        /// subscribed only inside that callback, so the pin methods never run before they exist.
        /// </summary>
        private GoogleMap _platformMap;
        private ClusterManager _clusterManager;
        private ClusterRenderer _clusterRenderer;

        #endregion
        #region Public Properties

        /// <summary>
        /// Static, so one selection is shared by every handler instance; Deselect reads it to
        /// restore the old icon, and it keeps its value after deselection.
        /// </summary>
        public static Marker SelectedMarker;

        #endregion


        public override void SetVirtualView(IView view)
        {
            base.SetVirtualView(view);
            // A view that is not a Controls Map throws InvalidCastException here.
            _virtualMap = (Microsoft.Maui.Controls.Maps.Map)view;
        }
        protected override MapView CreatePlatformView()
        {

            return base.CreatePlatformView();
        }

        protected override void ConnectHandler(MapView platformView)
        {
            base.ConnectHandler(platformView);

            // GetMapAsync hands over the GoogleMap later through this callback, so all native
            // setup happens inside it rather than directly in ConnectHandler.
            platformView.GetMapAsync(new OnMapReadyCallback(map =>
            {
                 _platformMap = map;
                _platformMap.UiSettings.ZoomControlsEnabled = false;
                _platformMap.CameraChange += OnMapCameraChange;
                _platformMap.MapClick += OnMapClick;

                _clusterManager = new ClusterManager(Microsoft.Maui.ApplicationModel.Platform.AppContext, _platformMap);
                _clusterRenderer = new ClusterRenderer(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, _platformMap, _clusterManager);

                // The renderer is assigned before any items are added, so clusters and pins are
                // drawn with this renderer from the first Cluster() call.
                _clusterManager.Renderer = _clusterRenderer;
                _clusterManager.SetOnClusterClickListener(new OnClusterClickListener());
                _clusterManager.SetOnClusterItemClickListener(new OnClusterItemClickListener());

                // The ClusterManager is the camera-idle listener, so clusters are recomputed each
                // time the camera stops moving.
                _platformMap.SetOnCameraIdleListener(_clusterManager);

                // Only an ObservableCollection<PoisLocation> is loaded and observed; with any
                // other ItemsSource type no pins are added. The initial pins come from a copy made
                // before subscribing.
                if (_virtualMap.ItemsSource is ObservableCollection<PoisLocation> collection)
                {
                    AddPins(collection.ToList());
                    collection.CollectionChanged += OnCollectionChanged;
                }
            }));

            // The registration runs before the map is ready, so a message that arrives earlier
            // finds _clusterManager null and is ignored.
            WeakReferenceMessenger.Default.Register<TapOnPinItem>(this, (r, m) =>
            {
                // The first loop selects a pin whose title matches exactly. The second loop then
                // looks for a cluster whose comma-joined title contains the text as a substring.
                // Both loops run, so when a cluster also matches it ends up selected, because
                // SelectMarker deselects the pin first.
                if (_clusterManager == null)
                {
                    return;
                }
                var title = m.Value;
                foreach (var marker in _clusterManager.MarkerCollection.Markers)
                {
                    if (marker.Title.Equals(title))
                    {
                        SelectMarker(marker);
                        break;
                    }
                }

                foreach (var marker in _clusterManager.ClusterMarkerCollection.Markers)
                {
                    if (marker.Title.Contains(title))
                    {
                        SelectMarker(marker);
                        break;
                    }
                }

            });

        }


        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset and Remove both rebuild everything from the full sender collection, while Add
            // appends only the new items; Replace and Move are not handled and do not reach the
            // map.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                var sources = sender as IEnumerable;
                Clear();
                AddPins(sources);
            }
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                AddPins(e.NewItems);
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var sources = sender as IEnumerable;
                Clear();
                AddPins(sources);
            }
        }
        private void Clear()
        {
            _clusterManager.ClearItems();
        }
        private void OnMapCameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
        {
            // Raised on every camera movement, so panning or zooming dismisses the bottom item.
            WeakReferenceMessenger.Default.Send(new RemoveBottomItem("RemoveBottom"));
        }
        private void OnMapClick(object sender, GoogleMap.MapClickEventArgs e)
        {
            Deselect();
        }
        private void SelectMarker(Marker marker)
        {
            // Deselect must run before SelectedMarker is overwritten, because it uses the old
            // value to restore that marker's normal icon.
            Deselect();
            SelectedMarker = marker;
            Select(marker);
            WeakReferenceMessenger.Default.Send(new SelectPinOnMapItem(marker.Title));
        }
        private void Select(Marker marker)
        {
            if (MapHelpers.IsCluster(marker))
            {
                // Cluster titles are comma-separated member titles, so the number of parts is the
                // member count: a title "A,B,C" gives "+ 3".
                string number = "+ " + marker.Title.Split(',').ToArray().Length;
                Bitmap bitmap = FilenameToClusteredBitmap("poi_marker_cluster_active", true, number);
                BitmapDescriptor descriptor = BitmapDescriptorFactory.FromBitmap(bitmap);
                marker.SetIcon(descriptor);
            }
            if (MapHelpers.IsPin(marker))
            {
                // The pin's icon name is looked up in App.PoisLocations by exact title and mapped
                // to its "_active" drawable. "poi_marker_parkplatz_security" shares the plain
                // parking active icon, and any other name falls back to the undefined active icon.
                PoisLocation location = App.PoisLocations.FirstOrDefault(x => x.Title.Equals(marker.Title));
                int imageResID = location.Icon switch
                {
                    "poi_marker_tankstelle" => FilenameToPinBitmap("poi_marker_tankstelle_active"),
                    "poi_marker_checkpoint" => FilenameToPinBitmap("poi_marker_checkpoint_active"),
                    "poi_marker_parkplatz" => FilenameToPinBitmap("poi_marker_parkplatz_active"),
                    "poi_marker_werkstatt" => FilenameToPinBitmap("poi_marker_werkstatt_active"),
                    "poi_marker_depot" => FilenameToPinBitmap("poi_marker_depot_active"),
                    "poi_marker_hotel" => FilenameToPinBitmap("poi_marker_hotel_active"),
                    "poi_marker_parkplatz_security" => FilenameToPinBitmap("poi_marker_parkplatz_active"),
                    "poi_marker_reifenwerkstatt" => FilenameToPinBitmap("poi_marker_reifenwerkstatt_active"),
                    "poi_marker_waschmoeglichkeit" => FilenameToPinBitmap("poi_marker_waschmoeglichkeit_active"),
                    _ => FilenameToPinBitmap("poi_marker_undefined_active"),
                };
                BitmapDescriptor descriptor = BitmapDescriptorFactory.FromResource(imageResID);
                marker.SetIcon(descriptor);
            }
        }
        private void Deselect()
        {
            // Sent even when nothing is selected, so every map click and every selection clears
            // the bottom item first.
            WeakReferenceMessenger.Default.Send(new RemoveBottomItem("RemoveBottom"));

            if (SelectedMarker != null)
            {
                if (MapHelpers.IsCluster(SelectedMarker))
                {
                    // Any exception while rebuilding the icon is swallowed, and the marker keeps
                    // whatever icon it had.
                    try
                    {
                        string number = "+ " + SelectedMarker.Title.Split(',').ToArray().Length;
                        Bitmap bitmap = FilenameToClusteredBitmap("poi_marker_cluster", true, number);
                        BitmapDescriptor descriptor = BitmapDescriptorFactory.FromBitmap(bitmap);
                        SelectedMarker.SetIcon(descriptor);
                    }
                    catch (Exception)
                    {

                    }
                }
                if (MapHelpers.IsPin(SelectedMarker))
                {
                    try
                    {
                        PoisLocation poisLocation = App.PoisLocations.FirstOrDefault(x => x.Title.Equals(SelectedMarker.Title));
                        // The stored icon name is used directly as the drawable name, which makes
                        // it the inactive counterpart of the mapping in Select.
                        int imageResID = FilenameToPinBitmap(poisLocation.Icon);
                        BitmapDescriptor descriptor = BitmapDescriptorFactory.FromResource(imageResID);
                        SelectedMarker.SetIcon(descriptor);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        private void AddPins(IEnumerable list)
        {
            // Items that are not PoisLocation are skipped; Cluster() runs once after the loop, so
            // the display is recomputed once per batch.
            foreach (var item in list)
            {
                if (item is PoisLocation pin)
                {
                    ClusterItem clusterItem = new ClusterItem(pin);
                    _clusterManager.AddItem(clusterItem);
                }
            }
            _clusterManager.Cluster();
        }
        private Bitmap FilenameToClusteredBitmap(string name, bool addnumber = false, string number = "")
        {
            // The layout is inflated without a parent and its image is set by drawable name.
            // IconGenerator then renders it to a Bitmap with no background, so only the layout's
            // own drawing shows.
            var view = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.LayoutInflater.Inflate(resource: Resource.Layout.LayoutCustomBitmap, root: null);
            ImageView imageView = view.FindViewById<ImageView>(Resource.Id.imageViewDrawableIcon);
            TextView textView = view.FindViewById<TextView>(Resource.Id.textViewNumberOfCluster);

            var imageResID = Microsoft.Maui.ApplicationModel.Platform.AppContext.Resources.GetIdentifier(name, "drawable", defPackage: Microsoft.Maui.ApplicationModel.Platform.AppContext.PackageName);
            imageView.SetImageResource(imageResID);

            IconGenerator generator = new IconGenerator(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity);
            generator.SetContentView(view);
            generator.SetBackground(null);
            // Only the inactive cluster drawable gets the first text color; every other name,
            // including the active cluster, gets the second.
            if (name.Equals("poi_marker_cluster"))
            {
                textView.SetTextColor(Microsoft.Maui.Graphics.Color.FromRgb(128, 151, 164).ToAndroid());
            }
            else
            {
                textView.SetTextColor(Microsoft.Maui.Graphics.Color.FromRgb(0, 82, 158).ToAndroid());    
            }
            Bitmap bmp = null;
            // With addnumber set, the number string is handed to MakeIcon rather than written to
            // textView here.
            if (addnumber)
            {
                bmp = generator.MakeIcon(number);
            }
            else
            {
                bmp = generator.MakeIcon();
            }

            return bmp;
        }
        private int FilenameToPinBitmap(string name)
        {
            // This returns a drawable resource id, not a bitmap; Android's GetIdentifier yields 0
            // when no drawable in the package has that name.
            var imageResID = Microsoft.Maui.ApplicationModel.Platform.AppContext.Resources.GetIdentifier(
                    name,
                    "drawable",
                    defPackage: Microsoft.Maui.ApplicationModel.Platform.AppContext.PackageName);
            return imageResID;
        }
    }
}
