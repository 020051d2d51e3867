/*
 * One history entry with a time stamp, the activity, and the balance change as a signed int.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class HistoryResponse
    {
        public DateTime TimeStamp { get; set; }
        public RewardActivity Activity { get; set; }
        public int DeltaBalance { get; set; }
    }
}
