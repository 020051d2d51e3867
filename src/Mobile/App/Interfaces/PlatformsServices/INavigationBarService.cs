namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;

public interface INavigationBarService
{
    /// <summary>
    /// Async, since changing the colour may need to run on the UI thread.
    /// </summary>
    Task SetNavigationBarColor(Color color);
}
