/*
 * Authenticated request carrying the current password together with the new one.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmChangePasswordRequest : AuthRequest
    {
        public string Password { get; set; }
        public string NewPassword { get; set; }
    }
}
