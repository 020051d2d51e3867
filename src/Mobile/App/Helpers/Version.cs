/*
 * Holds the app version and store constants, and builds the release line shown to users.
 */
using System;
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.Helpers
{
    public static class Version
    {
        public const string Number = "3.1.6";
        public const string AndroidLink = "https://play.google.com/store/apps/details?id=com.example.galrovex";
        public const string IOsLink = "https://itunes.apple.com/at/app/galrovex/id000000000?mt=8";

        public static string GetRelaseText(CultureInfo cultureInfo)
        {
            // The build's release date is parsed invariantly and reformatted with the culture's
            // default date-and-time pattern. It is then cut at the first space to keep only the
            // date, so that pattern must contain a space.
            var datePart =
                DateTime.Parse(AppBuildInfo.ReleaseDate, CultureInfo.InvariantCulture)
                    .ToString((IFormatProvider) CultureInfo.CreateSpecificCulture(cultureInfo.Name));

            datePart = datePart.Substring(0, datePart.IndexOf(" ", StringComparison.Ordinal));
            
            var platform = DeviceInfo.Platform == DevicePlatform.iOS ? "iOS" : "Android";

            return $"{platform} App-Version {Version.Number} \nRelease {datePart}";
        }
    }
}
