/*
 * Response pairing a translation key with a list of waiting reasons.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class RejectionReasonResponse
    {
        public string TranslationKey { get; set; }
        public string[] WaitingReasons { get; set; }
    }
}
