/*
 * Response to a hash login with an auth token, message, transport order id, URL and a Keycloak
 * flag.
 */
namespace GalroVex.Shared.Models.HashAuthentication
{
    public class HashLoginResponse
    {
        public string AuthToken { get; set; }
        public string Message { get; set; }
        public string TransportOrderId { get; set; }
        public string Url { get; set; }
        public bool Keycloak { get; set; }
    }
}
