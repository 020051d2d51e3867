/*
 * Three mobile kinds; Geschaeftlich is the zero default value.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum MobileType
{
    Geschaeftlich,
    Private,
    Sonstige,
}
