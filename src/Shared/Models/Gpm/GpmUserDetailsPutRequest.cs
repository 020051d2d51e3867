/*
 * Authenticated request carrying the person record to be written.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmUserDetailsPutRequest : AuthRequest
    {
        public GpmPersonPut Person { get; set; }
    }
}
