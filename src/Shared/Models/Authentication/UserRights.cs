/*
 * Bit flags combined with bitwise OR, each right on its own bit; for example, bits 0 and 5 give 1
 * + 32 = 33.
 */
namespace GalroVex.Shared.Models.Authentication;

[Flags]
public enum UserRights
{
    /// <summary>
    /// Zero, so HasFlag(CONNECT) returns true for any value.
    /// </summary>
    CONNECT = 0,
    LT_APP_MEINE_AUFTRAEGE = 1 << 0,
    LT_APP_ALLE_AUFTRAEGE = 1 << 1,
    LT_APP_LADUNGEN_SUCHEN = 1 << 2,
    LT_APP_LEERE_LKWS_ANMELDEN = 1 << 3,
    LT_APP_MEINE_TRUCKINGAUFTRAEGE = 1 << 4,
    LT_APP_TRAILERCHECK = 1 << 5,
    LT_APP_BONUS_PROGRAM = 1 << 7,
    SUPPORTTOOL_LT_CN_WRITE = 1 << 8,
    LT_APP_FIXPREIS_EXT = 1 << 9,
    LT_APP_TRANSPORTS_OVERVIEW = 1 << 10
};
