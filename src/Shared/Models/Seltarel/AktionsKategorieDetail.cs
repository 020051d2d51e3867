/*
 * Six action category details; EXPORTVERZOLLUNG is the zero default.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum AktionsKategorieDetail
{
    EXPORTVERZOLLUNG,
    IMPORTVERZOLLUNG,
    TDOKUMENT,
    NAMENSNEUTRALISIERUNG,
    WERTNEUTRALISIERUNG,
    NAMENSUNDWERTNEUTRALISIERUNG
}
