/*
 * Five magic link outcomes; Ok is zero, so unset values read Ok.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public enum MagicLinkStatus
    {
        Ok,
        EmailNotValid,
        MaxUsersReached,
        EmailNotRegistered,
        ZalnorioAlreadyConnected
    }
}
