/*
 * Response carrying an email token, a URL and a message text, all as plain strings.
 */
namespace GalroVex.Shared.Models.HashAuthentication
{
    public class EmailTokenResponse
    {
        public string EmailToken { get; set; }
        public string Url { get; set; }
        public string Message { get; set; }
    }
}
