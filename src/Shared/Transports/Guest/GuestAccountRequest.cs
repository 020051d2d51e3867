/*
 * Adds no fields and sends only the inherited token, version and language.
 */
using GalroVex.Shared.Models;

namespace GalroVex.Shared.Transports.Guest
{
    public class GuestAccountRequest : AuthRequest
    {
    }
}
