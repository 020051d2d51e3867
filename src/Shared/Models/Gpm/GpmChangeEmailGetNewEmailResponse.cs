/*
 * Response body that returns a single value, the new email address.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmChangeEmailGetNewEmailResponse
    {
        public string NewEmail { get; set; }
    }
}
