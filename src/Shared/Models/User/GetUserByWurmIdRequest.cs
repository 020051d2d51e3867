/*
 * Authenticated user lookup by WurmId, with a SupportTool flag.
 */
namespace GalroVex.Shared.Models.User
{
    public class GetUserByWurmIdRequest : AuthRequest
    {
        public long WurmId { get; set; }
        public bool SupportTool { get; set; }
    }
}
