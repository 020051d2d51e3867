/*
 * Sets the platform navigation bar to a MAUI Graphics Color, asynchronously.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

using Microsoft.Maui.Graphics;

public interface INavigationBarService
{
    Task SetNavigationBarColor(Color color);
}
