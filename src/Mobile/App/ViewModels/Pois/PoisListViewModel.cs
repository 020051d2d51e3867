/*
 * Builds the list side of a points-of-interest screen. InitialiseData stores a response and the
 * app location, then turns each point into a cell view model, orders the cells by straight-line
 * distance and pushes them into ListItems in one range replace. Tapping a cell switches the owning
 * page model from list to map, zooms the map to the matching pin and then sends that pin's id as a
 * message. Refresh hands reloading to the page model while IsRefreshing is raised.
 */
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Pois;
using Microsoft.Maui.Maps;

namespace GalroVex.Mobile.App.ViewModels.Pois;

/// <summary>
/// Pois view model.
/// </summary>
public class PoisListViewModel : BaseViewModel
{
    /// <summary>
    /// Owning page model, used to report errors, reload data and switch between the list and map
    /// views.
    /// </summary>
    private readonly PoisContainerPageModel _pageModel;

    #region PageDataCache
    /// <summary>
    /// Last response passed to InitialiseData; ShowPoisListView reads its Pois array and sorts that
    /// array in place.
    /// </summary>
    private PoisResponse _poisResponse
    {
        get => cachedPoisResponse;
        set
        {
            if (Equals(cachedPoisResponse, value))
            {
                return;
            }

            cachedPoisResponse = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Location that distances are measured from; it must be set before the list is built.
    /// </summary>
    private Location _appLocation
    {
        get => cachedAppLocation;
        set
        {
            if (cachedAppLocation == value)
            {
                return;
            }

            cachedAppLocation = value;
            OnPropertyChanged();
        }
    }

    private PoisResponse cachedPoisResponse;
    private Location cachedAppLocation;
    #endregion

    #region Commands

    /// <summary>
    /// Gets or sets the item tapped command.
    /// </summary>
    public Command<PoisCellViewModel> ItemTappedCommand
    {
        get => itemTappedCommand;
        set
        {
            if (Equals(itemTappedCommand, value))
            {
                return;
            }

            itemTappedCommand = value;
            OnPropertyChanged();
        }
    }

    private Command<PoisCellViewModel> itemTappedCommand;

    #endregion

    #region Observable objects

    /// <summary>
    /// Gets or sets the list items.
    /// </summary>
    public ObservableRangeCollection<ICellViewModel> ListItems
    {
        get => listItems;
        set
        {
            if (Equals(listItems, value))
            {
                return;
            }

            listItems = value;
            OnPropertyChanged();
        }
    }

    private ObservableRangeCollection<ICellViewModel> listItems = new ObservableRangeCollection<ICellViewModel>();

    /// <summary>
    /// Gets or sets a value indicating whether <see cref="PoisListViewModel"/> is visible.
    /// </summary>
    public bool IsVisible
    {
        get => isVisible;
        set
        {
            if (isVisible == value)
            {
                return;
            }

            isVisible = value;
            OnPropertyChanged();
        }
    }

    private bool isVisible;

    /// <summary>
    /// Gets or sets a value indicating whether the list view is refreshing.
    /// </summary>
    public bool IsRefreshing
    {
        get => isRefreshing;
        set
        {
            if (isRefreshing == value)
            {
                return;
            }

            isRefreshing = value;
            OnPropertyChanged();
        }
    }

    private bool isRefreshing;
    #endregion

    #region Constructors

    /// <summary>
    /// Pois list view model.
    /// </summary>
    /// <param name="pageModel"></param>
    public PoisListViewModel(PoisContainerPageModel pageModel)
    {
        _pageModel = pageModel;
        // SelectPinOnMap is async void, so this handler starts it and returns once it reaches its
        // first await.
        ItemTappedCommand = new Command<PoisCellViewModel>(x =>
        {
            SelectPinOnMap(x);
        });
    }

    #endregion

    #region Data

    /// <summary>
    /// Initialise the Pois Data
    /// </summary>
    /// <returns>The task.</returns>
    /// <param name="poisResponse">Pois response.</param>
    public async Task InitialiseData(PoisResponse poisResponse, Location appLocation)
    {
        // Both values are stored before InitializeUi because the list build reads them back from
        // these properties.
        _poisResponse = poisResponse;
        _appLocation = appLocation;
        await InitializeUi();
    }

    #endregion

    #region UI

    /// <summary>
    /// Initialises the ui.
    /// </summary>
    private async Task InitializeUi() => await ShowPoisListView();

    /// <summary>
    /// Shows the pois ListView.
    /// </summary>
    private async Task ShowPoisListView()
    {
        try
        {
            //Order list by distance from our current coordinates
            PointOfInterest[] list = _poisResponse.Pois;
            //Clear List  
            ListItems.Clear();
            // Cells are collected here first so that ListItems receives them in a single
            // ReplaceRange rather than one change per item.
            List<ICellViewModel> vmList = new List<ICellViewModel>();
            foreach (PointOfInterest point in list)
            {
                Location place = new Location { Latitude = point.Latitude, Longitude = point.Longitude };
                // The distance is written onto the point itself, so the response objects carry it
                // after this call.
                point.AirDistance = Constants.GetAirDistance(_appLocation, place);
            }
            // Sorts the response's own array in place, nearest first: distances 2.5, 0.8 and 1.3
            // become 0.8, 1.3, 2.5.
            Array.Sort(list, delegate (PointOfInterest poi1, PointOfInterest poi2)
            {
                return poi1.AirDistance.CompareTo(poi2.AirDistance);
            });
            foreach (PointOfInterest item in list)
            {
                // The distance is shown with two decimals, so 1.2345 becomes "1.23 km". Trim
                // removes only outer spaces: an empty zip code gives "DE  Berlin" with a double
                // space, while an empty country and city leave only the zip code.
                var cell = new PoisCellViewModel
                {
                    Id = item.Id,
                    Name = item.Name.ToUpper(),
                    Address = item.Address,
                    AirDistance = $"{item.AirDistance:F2} km",
                    AddressDetails = $"{item.Country} {item.ZipCode} {item.City}".Trim(),
                    Type = item.Type.Key,
                };
                // Maps the type key to an icon resource name by exact, case-sensitive match.
                switch (item.Type.Key)
                {
                    case "TANKSTELLE": cell.Icon = "poi_tankstelle"; break;
                    case "PARKPLATZ": cell.Icon = "poi_parkplatz"; break;
                    case "WERKSTATT": cell.Icon = "poi_werkstatt"; break;
                    case "REIFENWERKSTATT": cell.Icon = "poi_reifenwerkstatt"; break;
                    case "WASCHMOEGLICHKEIT": cell.Icon = "poi_waschmoeglichkeit"; break;
                    case "DEPOT": cell.Icon = "poi_depot"; break;
                    case "CHECKPOINT": cell.Icon = "poi_checkpoint"; break;
                    case "HOTEL": cell.Icon = "poi_hotel"; break;
                    // Any key not listed, including one with different casing, gets the undefined
                    // icon.
                    default: cell.Icon = "poi_undefined"; break;
                }
                vmList.Add(cell);
            }
            ListItems.ReplaceRange(vmList);
        }
        catch (Exception ex)
        {
            // A failure during the build, such as a null Pois array, name or type, is handed to
            // the page model, and by then ListItems may already have been cleared.
            await _pageModel.HandleException(ex, true);
        }
    }

    /// <summary>
    /// Selects The Pin in the maps
    /// </summary>
    private async void SelectPinOnMap(PoisCellViewModel item)
    {
        try
        {
            // Matches the cell's Id against each location's Title; when nothing matches, the
            // result is null.
            PoisLocation selectedPoisLocation = App.PoisLocations.FirstOrDefault(x => x.Title.Equals(item.Id));
            // Sets the page model's Position to 0 and shows the map in place of the list before
            // moving it.
            _pageModel.Position = 0;
            _pageModel.PoisListViewModel.IsVisible = false;
            _pageModel.PoisMapViewModel.IsVisible = true;
            // The map move is queued on the main thread, and this method does not wait for it to
            // run.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Centres the map on the matched pin with a 0.02 km (20 m) radius.
                _pageModel.PoisMapViewModel.Map.MoveToRegion(
                        MapSpan.FromCenterAndRadius(new Location(selectedPoisLocation.Position.Latitude, selectedPoisLocation.Position.Longitude),
                            Distance.FromKilometers(0.02)));
            });
            // The pin message and the analytics event go out only after this 2000 ms pause, which
            // follows the queued map move.
            await Task.Delay(2000);
            WeakReferenceMessenger.Default.Send(new TapOnPinItem(item.Id));
            Analytics.LogFirebaseEventWGSPoisDetails(item.Type, item.Name);
        }
        catch (Exception ex)
        {
            // Errors here are only written to the console, and the command's caller is not told.
            System.Console.WriteLine("Error: "  + ex.Message);
        }
    }
    #endregion

    #region RELOAD DATA

    // commands
    Command _refreshCommand;

    // properties
    /// <summary>
    /// Gets the refresh command.
    /// </summary>
    /// <value>The refresh command.</value>
    public Command RefreshCommand => _refreshCommand ??= new Command(ExecuteRefreshCommand);

    /// <summary>
    /// Runs as async void from the command, so callers cannot await the reload.
    /// </summary>
    private async void ExecuteRefreshCommand()
    {
        // IsRefreshing stays true while the page model reloads and is cleared once that reload
        // completes.
        IsRefreshing = true;
        await _pageModel.LoadData(true);
        IsRefreshing = false;
    }
    #endregion
}
