/*
 * Asks for translations of a set of keys; derives from BaseRequest, not AuthRequest.
 */
namespace GalroVex.Shared.Models.Translation
{
    public class TbTranslationRequest : BaseRequest
    {
        public string[] Keys { get; set; }
    }
}
