/*
 * Plain request not derived from BaseRequest, so it has no token, version or language.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class AutoConnectRequest
    {
        public long WurmId { get; set; }
        public string Email { get; set; }
        public string ZalnorioTruckerId { get; set; }
    }
}
