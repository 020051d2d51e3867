/*
 * Eleven action categories; BELADESTELLE is zero and MATERIALDEPOT is ten.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum AktionsKategorien
{
    BELADESTELLE,
    ENTLADESTELLE,
    VERZOLLUNGSSTELLE,
    CHECKPOINT,
    NEUTRALISIERUNGSSTELLE,
    ANKUNFTSHAFEN,
    ABFAHRTSHAFEN,
    ANKUNFTSBAHNHOF,
    ABFAHRTSBAHNHOF,
    DEPOT,
    MATERIALDEPOT
}
