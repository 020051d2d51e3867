/*
 * Authenticated request that carries the numeric id of one user.
 */
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Shared.Models.Authentication
{
    public class SupportRequest : AuthRequest
    {
        public long UserId { get; set; }
    }
}
