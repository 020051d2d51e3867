/*
 * Guest login reply: an auth token, a message and a Keycloak flag.
 */
namespace GalroVex.Shared.Transports.Guest
{
    public class GuestLoginResponse
    {
        public string AuthToken { get; set; }
        public string Message { get; set; }
        public bool Keycloak { get; set; }
    }
}
