/*
 * Response holding a file's content as one Base64 string.
 */
namespace GalroVex.Shared.Models.Lasi
{
    public class LasiFileResponse
    {
        public string LasiFileBase64 { get; set; }
    }
}
