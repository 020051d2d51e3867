/*
 * Builds the password-reset address by inserting the given language code into a fixed path.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public class ForgottenPasswordUrls
    {
        public string GetForgottenPasswordUrl(string lng)
        {
            return $"https://secure.carrier-portal.example/{lng}/public/password-forgotten";
        }
    }
}
