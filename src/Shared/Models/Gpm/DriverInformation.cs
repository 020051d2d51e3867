/*
 * Driver safety and security data. Most flags and the charge count are nullable, so a missing
 * value stays distinct from false or zero. The personnel numbers and the coordinator's company
 * code are strings.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class DriverInformation
    {
        public bool? SafetyCheckRequired { get; set; }
        public string SecurityCheckReason { get; set; }
        public bool? DriverBarrier { get; set; }
        public bool? Undesirable { get; set; }
        public bool? ReleaseSafetyCharge { get; set; }
        public bool? DrivingSafetyTraining { get; set; }
        public int? NumberSecurityCharges { get; set; }
        public string PersonalNumber { get; set; }
        public string SafetyCoordinatorCompanyCode { get; set; }
        public string SecurityCoordinatorPersonalNumber { get; set; }
    }
}
