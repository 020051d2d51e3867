/*
 * Customs duty entry holding only the partner concerned.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class CustomsDuty
    {
        public Partner Partner { get; set; }
    }
}
