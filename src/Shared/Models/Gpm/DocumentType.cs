/*
 * Fourteen document kinds; DID_Karte_Samsung is the zero default and Unbekannt, the last, has
 * value 13.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum DocumentType
{
    DID_Karte_Samsung,
    Fuehrerschein,
    GZAM,
    Konzession,
    Lebenslauf,
    Leitmonteur,
    Leumundszeugnis,
    Personalausweis,
    Post,
    Reisepass,
    Schulung,
    Versicherung,
    Zusaetzlich,
    Unbekannt
}
