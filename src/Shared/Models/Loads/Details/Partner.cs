/*
 * Partner reference with an optional number, a name and an address.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class Partner
    {
        public long? PartnerNumber { get; set; }
        public string Name { get; set; }
        public Address Address { get; set; }
    }
}
