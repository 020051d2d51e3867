/*
 * Plain account request with an email, a technical id and a trucker id; it is not derived from
 * BaseRequest.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioAccountRequest
    {
        public string Email { get; set; }
        public string TechnicalId { get; set; }
        public string ZalnorioTruckerId { get; set; }
    }
}
