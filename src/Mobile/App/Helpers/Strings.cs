/*
 * Fixed English texts for photo and permission prompts. As const values they are compiled into the
 * code that uses them, so that code must be rebuilt after a change.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public static class Strings
    {
        public const string UnableToTakePhotos = "Unable to take photos.";
        public const string Ok = "Ok";
        public const string ManuallySetPermissions = "Would you like to manually set permissions?";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Permissions = "Permissions";
        public const string PermissionDenied = "Permission Denied";
    }
}
