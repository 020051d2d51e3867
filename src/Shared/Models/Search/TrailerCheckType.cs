/*
 * Three trailer check states; Required is the zero default.
 */
namespace GalroVex.Shared.Models.Search
{
    public enum TrailerCheckType
    {
        Required,
        ReportedOk,
        ReportedDamage,
    }

}
