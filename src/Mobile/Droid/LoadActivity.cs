/*
 * Entry activity with a splash theme that takes normal launches and https links under two paths,
 * records any hash query parameter in static App state, and then hands off to MainActivity.
 * OnCreate calls GetGuestLoginHash before starting MainActivity, so IsGuestLoginSession, Hash,
 * HashLinkLandingPageUrl and HashLinkType are already set when MainActivity is launched. A
 * guest-login message also goes out through the default WeakReferenceMessenger.
 */
using Android.App;
using Android.Content;
using Android.OS;

using AndroidX.AppCompat.App;

using CommunityToolkit.Mvvm.Messaging;

using GalroVex.Mobile.App;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;

namespace GalroVex.Mobile.Droid
{
    [Activity(
        Label = "GalroVex",
        MainLauncher = true,
        Exported = true,
        NoHistory = true,
        Theme = "@style/SplashScreenTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [IntentFilter(
        new[] {
            Intent.ActionView },
            AutoVerify = true,
            Categories = new[] {
            Intent.CategoryDefault,
            Intent.CategoryBrowsable},
            DataScheme = "https",
            DataHost = "secure.freight-portal.example",
            DataPathPrefix = "/guest/loads"
            )]
    [IntentFilter(
        new[] {
            Intent.ActionView },
            AutoVerify = true,
            Categories = new[] {
            Intent.CategoryDefault,
            Intent.CategoryBrowsable},
            DataScheme = "https",
            DataHost = "secure.freight-portal.example",
            DataPathPrefix = "/en/public/HashLandingpage"
            )]
    public class LoadActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            GetGuestLoginHash();

            Intent intent = new Intent(this, typeof(MainActivity));
            // NewTask with ClearTask makes MainActivity the fresh root of a new task, so no
            // earlier screens stay behind it.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearTask);
            StartActivity(intent);
            // With NoHistory set as well, this activity never stays in the back stack.
            Finish();
        }

        private void GetGuestLoginHash()
        {
            // All three checks must pass, so a launcher start, which has no data, falls to the
            // else branch.
            if (Intent != null && Intent.DataString != null && Intent.Data.GetQueryParameter("hash") != null)
            {
                var fullUrl = Intent.DataString;
                // Links without a hash query parameter are handled as a normal launch below.
                var hash = Intent.Data.GetQueryParameter("hash");
                App.App.IsGuestLoginSession = true;
                App.App.Hash = hash;
                // Drops as many trailing characters as the hash has, so a link ending in ?hash=abc
                // is stored ending in ?hash=.
                App.App.HashLinkLandingPageUrl = fullUrl.Substring(0, fullUrl.Length - hash.Length);

                // Any other path leaves HashLinkType with whatever value it held before.
                switch (Intent.Data.Path)
                {
                    case "/guest/loads":
                        App.App.HashLinkType = DeepLinkType.Transport;
                        break;
                    case "/en/public/HashLandingpage":
                        App.App.HashLinkType = DeepLinkType.RegistrationEmail;
                        break;
                }

                WeakReferenceMessenger.Default.Send(new GuestLoginMessageItem("GuestLogin"));
            }
            else
            {
                // Only the flag and the hash are reset; HashLinkType and HashLinkLandingPageUrl
                // keep their earlier values.
                App.App.IsGuestLoginSession = false;
                App.App.Hash = null;
            }
        }
    }
}
