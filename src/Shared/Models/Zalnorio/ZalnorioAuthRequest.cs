/*
 * Authenticated request that adds an email address to the inherited token.
 */
using GalroVex.Shared.Models;

namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioAuthRequest:AuthRequest
    {
        public string Email { get; set; }
    }
}
