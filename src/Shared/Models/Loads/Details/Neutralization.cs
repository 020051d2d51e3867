/*
 * Neutralization entry holding only the partner concerned.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class Neutralization
    {
        public Partner Partner { get; set; }
    }
}
