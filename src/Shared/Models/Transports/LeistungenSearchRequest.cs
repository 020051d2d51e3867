/*
 * Authenticated search over a date range given as VonDatum and BisDatum strings.
 */
namespace GalroVex.Shared.Models.Transports
{
    public class LeistungenSearchRequest : AuthRequest
    {
        public string VonDatum { get; set; }
        public string BisDatum { get; set; }
    }
}
