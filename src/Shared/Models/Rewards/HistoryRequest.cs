/*
 * Authenticated history request; Limit is 250 unless set, and a payload that omits it keeps that
 * value.
 */
namespace GalroVex.Shared.Models.Rewards
{
    public class HistoryRequest : AuthRequest
    {
        public int Limit { get; set; } = 250;
    }
}
