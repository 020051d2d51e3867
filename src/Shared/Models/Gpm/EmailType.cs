/*
 * Seven email address kinds; Geschaeftlich is the zero default.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum EmailType
{
    Geschaeftlich,
    Private,
    Push_FDE,
    PDF,
    Archivversandt,
    NonPersonAddress,
    Sonstige,
}
