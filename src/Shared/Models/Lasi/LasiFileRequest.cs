/*
 * Request naming a file by Guid on top of the BaseRequest fields.
 */
namespace GalroVex.Shared.Models.Lasi
{
    public class LasiFileRequest : BaseRequest
    {
        public Guid Id { get; set; }
    }
}
