/*
 * One trucking order in search results: type and text, serial number, driver name, plates, program
 * date, start and end addresses, several ids, a cargo-documents flag, a sort key, service id and
 * depot.
 */
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Search
{
    public class TruckingOrderResponse
    {
        public string TruckingOrderType { get; set; }
        public string TruckingOrderTypeText { get; set; }
        public long SerialNumber { get; set; }
        public string DriverFirstname { get; set; }
        public string DriverLastname { get; set; }
        public string LicensePlateShortCut { get; set; }
        public string LicensePlate { get; set; }
        public DateTime? ProgramDate { get; set; }
        public TruckingOrderAddressFrom AddressFrom { get; set; }
        public TruckingOrderAddressTo AddressTo { get; set; }
        public string TrailerLicensePlate { get; set; }
        public string IluCode { get; set; }
        public string Positionnumber { get; set; }
        public string TapId { get; set; }
        public string TruckingOrgeinheit { get; set; }
        public string GpmPersonGuid { get; set; }
        public string TransportOrderId { get; set; }
        public bool? HasCargoDocuments { get; set; }
        public long? Sorting { get; set; }
        public Guid? ServiceId { get; set; }
        public Depot Depot { get; set; }

        /// <summary>
        /// Built on each read by joining, with single spaces, the plates, position number and each
        /// address's country, zip, city and two company names, then lowercasing. A null address
        /// makes its five parts empty, leaving runs of spaces; for example, trailer "AB1" with
        /// everything else null gives "ab1" followed by twelve spaces. Serializers that honor
        /// IgnoreDataMember skip it.
        /// </summary>
        [IgnoreDataMember]
        public string FullTextSearchTerm =>
            $"{TrailerLicensePlate} {LicensePlate} {Positionnumber} {AddressFrom?.Country} {AddressFrom?.ZipCode} {AddressFrom?.City} {AddressFrom?.CompanyName1} {AddressFrom?.CompanyName2} {AddressTo?.Country} {AddressTo?.ZipCode} {AddressTo?.City} {AddressTo?.CompanyName1} {AddressTo?.CompanyName2}".ToLowerInvariant();
    }
}
