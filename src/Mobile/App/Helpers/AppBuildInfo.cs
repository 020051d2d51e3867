/*
 * Holds a release-date label as a settable static string field.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public static class AppBuildInfo
    {
        public static string ReleaseDate = "Tue 01/21/2025";
    }
}
