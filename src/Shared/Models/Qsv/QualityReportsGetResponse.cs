/*
 * Response giving a load's overall status and its list of loading statuses.
 */
using GalroVex.Shared.Models.Loads;

namespace GalroVex.Shared.Models.Qsv
{
    public class QualityReportsGetResponse
    {
        public string LoadId { get; set; }
        public CheckInStatus QsStatus { get; set; }
        public LoadingStatus[] LoadingStatuses { get; set; }
    }
}
