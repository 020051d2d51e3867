/*
 * Authenticated upload of one document for a person: its name, the person reference, metadata as a
 * NewDocument and the file content as a string.
 */
using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class GpmUserDocumentsPostRequest : AuthRequest
    {
        public string DokumentName { get; set; }
        public string PersonReference { get; set; }
        public NewDocument NewDocument { get; set; }
        public string DokumentFile { get; set; }
    }
}
