/*
 * Start address of a trucking order: country, zip, city, address type, memo, two company names and
 * a terminal. The VonDruck string decides ShowZipAndCity.
 */
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Search
{
    public class TruckingOrderAddressFrom
    {
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string AddressType { get; set; }
        public string MemoShortCut { get; set; }
        public string VonDruck { get; set; }
        public string CompanyName1 { get; set; }
        public string CompanyName2 { get; set; }
        public string TerminalName { get; set; }

        /// <summary>
        /// True only when VonDruck is non-blank and, compared in any case, is not "n". For example,
        /// null, " " and "N" give false, and "j" gives true. The property is not serialized.
        /// </summary>
        [IgnoreDataMember]
        public bool ShowZipAndCity =>
            !string.IsNullOrWhiteSpace(VonDruck) &&
            !VonDruck.ToLowerInvariant().Equals("n");
    }
}
