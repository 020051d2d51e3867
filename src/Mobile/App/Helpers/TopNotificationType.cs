/*
 * Eight kinds of top notification; Error is 0 and the default value, and None comes last.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum TopNotificationType
    {
        Error,
        Info,
        Warning,
        Success,
        BonusProgramNote,
        BonusprogramError,
        Note,
        None
    }
}
