/*
 * Authenticated request to earn points for an activity, with coordinates plus PositionsNummer,
 * TransportAuftragsId and TransportTimeStamp as strings.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class EarnPointsRequest : AuthRequest
    {
        public RewardActivity Activity { get; set; }
        public Coordinates Coordinates { get; set; }
        public string PositionsNummer { get; set; }
        public string TransportAuftragsId { get; set; }
        public string TransportTimeStamp { get; set; }
    }
}
