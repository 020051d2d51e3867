/*
 * Tells whether a page is a TemplatedPopupBasePage or derives from it, using a type test.
 */
using GalroVex.Mobile.App.Pages;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Helpers
{
    public static class PageExtensions
    {
        public static bool IsPopupPage(this Page page)
        {
            return page is TemplatedPopupBasePage;
        }
    }

}
