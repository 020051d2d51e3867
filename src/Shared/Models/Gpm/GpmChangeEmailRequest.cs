/*
 * Authenticated request to change the email, carrying the current password and the new address.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmChangeEmailRequest : AuthRequest
    {
        public string Password { get; set; }
        public string NewEmail { get; set; }
    }
}
