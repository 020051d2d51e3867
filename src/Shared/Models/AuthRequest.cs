/*
 * Request base that adds an authentication token to the version and language defaults.
 */
namespace GalroVex.Shared.Models
{
    public class AuthRequest : BaseRequest
    {
        public string AuthToken { get; set; }        
    }
}
