/*
 * Exercises the points-of-interest screen through `AppSession`, with the host reporting a fixed
 * position near Munich. `OpenPois` signs in and opens the screen from the side menu.
 * `EnableLocation` taps the GPS icon and accepts the permission popup, after which the app loads
 * the POIs seeded in `app.Store`. The tests check the list order by distance, the map pins,
 * details, directions reported by the host, pull-to-refresh, and category filtering stored in
 * settings. A last test checks that without permission or with GPS off, only a prompt shows and
 * the list and map stay empty.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.PageModels.LocationPermissions;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.PageModels.TrailerCheck;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Pois;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GalroVex.Tests
{
    /// <summary>Points of interest near me: map, list, details, directions, filter.</summary>
    public class PoisTests
    {
        /// <summary>
        /// Fixed device position in degrees. Every air distance and the in-range set are measured
        /// from it.
        /// </summary>
        private static readonly Microsoft.Maui.Devices.Sensors.Location Munich = new(48.2, 11.6);

        [Fact]
        public async Task PoisNearMe_MapAndListByAirDistance_DetailsDirectionsAndRefresh()
        {
            await using var app = await AppSession.Start(o => o.Location = Munich);
            var pois = await OpenPois(app);
            await EnableLocation(app, pois);

            // The eight seeded POIs around Munich (Suben and Vienna are out of range), nearest first.
            var list = pois.PoisListViewModel;
            // No timeout is passed here, so `WaitFor` uses its own default.
            Assert.True(await app.Host.WaitFor(() => list.ListItems.Count == 8));
            var cells = list.ListItems.Cast<PoisCellViewModel>().ToList();
            Assert.Equal("TRUCK PARKING EXAMPLE FRÖTTMANING", cells[0].Name);
            Assert.Equal("DRIVERS INN EXAMPLE", cells[^1].Name);
            // Each `AirDistance` starts with a number followed by a space. The shown order must
            // equal its own ascending sort.
            Assert.Equal(cells.Select(c => double.Parse(c.AirDistance.Split(' ')[0])).Order(), cells.Select(c => double.Parse(c.AirDistance.Split(' ')[0])));
            Assert.Equal(8, pois.PoisMapViewModel.Pins.Count);

            await app.Run(pois.ListViewContainerCommand);
            await app.Run(list.ItemTappedCommand, cells[1]);
            // Tapping the second cell opens the details with just that POI selected on the map.
            // `Position` 0 is its index within that selection.
            Assert.True(await app.Host.WaitFor(() => pois.PoisDetails.IsVisible && pois.PoisMapViewModel.SelectedPois?.Count == 1, TimeSpan.FromSeconds(10)));
            Assert.Equal("Fuel Stop Example Nord", pois.PoisMapViewModel.SelectedPois[0].Name);
            Assert.Equal(0, pois.Position);
            await app.Run(pois.PoisMapViewModel.PoisButtonCommand);
            // Directions are not opened for real; the host records them with the POI's
            // coordinates.
            Assert.Contains("[maps] directions to 48.19,11.61", app.Host.Reports);

            // Added straight to the store, near the device position. The list only shows it after
            // a refresh.
            app.Store.Pois.Add(new PointOfInterest { Id = "P99", Name = "New Fuel Stop", Latitude = 48.201, Longitude = 11.601, Type = new("TANKSTELLE", "") });
            await app.Run(pois.ListViewContainerCommand);
            // The pattern escapes the parentheses of the screen dump's list line. Tapping that
            // line pulls to refresh.
            await DashboardTests.TapLine(app, @"list \(8 items, pull\)");
            Assert.True(await app.Host.WaitFor(() => list.ListItems.Count == 9 && !list.IsRefreshing));
            // Names appear upper-cased, and the new POI is now the nearest.
            Assert.Equal("NEW FUEL STOP", ((PoisCellViewModel)list.ListItems[0]).Name);

            // The phone's next position is pushed while no transport list is stored yet.
            await app.Host.RunOnDispatcher(() => app.Host.Services.GetRequiredService<GalroVex.Host.HostLocationService>().Push());
        }

        [Fact]
        public async Task PoisFilter_TogglesCategories_TheChoiceIsStoredAndTheListsFollow()
        {
            await using var app = await AppSession.Start(o => o.Location = Munich);
            var pois = await OpenPois(app);
            await EnableLocation(app, pois);
            Assert.True(await app.Host.WaitFor(() => pois.PoisListViewModel.ListItems.Count == 8));

            await app.Run(pois.ShowFilterCommand);
            var filter = await app.WaitFor<PoisFilterPageModel>();
            // One cell per POI category.
            Assert.True(await app.Host.WaitFor(() => filter.ListItems.Count == 10));
            foreach (var type in new[] { "TANKSTELLE", "SICHERHEITSPARKPLATZ" })
                await app.Run(filter.ListItems.OfType<PoisCategoryCellViewModel>().Single(c => c.Type == type).ItemCommand);

            var settings = app.Host.Services.GetRequiredService<ISettingsRepository>();
            // Settings are read on the dispatcher, like the app's own calls.
            var stored = await app.Host.RunOnDispatcher(() => settings.GetPoisCategories());
            Assert.False(stored["TANKSTELLE"] || stored["SICHERHEITSPARKPLATZ"]);
            Assert.True(stored["PARKPLATZ"] && stored["HOTEL"]);

            // Back on the map: fuel stations and the secure parking are gone, plain parking stays.
            await app.Host.Back();
            await app.WaitFor<PoisContainerPageModel>();
            // The filter applies to the list and the map alike, leaving six of the eight POIs.
            Assert.True(await app.Host.WaitFor(() => pois.PoisListViewModel.ListItems.Count == 6 && pois.PoisMapViewModel.Pins.Count == 6));
            var names = pois.PoisListViewModel.ListItems.Cast<PoisCellViewModel>().Select(c => c.Name).ToList();
            Assert.Contains("TRUCK PARKING EXAMPLE FRÖTTMANING", names);
            Assert.DoesNotContain("FUEL STOP EXAMPLE NORD", names);
            Assert.DoesNotContain("SECURE PARKING EXAMPLE ECHING", names);
        }

        [Fact]
        public async Task WithoutLocationPermissionOrPosition_OnlyTheEnableLocationPromptShows()
        {
            // Permission denied, so the GPS icon leads to the permission popup and then the
            // enable-GPS popup.
            await using var app = await AppSession.Start(o => { o.Location = Munich; o.PermissionsGranted = false; });
            var pois = await OpenPois(app);
            await app.Run(pois.IconTappedCommand);
            await app.Run((await app.WaitFor<LocationPermissionPopUpPageModel>()).OkCommand);
            await app.Run((await app.WaitFor<FleetEnableGpsPopUpPageModel>()).OkCommand);
            // Accepting the enable-GPS popup only opens the system location settings, which the
            // host reports.
            Assert.Contains("[settings] location settings opened", app.Host.Reports);
            await AssertPrompt(app, pois);

            // Permission granted now, but the phone's location is switched off.
            await app.Launch(o => { o.Location = Munich; o.GpsEnabled = false; });
            // The relaunched app is not signed in again.
            pois = await OpenPois(app, signIn: false);
            await app.Run(pois.IconTappedCommand);
            await app.WaitFor<FleetEnableGpsPopUpPageModel>();
            await AssertPrompt(app, pois);
        }

        private static async Task AssertPrompt(AppSession app, PoisContainerPageModel pois)
        {
            // The prompt state: switch shown off and an info text set.
            Assert.True(await app.Host.WaitFor(() => pois.GpsSwitchStateOff && !string.IsNullOrEmpty(pois.InfoText)));
            Assert.Empty(pois.PoisListViewModel.ListItems);
            Assert.Empty(pois.PoisMapViewModel.Pins);
            // No map or directions request may be reported while location is unavailable.
            Assert.DoesNotContain(app.Host.Reports, r => r.StartsWith("[maps]"));
        }

        /// <summary>Opens "Useful POIs" from the side menu, as a user does.</summary>
        private static async Task<PoisContainerPageModel> OpenPois(AppSession app, bool signIn = true)
        {
            if (signIn) await app.Login();
            await app.WaitFor<DashboardPageModel>();
            await DashboardTests.TapLine(app, "menu");
            // The trailing newline makes the pattern match only the whole menu line.
            await DashboardTests.TapLine(app, "item: Useful POIs\n");
            var pois = await app.WaitFor<PoisContainerPageModel>();
            // The screen counts as ready once its grid is visible and the info text is set.
            Assert.True(await app.Host.WaitFor(() => pois.GridContent?.IsVisible == true && pois.InfoText != null));
            return pois;
        }

        /// <summary>The GPS switch, then "allow" on the location disclosure: permission and position come from the host.</summary>
        private static async Task EnableLocation(AppSession app, PoisContainerPageModel pois)
        {
            await app.Run(pois.IconTappedCommand);
            await app.Run((await app.WaitFor<LocationPermissionPopUpPageModel>()).OkCommand);
            await app.WaitFor<PoisContainerPageModel>();
            // Permission and position come from the host, so the switch turns on without any
            // further popup.
            Assert.True(await app.Host.WaitFor(() => pois.GpsSwitchStateOn, TimeSpan.FromSeconds(10)));
        }
    }
}
