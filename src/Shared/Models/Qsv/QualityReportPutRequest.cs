/*
 * Load request reporting a status by QsvId, with an optional date and time as separate values, a
 * deviation confirmation and the mail content.
 */
using GalroVex.Shared.Models.Loads;

namespace GalroVex.Shared.Models.Qsv
{
    public class QualityReportPutRequest : LoadRequest
    {
        public string QsvId { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public TimeSpan? EffectiveTime { get; set; }
        public bool ConfirmDeviation { get; set; }
        public QualityReportMessage MailMessage { get; set; }
    }
}
