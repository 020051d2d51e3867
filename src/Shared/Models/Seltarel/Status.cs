/*
 * Six Status values; ERLEDIGT is zero, so unset values read ERLEDIGT.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum Status
{
    ERLEDIGT,
    UEBERGANGEN,
    IN_BEARBEITUNG,
    TRUCKER_WARTET_AUF_TRAILER,
    TRAILER_WARTET_AUF_PICKUP,
    OFFEN
}
