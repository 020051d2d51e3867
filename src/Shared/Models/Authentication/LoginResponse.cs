/*
 * Login result: AuthToken and User on success, Message for error text, and the two flags Keycloak
 * and Support.
 */
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Shared.Models.Authentication
{
    public class LoginResponse
    {
        public bool Keycloak { get; set; }
        public bool Support { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        public string Message { get; set; }

        public string AuthToken { get; set; }
        public User User { get; set; }
    }
}
