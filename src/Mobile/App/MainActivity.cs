/*
 * Hosts the MAUI app on Android and provides document scanning on top of the ScanFlow library. On
 * creation it sets up the dialog and flow-list helpers, installs a process-wide TLS and
 * certificate validation rule, and starts a background location service. ScanDocument launches the
 * scan flow and returns a task that stays pending until OnActivityResult completes it through the
 * shared static _currentTask. That result is the enhanced image path, or null on cancel or error.
 * ProcessImage runs the library's automatic corrections on an existing image file within the call
 * and returns the output file's path.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using GeniusScanSDK.Scanflow;
using Android.Graphics;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using Com.Geniusscansdk.Core;
using Java.IO;
using Android.Content;
using Android.Locations;

namespace GalroVex.Mobile.App
{
    [Activity(Label = "GalroVex", Icon = "@drawable/ic_launcher", Theme = "@style/MyTheme.Base", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait, Exported = false)]
    public class MainActivity : MauiAppCompatActivity, IScanFlowService
    {

        /// <summary>
        /// Shared by ScanDocument and OnActivityResult, so only one scan can be awaited at a time.
        /// A new call replaces the reference, and the earlier task is then never completed by this
        /// class.
        /// </summary>
        private static TaskCompletionSource<string> _currentTask;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The factory returns this activity, so dialogs are shown on top of it.
            Acr.UserDialogs.UserDialogs.Init(() => this);
            DLToolkit.Maui.Controls.FlowListView.FlowListView.Init();
            // Sets static ServicePointManager state, so it applies to every HttpWebRequest-based
            // connection in the process and not only to this activity.
            CheckCertificate();           
            // If the location service fails to start, the error is only written to the console and
            // the activity still finishes creating.
            try
            {
                ApplicationContext.StartService(new Intent(this, typeof(Droid.LocationService)));
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Error: " + ex.Message);
            }
        }

        public void SetLicenseKey(string licenseKey)
        {
            // Uses the current foreground activity rather than this instance.
            ScanFlow.SetLicenseKey(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, licenseKey, true);
        }

        /// <summary>
        /// With a path, the flow starts from that image instead of the camera. The returned task
        /// completes only when OnActivityResult receives the scan's result.
        /// </summary>
        public Task<string> ScanDocument(string sourceImagePath = null)
        {
            var configuration = new ScanConfiguration
            {
                DefaultFilter = ScanConfiguration.Filter.Photo
            };
            // Drops the filter-editing step from the actions offered after capture; Photo stays as
            // the default filter.
            configuration.PostProcessingActions.Remove(ScanConfiguration.Action.EditFilter);
            configuration.BackgroundColor = Android.Graphics.Color.ParseColor("#00529E");
            configuration.ForegroundColor = Android.Graphics.Color.ParseColor("#FFFFFF");
            configuration.HighlightColor = Android.Graphics.Color.ParseColor("#51A351");

            // This is an optional setting. Default is set to 'false'.
            // Set to 'true' to enable multi-page scanning mode.
            configuration.MultiPage = false;

            // Output JPEGs at quality 60, trading detail for smaller files.
            configuration.JpegQuality = 60;

            if (sourceImagePath != null)
            {
                configuration.ScanSource = ScanConfiguration.Source.Image;
                configuration.SourceImage = new Java.IO.File(sourceImagePath);
            }

            // Created before the flow is launched, so the result callback always finds a task to
            // complete.
            _currentTask = new TaskCompletionSource<string>();
            ScanFlow.ScanWithConfiguration(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, configuration);

            return _currentTask.Task;
        }

        public async Task<string> ProcessImage(string sourceImagePath)
        {
            var scanProcessor = new ScanProcessor(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity);

            // Output goes to the first entry, the primary external cache directory.
            var cacheDirs = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.GetExternalCacheDirs();

            var file = new Java.IO.File(sourceImagePath);
            var configuration = new ScanProcessor.Configuration(
                ScanProcessor.PerspectiveCorrection.Automatic(),
                ScanProcessor.CurvatureCorrection.Automatic(),
                ScanProcessor.Enhancement.Automatic(),
                ScanProcessor.Rotation.Automatic(),
                ScanProcessor.OutputConfiguration.File(cacheDirs[0]));

            ScanProcessor.Result result = null;
            // Process runs on the calling thread before the first await. On failure the error is
            // shown and null is returned instead of a path.
            try
            {
                result = scanProcessor.Process(file, configuration);
            }
            catch (System.Exception ex)
            {
                await App.BasePageModel.ShowErrorMessage2(ex.Message);
                return null;
            }

            // The cast holds because OutputConfiguration.File was requested, so the output is a
            // file.
            var resultpath = ((Java.IO.File)result.Output).Path;

           
            _currentTask = new TaskCompletionSource<string>();
            // The path is already known, so the returned task is already complete.
            return await Task.FromResult(resultpath);
        }

        /// <summary>
        /// Forwards the result to NativeMedia when it recognises it, then to the base class, then
        /// handles request code 42 from the scan flow.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            if (NativeMedia.Platform.CheckCanProcessResult(requestCode, resultCode, intent))
            {
                NativeMedia.Platform.OnActivityResult(requestCode, resultCode, intent);
            }
            base.OnActivityResult(requestCode, resultCode, intent);
            // OnActivityResult is called by ScanFlow once a document is scanned and first edited
            if (requestCode == 42 && resultCode == Result.Ok && intent != null)
            {
                // Obtain the scan result from the activity's result.
                try
                {
                    var scanResult = ScanFlow.GetScanResultFromActivityResult(intent);
                    var scans = scanResult.Scans.Cast<ScanResult.Scan>().ToList();

                    // Only the first scan's enhanced image is returned. If there are no scans,
                    // First throws, the task ends with no path, and the error is shown.
                    _currentTask?.TrySetResult(scans.First().EnhancedImageFile.AbsolutePath);
                }
                catch (System.Exception ex)
                {
                    // The task is completed before the dialog is awaited, so the caller is not
                    // kept waiting while the message is shown.
                    _currentTask?.TrySetResult(null);
                    await App.BasePageModel.ShowErrorMessage2(ex.Message);
                }
            }
            else if (requestCode == 42)
            {
                // A request-42 result that is not OK or has no intent, such as the user backing
                // out, completes the scan with null.
                _currentTask?.TrySetResult(null);
            }
        }

        public static void CheckCertificate()
        {
            // Limits connections to TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertficate;
        }

        /// <summary>
        /// Requests whose URI does not contain the fixed host string, and senders that are not
        /// HttpWebRequest, pass only when the platform reports no errors. Matching requests must
        /// also pass standard validation and then have a pinned issuer key.
        /// </summary>
        private static bool ValidateServerCertficate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            var request = sender as System.Net.HttpWebRequest;

            if (request == null || request.Address.AbsoluteUri.Contains("mobileapp.freight-portal.example") == false)
                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
                return false;

            // Chain element 0 is the server certificate and element 1 is its issuer. Pinning the
            // issuer's key keeps accepting server certificates reissued under the same issuer.
            var issuerPublicKey = chain?.ChainElements[1]?.Certificate?.GetPublicKeyString();
            if (issuerPublicKey == "3082010A0282010100BF8AD1634DE118EA875DE8163C8F7FB6BE871737A40CF8313F9F45544021D79D079BCA03234ABD9BED8502633F9F85B9EC28EFF28622DBF84D5441C5B4427FCF3317010E829052D3C734A4C1A101DA32A040AD1F59E433FCA0C396AC686CD3E899738C261077CBB73F3932E8D25928EE0786E2093B85F8AA69F6A96B9F58AD72C85B8766AE08E074FB2D534362833D8F854C1197DC1EFC5030B88308325E5C5CC4E175204AEBA5D6752DDC2D7D7CE0D0FE7C75A14E4002849AD90D5A2EA0ACF3358A2AEAD65A5A6C8E2CABF6DEFD784726797AAA22EAA9E6711203D3F8BA53D2799CBD64ACF61B63BB4D8F3802F8F0575DC5AA255A0C5DC530FE2053196CE9C30203010001".Replace(" ",null).ToUpper())
                return true;


            // The constant is compared with spaces removed and uppercased, matching the hex form
            // that GetPublicKeyString returns. Any other key is rejected.
            return issuerPublicKey == "3082010A0282010100BF8AD1634DE118EA875DE8163C8F7FB6BE871737A40CF8313F9F45544021D79D079BCA03234ABD9BED8502633F9F85B9EC28EFF28622DBF84D5441C5B4427FCF3317010E829052D3C734A4C1A101DA32A040AD1F59E433FCA0C396AC686CD3E899738C261077CBB73F3932E8D25928EE0786E2093B85F8AA69F6A96B9F58AD72C85B8766AE08E074FB2D534362833D8F854C1197DC1EFC5030B88308325E5C5CC4E175204AEBA5D6752DDC2D7D7CE0D0FE7C75A14E4002849AD90D5A2EA0ACF3358A2AEAD65A5A6C8E2CABF6DEFD784726797AAA22EAA9E6711203D3F8BA53D2799CBD64ACF61B63BB4D8F3802F8F0575DC5AA255A0C5DC530FE2053196CE9C30203010001".Replace(" ", null).ToUpper();


        }
    }
}
