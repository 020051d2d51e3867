/*
 * Two failure outcomes of an email change; EmailAddressNotAvailable is the zero default.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum ChangeEmailActiveDirectoryOperationStatus
{
    EmailAddressNotAvailable,
    PasswordIncorrect
};
