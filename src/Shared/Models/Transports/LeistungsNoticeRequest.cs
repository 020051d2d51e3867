using System.Web;

namespace GalroVex.Shared.Models.Transports
{
    /// <summary>
    /// Authenticated request naming a LeistungsId together with a NoticeHash.
    /// </summary>
    public class LeistungsNoticeRequest : AuthRequest
    {
        public string LeistungsId { get; set; }
        public string NoticeHash { get; set; }
    }
}
