/*
 * Three person states in lower case; angelegt is the zero default.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum PersonStatus
{
    angelegt,
    gesperrt,
    inaktiv
}
