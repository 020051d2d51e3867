/*
 * Sets iOS-only platform options on pages: honouring the safe area and hiding the navigation bar
 * separator.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using IosPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;
using IosNavigationPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.NavigationPage;

namespace GalroVex.Mobile.App.Helpers;

public static class SafeArea
{
    /// <summary>
    /// Extension method that only ever turns the option on; nothing here switches it back off.
    /// </summary>
    public static void SetUseSafeArea(this Page page)
    {
        IosPage.SetUseSafeArea(page.On<iOS>(), true);
    }

    /// <summary>
    /// Unlike SetUseSafeArea, this is not an extension method, so callers pass the navigation page
    /// explicitly.
    /// </summary>
    public static void SetHideNavigationBarSeparator(NavigationPage navigationPage)
    {
        IosNavigationPage.SetHideNavigationBarSeparator(navigationPage.On<iOS>(), true);
    }
}
