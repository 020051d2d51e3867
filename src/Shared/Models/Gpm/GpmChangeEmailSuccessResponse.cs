/*
 * Response saying whether the email token was valid, with the new email and a URL.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmChangeEmailSuccessResponse
    {
        public bool IsEmailTokenValid { get; set; }
        public string NewEmail { get; set; }
        public string Url { get; set; }
    }
}
