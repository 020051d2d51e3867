/*
 * Request carrying one Position on top of the BaseRequest fields.
 */
namespace GalroVex.Shared.Models.Gps
{
    public class GpsRequest : BaseRequest
    {
        public Position Position { get; set; }
    }
}
