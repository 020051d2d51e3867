/*
 * Authenticated query for route contacts, given by the origin and destination country codes and
 * zip codes.
 */
using GalroVex.Shared.Models.Contact;

namespace GalroVex.Shared.Models.Contact
{
    public class ContactRequest : AuthRequest
    {
        public string CountryCodeFrom { get; set; }
        public string CountryCodeTo { get; set; }
        public string ZipCodeFrom { get; set; }
        public string ZipCodeTo { get; set; }
    }
}
