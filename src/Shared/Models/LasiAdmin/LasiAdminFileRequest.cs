/*
 * Authenticated request naming a file by Guid.
 */
namespace GalroVex.Shared.Models.LasiAdmin
{
    public class LasiAdminFileRequest : AuthRequest
    {
        public Guid Id { get; set; }
    }
}
