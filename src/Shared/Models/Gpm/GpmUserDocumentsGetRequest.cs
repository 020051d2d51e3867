/*
 * Authenticated request for the documents of one person, given by person id.
 */
using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class GpmUserDocumentsGetRequest : AuthRequest
    {
        public string PersonId { get; set; }
    }
}
