/*
 * Holds one public, writable static string field containing a license token.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public static class Identifiers
    {
        public static string MrGesturesToken = "YOUR-MR-GESTURES-LICENSE-KEY";
    }
}
