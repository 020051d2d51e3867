/*
 * Five phone kinds; Festnetz is the zero default value.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum PhoneType
{
    Festnetz,
    Mobil,
    Fax,
    SMS,
    Sonstige,
}
