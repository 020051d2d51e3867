using GalroVex.Shared.Models;

namespace GalroVex.Shared.Transports.Guest
{
    /// <summary>
    /// Carries no auth token, since it extends BaseRequest and not AuthRequest.
    /// </summary>
    public class GuestLoginRequest : BaseRequest
    {
        /// <summary>
        /// Used to sign in as a guest together with the optional landing page url.
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// If you have a landing page url you can enter it
        /// and we can automatically infer app configuration from
        /// the url
        /// </summary>
        public string LandingPageUrl { get; set; }
    }
}
