/*
 * Links a user to a route contact set by its id and repeats that set's origin, destination and
 * contacts; unlike RelationContacts it has no local saved flag.
 */
using GalroVex.Shared.Models.Contact;

namespace GalroVex.Shared.Models.Contact
{
    public class UserRelationContacts
    {
        public long UserId { get; set; }

        public long RelationContactsId { get; set; }

        public string CountryFrom { get; set; }

        public string ZipCodeFrom { get; set; }

        public string CountryTo { get; set; }

        public string ZipCodeTo { get; set; }

        public Contact[] Contacts { get; set; }
    }
}
