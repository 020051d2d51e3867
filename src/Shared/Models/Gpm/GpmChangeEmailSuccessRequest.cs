/*
 * Request carrying one hash string on top of the BaseRequest fields.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmChangeEmailSuccessRequest : BaseRequest
    {
        public string Hash { get; set; }
    }
}
