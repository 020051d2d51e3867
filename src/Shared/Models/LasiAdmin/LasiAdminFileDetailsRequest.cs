/*
 * Authenticated request carrying an array of string ids to look up.
 */
namespace GalroVex.Shared.Models.LasiAdmin
{
    public class LasiAdminFileDetailsRequest : AuthRequest
    {
        public string[] LasiMerkmalIds { get; set; }
    }
}
