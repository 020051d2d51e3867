/*
 * Outcome of a login: success flag, support-user flag and granted rights.
 */
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Mobile.App.Models
{
    public class LoginResult
    {
        public bool IsLoginSuccessful { get; set; }
        public bool IsSupportUser { get; set; }
        public UserRights UserRights { get; set; }
    }
}
