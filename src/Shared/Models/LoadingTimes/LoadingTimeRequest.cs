/*
 * Request identifying a loading point by a string id and a type string.
 */
namespace GalroVex.Shared.Models.LoadingTimes
{
    public class LoadingTimeRequest : BaseRequest
    {
        public string LoadingPointId { get; set; }
        public string LoadingPointType { get; set; }
    }
}
