/*
 * Named map location with a fixed Position, setting the Title and Icon it inherits from
 * BaseViewModel.
 */
using Microsoft.Maui.Devices.Sensors;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Models
{
    public class PoisLocation : BaseViewModel
    {
        public Location Position { get; }

        public PoisLocation(string title, string icon, Location position)
        {
            Title = title;
            Icon = icon;
            Position = position;
        }
    }
}
