/*
 * Reply holding an array of MandatoryActionsResponse entries.
 */
namespace GalroVex.Shared.Models.Transports
{
    public class LeistungenActionsResponse
    {
        public MandatoryActionsResponse[] MandatoryActionsResponses { get; set; }
    }
}
