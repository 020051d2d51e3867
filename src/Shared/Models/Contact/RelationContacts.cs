/*
 * Contacts for one route relation, identified by RelationId, with the origin and destination
 * country and zip code.
 */
using GalroVex.Shared.Models.Contact;
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Contact
{
    public class RelationContacts
    {
        public string CountryFrom { get; set; }

        public string ZipCodeFrom { get; set; }

        public string CountryTo { get; set; }

        public string ZipCodeTo { get; set; }

        public Contact[] Contacts { get; set; }

        public long RelationId { get; set; }

        /// <summary>
        /// Serializers that honour IgnoreDataMember skip this flag, so it holds local state only.
        /// </summary>
        [IgnoreDataMember]
        public bool IsSaved { get; set; }
    }
}
