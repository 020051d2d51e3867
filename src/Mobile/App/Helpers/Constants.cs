/*
 * Central store for app-wide values: the API base address with relative endpoint paths,
 * credentials, timing numbers, enums for photo source, status colour and report type, and an HTML
 * template for embedding a video. It also holds small helpers: a great-circle distance in
 * kilometres, a file share call, platform and version checks, a per-platform license key and a
 * split of a user's rights. Fields marked const are fixed at compile time, while the static
 * non-const fields can be reassigned at runtime. Static field initializers run in the order they
 * are written, which matters for the video template.
 */
using GalroVex.Mobile.App.PageModels.ContactPerson;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.PageModels.Videos;
using GalroVex.Shared.Models.Authentication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// Static rather than const, so it can be replaced at runtime. It ends with a slash and the
        /// relative paths below start without one.
        /// </summary>
        public static string BaseUrl = "https://mobileapp.carrier-portal.example/api/";
        public const string AuthUser = "App_Api";
        public const string AuthPassword = "<AUTH_PASSWORD>";
        public const string TruckerBonusShopLoginBaseUrl = "https://truckerbonus.bonus-shop.example/Login/TruckerBonusShopLogin";
        public const string RegisterTruckerBonusShopBaseUrl = "https://register.truckerbonus.bonus-shop.example/user/autoconnect";
        public const string LtAppNowUrl = "https://loads-now.carrier-portal.example?utm_source=LT_app&utm_medium=LTN_link";


        public const string DocumentsUploadUrl = @"Loads/PostFreightDocuments";
        public const string DocumentsUploadGuestUrl = @"Loads/PostGuestFreightDocuments";
        public const string TrailerCheckUploadUrl = @"TrailerCheck/PostTrailerCheckData";
        public const string TrailerCheckUploadGuestUrl = @"TrailerCheck/PostGuestTrailerCheckData";
        public const string OptionalDocumentsUploadUrl = @"TrailerCheck/EmailOptionalDocuments";
        public const string TrailerCheckCargoDamageUploadUrl = @"TrailerCheckCargoDamage/PostTrailerCheckData";
        public const string TrailerCheckCargoDamageUploadGuestUrl = @"TrailerCheckCargoDamage/PostGuestTrailerCheckData";
        public const string GpmDocumentsUploadUrl = @"Gpm/PostGpmDocument";

        /// <summary>
        /// Unlike the const upload paths above, these five are mutable static fields.
        /// </summary>
        public static String TransportsTrailerCheckUploadUrl = @"Transports/UploadTrailercheck";
        public static String TransportsFreightDocumentsUploadUrl = @"Transports/SendFrachtdokumente";
        public static String TransportsLasiUploadUrl = @"Transports/SendLasiMeldung";
        public static String TransportsWaschUploadUrl = @"Transports/SendWaschMeldung";
        public static String TransportsOptionalUploadUrl = @"Transports/SendOptionaleDokumenteMeldung";

        public static string LoadingIndicatorText = "Loading...";
        public static int DocumentUploadDelay = 2000;
        public static string InternationalCountryIsoCode = "XX";
        public static string YouTubeWatchUrl = @"https://www.youtube.com/watch?v=";
        /// <summary>
        /// Holds the literal text "_videoId", which is placed into the embed URL of
        /// YouTubeVideoSourceHtml where a video id belongs. It is declared above that template on
        /// purpose: static initializers run top to bottom, and if this field came later the
        /// interpolation would read null and insert nothing.
        /// </summary>
        private static readonly string _videoId = "_videoId";

        public const int TelematicsDistance = 3000;
        public const int TelematicsAccuracy = 2000;
        public const int TelematicsTime = 960;

        /// <summary>
        /// Where a photo comes from: the camera or the gallery.
        /// </summary>
        public enum PhotoAction
        {
            Camera,
            Gallery
        }

        public const string LoadDetailsTermsUsername = "<TERMS_USERNAME>";
        public const string LoadDetailsTermsPassword = "<TERMS_PASSWORD>";

        /// <summary>
        /// None is listed first, so it is the enum's default value (0).
        /// </summary>
        public enum StatusColor
        {
            None,
            Red,
            Green,
            Blue
        }

        public enum ReportType
        {
            TrailerCheck,
            TrailerCheckOk,
            TrailerCheckDamage,
            Lasi,
            Wasch,
            OptionalDocuments,
            FreightDocuments
        }

        public const double InProgressDocStatusDuration = 30;
        public const double MaintenanceFinishedRecheckInterval = 1;

        public const string GoogleAnalyticsId = "<GOOGLE_ANALYTICS_ID>";
        public const string GoogleAnalyticsFakeId = "<GOOGLE_ANALYTICS_FAKE_ID>";

        public const double CountryListDuration = 24;

        /// <summary>
        /// Evaluated on every read, so the key always matches the platform the app is running on.
        /// </summary>
        public static string GeniusScanLicenseKey
        {
            get
            {
                return GetGeniusScanLicenseKey();
            }
        }

        public const string WebViewInitWidth = "<meta name='viewport' content='width=device-width, initial-scale=1'>";

        public const string TrailerCheckNotRequired = "TRAILERCHECK_NOT_REQUIRED";
        public const string LasiNotRequired = "LASI_NOT_REQUIRED";
        public const string ActivityAlreadyRewarded = "ACTIVITY_ALREADY_REWARDED";

        /// <summary>
        /// The balance is formatted with invariant-culture N0, which gives comma group separators
        /// and no decimals. The commas are then swapped for dots and the result is padded with a
        /// space on each side. For example, 1234567 becomes "1,234,567" and then " 1.234.567 ".
        /// </summary>
        public static string ZalviviaPointsBalance
        {
            get
            {
                return " " + string.Format(CultureInfo.InvariantCulture, "{0:N0}", App.ZalviviaPointsBalance).Replace(",", ".") + " ";
            }
        }

        public const string GalroVexAlbumDirectory = "GALROVEX";
        public const string GalroVexPhoto = "GALROVEX.jpg";

        public const string DataPrivacyNoticeLink = "https://secure.carrier-portal.example/{language}/public/termsofuse#5";

        /// <summary>
        /// A fixed 200 is returned on every get, whatever the device.
        /// </summary>
        public static double YouTubeWebViewHeight
        {
            get
            {
                return 200;
            }
        }

        /// <summary>
        /// Built once when the type is first initialised. The viewport meta tag from
        /// WebViewInitWidth goes into the head, and the iframe fills the whole web view, absolutely
        /// positioned at 100% width and height.
        /// </summary>
        public static String YouTubeVideoSourceHtml = $@"<html>
                    <head>
                        {WebViewInitWidth}
                    </head>
                    <body>
                        <iframe style='position:absolute;top:0;left:0;width:100%;height:100%;'
                            src='https://www.youtube.com/embed/{_videoId}?rel=0&fs=1&controls=1&modestbranding=1&disablekb=1&iv_load_policy=3&loop=1&playsinline=1'
                            frameborder='0'>
                        </iframe>
                    </body>
                </html>";

        public const string DriverHandbookBaseUrl = @"https://catalog.carrier-group.example/catalog/CARRIER_GROUP/language/index.aspx?catalog=Fahrer-Handbuch#page_1";

        public const string MilestoneStatusDarkBlue = "dark_blue";
        public const string MilestoneStatusLightBlue = "light_blue";
        public const string MilestoneStatusGray = "gray";
        public const string MilestoneStatusRed = "red";
        public const string MilestoneStatusGreen = "green";

        /// <summary>
        /// The standard HTTP status code for Proxy Authentication Required.
        /// </summary>
        public const int HttpStatusCodeProxyAuthenticationRequired = 407;
        public const string KCFErrorDomainCFNetwork = "kCFErrorDomainCFNetwork error 311";

        #region Utils
        /// <summary>
        /// Uses the spherical law of cosines. The central angle is found in radians, converted to
        /// degrees, and multiplied by 60 to give nautical miles (one arc minute each). Multiplying
        /// by 1.1515 gives statute miles, and by 1.609344 gives kilometres. Example: two points on
        /// the equator 1° of longitude apart give acos(cos 1°) = 1°, and 60 × 1.1515 × 1.609344 ≈
        /// 111.19 km.
        /// </summary>
        public static double GetAirDistance(Location appLocation, Location location)
        {
            // Despite its name, this is the longitude difference in degrees, not a distance.
            var distance = appLocation.Longitude - location.Longitude;
            return (RadianToDegree(Math.Acos(Math.Sin(ConvertDegreesToRadians(appLocation.Latitude)) *
                                             Math.Sin(ConvertDegreesToRadians(location.Latitude)) +
                                             Math.Cos(ConvertDegreesToRadians(appLocation.Latitude)) *
                                             Math.Cos(ConvertDegreesToRadians(location.Latitude)) *
                                             Math.Cos(ConvertDegreesToRadians(distance))))) * 60 * 1.1515 * 1.609344;
        }

        private static double ConvertDegreesToRadians(double degrees)
        {
            return (Math.PI / 180) * degrees;
        }

        private static double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        /// <summary>
        /// Opens the platform share sheet for the file at documentUri under the given title. The
        /// task finishes once the share request call returns.
        /// </summary>
        public static async Task ShareDocument(string title, string documentUri)
        {
            await Share.RequestAsync(new ShareFileRequest()
            {
                Title = title,
                File = new ShareFile(documentUri)
            });
        }
        #endregion
        #region Device Info
        /// <summary>
        /// Returns false on every platform other than Android, whatever its version number.
        /// </summary>
        public static bool IsAndroid10OrLater()
        {
            var retVal = false;
            if (DeviceInfo.Platform == DevicePlatform.Android)
                retVal = DeviceInfo.Version.Major >= 10;
            return retVal;
        }

        /// <summary>
        /// True only on Android with a major version of 12 or higher. On any other platform it
        /// returns false.
        /// </summary>
        public static bool IsRequiredSplashPageNavigation()
        {
            var retVal = false;
            if (DeviceInfo.Platform == DevicePlatform.Android)
                retVal = DeviceInfo.Version.Major >= 12;
            return retVal;
        }
        /// <summary>
        /// Returns false on every platform other than iOS.
        /// </summary>
        public static bool IsIOS14OrLater()
        {
            var retVal = false;
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                retVal = DeviceInfo.Version.Major >= 14;
            return retVal;
        }
        #endregion
        /// <summary>
        /// Chooses the key by platform and returns an empty string on anything other than Android
        /// or iOS.
        /// </summary>
        private static string GetGeniusScanLicenseKey()
        {
            string retVal = "";
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                retVal = "<GENIUS_SCAN_ANDROID_LICENSE_KEY>";
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                retVal = "<GENIUS_SCAN_IOS_LICENSE_KEY>";
            }
            return retVal;
        }

        /// <summary>
        /// Turns the rights value into text and splits it on commas only, so any spaces next to the
        /// commas stay inside the elements. A null user or null Rights throws.
        /// </summary>
        public static string[] GetUserRights(User user) { return user.Rights.ToString().Split(','); }
    }
}
