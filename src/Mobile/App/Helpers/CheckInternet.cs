/*
 * Throws NoInternetException unless MAUI Connectivity reports full Internet access, so
 * constrained, local-only, no or unknown access all throw.
 */
using Microsoft.Maui.Networking;

namespace GalroVex.Mobile.App.Helpers
{
    public static class CheckInternet
    {
        public static void EnsureInternetConnected()
        {
            var accessType = Connectivity.NetworkAccess;

            if (accessType != NetworkAccess.Internet)
                throw new NoInternetException();
        }
    }
}
