/*
 * Reward entry with an id, title, info, value text, cost in points and an enabled flag.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class RewardResponse
    {
        public string RewardId { get; set; }
        public string Title { get; set; }
        public string Info { get; set; }
        public string Value { get; set; }
        public int CostPoints { get; set; }
        public bool Enabled { get; set; }
    }
}
