/*
 * A postal address as four settable strings, with no checks on them.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class Address
    {
        public string Street { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string CountryCode { get; set; }
    }
}
