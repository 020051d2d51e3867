/*
 * Three registration outcomes; Accepted is the zero default value.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public enum RegisterStatus
    {
        Accepted,
        EmailNotValid,
        EmailAlreadyRegistered
    }
}
