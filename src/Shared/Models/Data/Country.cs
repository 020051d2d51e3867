using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Data
{
    public class Country
    {
        /// <summary>
        /// Länderkennzeichen im Unternehmensbereich.
        /// </summary>
        public string CountryLkwCode { get; set; }

        /// <summary>
        /// Ländercode ISO ALPHA3
        /// </summary>
        public string CountryIsoCode { get; set; }

        /// <summary>
        /// Muttersprache
        /// </summary>
        public string NativeName { get; set; }

        // Anwahlkennziffer
        public string PhoneCode { get; set; }

        /// <summary>
        /// When ZipCodeRequired is true, ZipCodeMinLength gives the shortest postcode that is
        /// accepted.
        /// </summary>
        public bool ZipCodeRequired { get; set; }

        // Postleitzahl minimale Länge
        public int ZipCodeMinLength { get; set; }

        /// <summary>
        ///Flag Icon
        /// </summary>
        [IgnoreDataMember]
        public string FlagIconName => "fahne_" + CountryLkwCode.ToLower();
    }
}
