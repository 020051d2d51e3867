/*
 * Operation outcomes; Ok is zero, so an unset status reads as Ok.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum SelfServiceActiveDirectoryOperationStatus
{
    Ok,
    GeneralError,
    PasswordMismatchError,
    PasswordHistoryError
}
