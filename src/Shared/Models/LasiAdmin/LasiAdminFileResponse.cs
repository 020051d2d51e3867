/*
 * Response holding a file's content as one Base64 string.
 */
namespace GalroVex.Shared.Models.LasiAdmin
{
    public class LasiAdminFileResponse
    {
        public string LasiFileBase64 { get; set; }
    }
}
