/*
 * Authenticated request naming, by string id, the person whose details are wanted.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmUserDetailsGetRequest : AuthRequest
    {
        public string PersonId { get; set; }
    }
}
