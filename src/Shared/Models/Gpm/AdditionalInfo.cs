/*
 * Four yes/no flags about a user record: whether updating is disabled and whether documents,
 * barriers or incidents exist.
 */
using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class AdditionalInfo
    {
        public bool UpdateUserDisabled { get; set; }
        public bool HasDocument { get; set; }
        public bool HasBarrier { get; set; }
        public bool HasIncident { get; set; }
    }
}
