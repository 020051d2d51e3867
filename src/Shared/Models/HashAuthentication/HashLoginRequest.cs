/*
 * Request carrying a hash plus the URL of the page to land on.
 */
namespace GalroVex.Shared.Models.HashAuthentication
{
    public class HashLoginRequest : BaseRequest
    {
        public string Hash { get; set; }
        public string LandingPageUrl { get; set; }
    }
}
