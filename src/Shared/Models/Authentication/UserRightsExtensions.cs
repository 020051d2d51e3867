namespace GalroVex.Shared.Models.Authentication
{
    /// <summary>
    /// Helper-Funktionen zum User-Rights-Handling.
    /// </summary>
    public static class UserRightsExtensions
    {
        /// <summary>
        /// Prüft, ob die angegebene Berechtigung vorhanden ist.
        /// </summary>
        /// <param name="rights"></param>
        /// <param name="permissions"></param>
        /// <returns></returns>
        public static bool HasPermissions(this UserRights rights, UserRights permissions)
        {
            // No rights (0) always fails the check. HasFlag needs every bit of permissions, so several
            // rights passed together must all be held.
            return rights != UserRights.CONNECT && rights.HasFlag(permissions);
        }
    }
}
