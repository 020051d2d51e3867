/*
 * Authenticated request that names one route contact set by its id.
 */
using GalroVex.Shared.Models.Contact;

namespace GalroVex.Shared.Models.Contact
{
    public class RelationContactsRequest : AuthRequest
    {
        public long RelationContactsId { get; set; }
    }
}
