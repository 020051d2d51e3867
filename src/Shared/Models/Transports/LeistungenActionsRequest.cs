/*
 * Authenticated request listing LeistungsIds whose mandatory actions are wanted.
 */
namespace GalroVex.Shared.Models.Transports
{
    public class LeistungenActionsRequest : AuthRequest
    {
        public string[] LeistungsIds { get; set; }
    }
}
