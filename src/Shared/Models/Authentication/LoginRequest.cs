/*
 * Credentials for a login, added to the fields of BaseRequest.
 */
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Shared.Models.Authentication
{
    public class LoginRequest : BaseRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
