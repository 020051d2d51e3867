/*
 * Reply to an optional documents upload that carries only a description.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class SeltarelOptionalDocumentsResponse
    {
        public string Description { get; set; }
    }
}
