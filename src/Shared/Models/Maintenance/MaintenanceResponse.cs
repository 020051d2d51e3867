/*
 * Maintenance notice with a version number, optional warning, start and end times, and an
 * IsMaintenance flag that is set separately and not derived from the dates.
 */
namespace GalroVex.Shared.Models.Maintenance
{
    public class MaintenanceResponse
    {
        public string VersionNumber { get; set; }
        public DateTime? WarningStart { get; set; }
        public DateTime? MaintenanceStart { get; set; }
        public DateTime? MaintenanceEnd { get; set; }
        public bool IsMaintenance { get; set; }
    }
}
