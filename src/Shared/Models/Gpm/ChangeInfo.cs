/*
 * Who last changed a record and when, with the time kept as a string.
 */
using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class ChangeInfo
    {
        public string ChangeUser { get; set; }
        public string ChangeTime { get; set; }
    }
}
