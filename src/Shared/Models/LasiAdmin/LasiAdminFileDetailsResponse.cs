/*
 * Response row pairing an id and a file id, both Guids, with a web key string.
 */
namespace GalroVex.Shared.Models.LasiAdmin
{
    public class LasiAdminFileDetailsResponse
    {
        public Guid Id { get; set; }
        public string WebKey { get; set; }
        public Guid FileId { get; set; }
    }
}
