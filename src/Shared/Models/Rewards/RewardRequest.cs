/*
 * Authenticated request naming a reward by string id.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class RewardRequest : AuthRequest
    {
        public string RewardId { get; set; }
    }
}
