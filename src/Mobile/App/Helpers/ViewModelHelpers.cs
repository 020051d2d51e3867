/*
 * Converts map pins to locations and provides a seeded random number source.
 */
using System;
using Akavache;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.PageModels.Transports;
using NodaTime;
using NodaTime.Extensions;

namespace GalroVex.Mobile.App.Helpers
{
    public static class ViewModelHelpers
    {
        private static double Random(double min, double max)
        {
            // Scales NextDouble from [0, 1) into [min, max). For example, min 2, max 4 and a draw
            // of 0.25 give 2.5.
            return _random.NextDouble() * (max - min) + min;
        }
        
        public static ObservableRangeCollection<Models.PoisLocation> ToLocation(this ObservableRangeCollection<Models.CustomPin> pins)
        {
            var locations = new ObservableRangeCollection<Models.PoisLocation>();
            foreach (var pin in pins)
            {
                // Keeps each pin's ID and Image and copies its coordinates into a new Location.
                locations.Add(new Models.PoisLocation(pin.ID, pin.Image, new Microsoft.Maui.Devices.Sensors.Location(pin.Location.Latitude, pin.Location.Longitude)));
            }

            return locations;
        }
        
        /// <summary>
        /// The fixed seed gives the same sequence on every run.
        /// </summary>
        public static Random _random = new Random(1986);
    }
}
