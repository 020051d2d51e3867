/*
 * Reply carrying the trailer check id for a submitted trailer check.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class SeltarelTrailerCheckDataResponse
    {
        public string TrailerCheckId { get; set; }
    }
}
