/*
 * Full detail of one load: ids, org unit and position number, the info and document blocks,
 * check-in status and its text, the person, service and partner ids, a freight-document flag and
 * important information.
 */
using GalroVex.Shared.Models.Search;

namespace GalroVex.Shared.Models.Loads
{
    public class LoadDetailsResponse
    {
        public string LoadId { get; set; }
        public string OrgUnit { get; set; }
        public string PositionNumber { get; set; }
        public LoadDetailsInfo LoadDetailsInfo { get; set; }
        public LoadDetailsDocuments LoadDetailsDocuments { get; set; }
        public CheckInStatus CheckInStatus { get; set; }
        public string CheckInStatusText { get; set; }
        public string GpmPersonGuid { get; set; }
        /// <summary>
        /// Nullable, so an absent service or partner is null rather than an empty Guid or 0.
        /// </summary>
        public Guid? ServiceId { get; set; }
        public long? PartnerNumber { get; set; }
        public bool FrachtdokumentErforderlich { get; set; }
        public TruckingImportantInformation ImportantInformation { get; set; }
    }
}
