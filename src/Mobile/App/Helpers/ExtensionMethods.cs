/*
 * Extension and helper methods used across the app. They upper-case a leading letter, turn picked
 * or stored photos into PhotoViewModel objects, keep a persistent device identifier, build the
 * master-detail navigation menu from a user's rights, and check whether a date falls in a range.
 * The photo helpers chain together: ParseAsync on a FileResult first copies the file into the
 * cache through SaveAsync and only then builds the model.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Mobile.App.Pages;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.ContactPerson;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Shared.Models.Authentication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using GalroVex.Mobile.App.PageModels.Videos;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;

namespace GalroVex.Mobile.App.Helpers
{
    public static class ExtensionMethods
    {
        
        public static string UpperCaseFirstChar(this string text)
        {
            // Only a lowercase ASCII letter at the very start is changed, so "hello" becomes
            // "Hello". Text starting with an accented or non-letter character comes back
            // unchanged.
            return Regex.Replace(text, "^[a-z]", m => m.Value.ToUpper());
        }
        #region Image Extensions

        /// <summary>
        /// Returns null when copying into the cache fails. Otherwise the model gets the cached
        /// path, while the size comes from reopening the original file and reading its stream
        /// length as an int.
        /// </summary>
        public static async Task<PhotoViewModel> ParseAsync(this FileResult photo)
        {
            PhotoViewModel retVal = null;

            var newImage = await photo.SaveAsync(FileSystem.CacheDirectory);

            if (newImage != null)
            {
                using (var stream = await photo.OpenReadAsync())
                {
                    var content = new byte[stream.Length];
                    stream.Read(content, 0, (int)stream.Length);
                    retVal = new PhotoViewModel(photo.FileName, photo.ContentType, newImage, (int)stream.Length);
                }
            }
            return retVal;
        }


        /// <summary>
        /// Builds the model straight from an existing path with no copy. A null path gives a null
        /// result.
        /// </summary>
        public static async Task<PhotoViewModel> ParseAsync(this string newImage)
        {
            PhotoViewModel retVal = null;

            if (newImage != null)
            {
                var photo = new FileResult(newImage);
                using (var stream = await photo.OpenReadAsync())
                {
                    var content = new byte[stream.Length];
                    stream.Read(content, 0, (int)stream.Length);
                    retVal = new PhotoViewModel(photo.FileName, photo.ContentType, newImage, (int)stream.Length);
                }
            }
            return retVal;
        }

        /// <summary>
        /// The copy is named after the original file, so a cached file with the same name is
        /// overwritten by File.Create. Any exception while opening, creating or copying yields null
        /// instead of propagating.
        /// </summary>
        public static async Task<string> SaveAsync(this FileResult photo, string cacheDirectory)
        {
            var newFile = Path.Combine(cacheDirectory, photo.FileName);
            try
            {
                using (var stream = await photo.OpenReadAsync())
                using (var newStream = File.Create(newFile))
                    await stream.CopyToAsync(newStream);
                return newFile;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region General
        /// <summary>
        /// The identifier is a GUID stored under the preferences key "my_id". Later calls return
        /// the same value until that preference is cleared.
        /// </summary>
        public static string DeviceId()
        {
            // First, try to find an existing device ID
            var retVal = Preferences.Get("my_id", string.Empty);

            if (string.IsNullOrWhiteSpace(retVal))
            {
                // If we couldn't find one, make a unique one!
                // NOTE: This will only be hit when the app
                // is run for the first time, or they've cleaned
                // their device
                retVal = Guid.NewGuid().ToString();
                Preferences.Set("my_id", retVal);
            }

            return retVal;
        }

        /// <summary>
        /// True for odd values, including negative ones: -3 % 2 is -1, which is not 0.
        /// </summary>
        public static bool Position(this int value)
        {
            return value % 2 != 0;
        }

        /// <summary>
        /// Registers a fresh navigation container and adds menu pages one by one. Dashboard,
        /// contact search, POIs, settings and training documents are always added. The others
        /// depend on the user's rights or on the video tutorials flag.
        /// </summary>
        public static void MasterDetailInit(this User user)
        {
            App.RegisterMasterDetailNavigationContainer();
            user.Rights.HasPermissions(UserRights.LT_APP_FIXPREIS_EXT);
            App.MasterDetailNavigationContainer.AddPage<DashboardPageModel>(MasterDetailNavigationContainerScreen.Dashboard, "dashboard_off", "dashboard_on");
            if (user.Rights.HasPermissions(UserRights.LT_APP_TRANSPORTS_OVERVIEW))
            {
                App.MasterDetailNavigationContainer.AddPage<TransportsOverviewPageModel>(MasterDetailNavigationContainerScreen.Transports, "transports_off", "transports_on");
            }

            App.MasterDetailNavigationContainer.AddPage<SearchContactsPageModel>(MasterDetailNavigationContainerScreen.ContactPerson, "contact_off", "contact_on");


            // The trailer check page is added only when the user holds both rights.
            if (user.Rights.HasPermissions(UserRights.LT_APP_MEINE_TRUCKINGAUFTRAEGE) && user.Rights.HasPermissions(UserRights.LT_APP_TRAILERCHECK))
            {
                App.MasterDetailNavigationContainer.AddPage<TrailercheckInfoPageModel>(MasterDetailNavigationContainerScreen.TrailerCheck, "damage_off", "damage_on");
            }

            App.MasterDetailNavigationContainer.AddPage<PoisContainerPageModel>(MasterDetailNavigationContainerScreen.Pois, "poi_off", "poi_on");
            App.MasterDetailNavigationContainer.AddPage<SettingsPageModel>(MasterDetailNavigationContainerScreen.Settings, "settings_off", "settings_on");

            if (App.IsVideoTutorials)
            {
                App.MasterDetailNavigationContainer.AddPage<VideoTutorialsContainerPageModel>(MasterDetailNavigationContainerScreen.VideoTutorials, "video_tutorials_off", "video_tutorials_on");
            }

            App.MasterDetailNavigationContainer.AddPage<TrainingDocumentsContainerPageModel>(MasterDetailNavigationContainerScreen.TrainingDocuments, "training_documents_off", "training_documents_on");

            // The selection is set only after every page has been added, and the container becomes
            // the main page last, so the first screen shown is the complete menu.
            App.MasterDetailNavigationContainer.SetSelection();
            Application.Current.MainPage = App.MasterDetailNavigationContainer;
        }

        /// <summary>
        /// Only the date parts are compared, and both ends are inclusive, so a late time on the end
        /// day still counts. A null fromDate or toDate throws InvalidOperationException when .Value
        /// is read.
        /// </summary>
        public static bool Between(this DateTime date, DateTime? fromDate, DateTime? toDate)
        {
            return (date.Date >= fromDate.Value.Date && date.Date <= toDate.Value.Date);
        }
        #endregion
    }
}
